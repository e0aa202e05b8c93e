namespace DSUtilities.IO
{
    public interface IFileValidator
    {
        bool HasReadAccessToFile(string filePath);

        FileValidationResult FileExists(string filePath);

        /// <summary>
        /// A file name made from the given name, without characters a file name cannot hold.
        /// </summary>
        string GetDefaultFileName(string fileName);
    }
}
