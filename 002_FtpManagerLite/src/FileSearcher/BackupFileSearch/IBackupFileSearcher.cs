using System;

namespace FileSearcher.BackupFileSearch
{
    /// <summary>
    /// Searches the disks for backup files.
    /// </summary>
    public interface IBackupFileSearcher
    {
        /// <summary>
        /// Raised on the calling thread before the first <see cref="FileFound"/>.
        /// </summary>
        event EventHandler SearchStarted;

        /// <summary>
        /// Raised on the worker thread for each file found.
        /// </summary>
        event EventHandler<FileFoundEventArgs> FileFound;

        /// <summary>
        /// Raised on the thread that started the search when it ends.
        /// </summary>
        event EventHandler SearchCompleted;

        void Search(string pattern);
    }
}
