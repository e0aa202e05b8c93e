using System;

namespace FileSearcher.BackupFileSearch
{
    public sealed class FileFoundEventArgs : EventArgs
    {
        public FileFoundEventArgs(string fileName)
        {
            FileName = fileName;
        }

        /// <summary>
        /// The full path of the file found.
        /// </summary>
        public string FileName { get; private set; }
    }
}
