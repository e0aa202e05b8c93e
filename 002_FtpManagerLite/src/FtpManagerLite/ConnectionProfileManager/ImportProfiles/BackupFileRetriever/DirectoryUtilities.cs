using System.IO;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.BackupFileRetriever
{
    public sealed class DirectoryUtilities : IDirectoryUtilities
    {
        public FileInfo[] GetFiles(string path, string searchPattern)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            // Matches only files directly in the folder, not in subfolders; a missing folder
            // throws rather than returning an empty array.
            return di.GetFiles(searchPattern);
        }

        public bool DirectoryExists(string path)
        {
            // Returns false rather than throwing for null, empty or inaccessible paths.
            return Directory.Exists(path);
        }

        public void CreateDirectory(string path)
        {
            // Does nothing if the directory already exists, and creates any missing parent
            // folders.
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Opens the specified directory path in the Windows directory browser.
        /// </summary>
        /// <param name="path">Path of directory to open.</param>
        public void OpenDirectory(string path)
        {
            // Starts Explorer without waiting for it to exit.
            System.Diagnostics.Process.Start(@"explorer.exe", path);
        }
    }
}
