/*
 * The fixed outcome of a DirectoryValidator check: its type, the path and the user message, which
 * is empty for FolderFound and Successful. For failures found before the path is resolved,
 * FolderPath holds the input as given.
 */
namespace DSUtilities.IO
{
    public class DirectoryValidationResult
    {
        public DirectoryValidationResult(DirectoryValidationResultType type, string folderPath, string errorMessage)
        {
            DirectoryValidationResultType = type;
            FolderPath = folderPath;
            ErrorMessage = errorMessage;
        }

        public DirectoryValidationResultType DirectoryValidationResultType { get; private set; }

        /// <summary>
        /// The full, normalised path that was checked.
        /// </summary>
        public string FolderPath { get; private set; }

        public string ErrorMessage { get; private set; }
    }
}
