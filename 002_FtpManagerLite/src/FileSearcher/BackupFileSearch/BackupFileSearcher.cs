/*
 * Search raises SearchStarted on the calling thread, then passes the pattern to a
 * BackgroundWorker. Its DoWork runs the recursive walk and raises FileFound from the worker thread
 * for each match. One set of drive roots is built per run and passed down the recursion unchanged.
 * When DoWork returns, RunWorkerCompleted raises SearchCompleted through the synchronization
 * context captured when the run started. A second Search while a run is still busy makes
 * RunWorkerAsync throw after SearchStarted has already been raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace FileSearcher.BackupFileSearch
{
    /// <summary>
    /// Searches every fixed disk for files matching a pattern on a worker thread. The folders
    /// of each disk are walked without entering other disks mounted inside them, links, or
    /// folders that deny access.
    /// </summary>
    public sealed class BackupFileSearcher : IBackupFileSearcher
    {
        private readonly BackgroundWorker _worker = new BackgroundWorker();

        public BackupFileSearcher()
        {
            _worker.DoWork += (sender, e) => SearchDisks((string)e.Argument);
            _worker.RunWorkerCompleted += (sender, e) => Raise(SearchCompleted);
        }

        public event EventHandler SearchStarted;

        public event EventHandler<FileFoundEventArgs> FileFound;

        public event EventHandler SearchCompleted;

        public void Search(string pattern)
        {
            Raise(SearchStarted);
            _worker.RunWorkerAsync(pattern);
        }

        private void SearchDisks(string pattern)
        {
            DriveInfo[] drives = DriveInfo.GetDrives();
            // Holds the root path of every listed drive, not only the fixed ones, so the walk
            // never descends into any other drive's root.
            var mountPoints = new HashSet<string>(drives.Select(drive => drive.RootDirectory.FullName));
            foreach (DriveInfo drive in drives.Where(drive => drive.DriveType == DriveType.Fixed && drive.IsReady))
            {
                SearchFolder(drive.RootDirectory, pattern, mountPoints);
            }
        }

        private void SearchFolder(DirectoryInfo folder, string pattern, HashSet<string> mountPoints)
        {
            // An access or IO failure anywhere in a folder abandons the rest of that folder,
            // including subfolders not yet walked, but the search goes on with its siblings.
            try
            {
                foreach (FileInfo file in folder.GetFiles(pattern))
                {
                    EventHandler<FileFoundEventArgs> handler = FileFound;
                    if (handler != null)
                    {
                        handler(this, new FileFoundEventArgs(file.FullName));
                    }
                }
                foreach (DirectoryInfo subFolder in folder.GetDirectories())
                {
                    if ((subFolder.Attributes & FileAttributes.ReparsePoint) == 0 && !mountPoints.Contains(subFolder.FullName))
                    {
                        SearchFolder(subFolder, pattern, mountPoints);
                    }
                }
            }
            catch (Exception e) when (e is UnauthorizedAccessException || e is IOException)
            {
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
