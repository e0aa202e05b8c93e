namespace FileSystemUtilities
{
    /// <summary>
    /// Local file helpers.
    /// </summary>
    public static class File
    {
        public static bool Exists(string path)
        {
            return System.IO.File.Exists(path);
        }

        /// <summary>Deletes the file; true once it is gone.</summary>
        public static bool DeleteFile(string path)
        {
            System.IO.File.Delete(path);
            return !System.IO.File.Exists(path);
        }
    }
}
