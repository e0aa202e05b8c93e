/*
 * Holds one listing entry and implements IFileSystemItem. The short constructor sets only name,
 * path, directory flag and size, which leaves the three dates at DateTime's default and
 * Permissions at None. The long constructor adds the dates and permissions. IsFtpItem is the only
 * property with a setter, and it stays false until set after construction.
 */
namespace FileSystemUtilities
{
    using System;

    public class FileSystemItem : IFileSystemItem
    {
        public FileSystemItem(string name, string path, bool isDirectory, long size)
        {
            Name = name;
            Path = path;
            IsDirectory = isDirectory;
            Size = size;
        }

        /// <summary>
        /// Chains to the short constructor, so the four shared properties are assigned in one
        /// place.
        /// </summary>
        public FileSystemItem(string name, string path, bool isDirectory, long size, DateTime modified, DateTime created, DateTime lastAccessed, Permissions permissions)
            : this(name, path, isDirectory, size)
        {
            Modified = modified;
            Created = created;
            LastAccessed = lastAccessed;
            Permissions = permissions;
        }

        public string Name { get; }

        public string Path { get; }

        public bool IsDirectory { get; }

        public long Size { get; }

        public DateTime Modified { get; }

        public DateTime Created { get; }

        public DateTime LastAccessed { get; }

        public Permissions Permissions { get; }

        public bool IsFtpItem { get; set; }
    }
}
