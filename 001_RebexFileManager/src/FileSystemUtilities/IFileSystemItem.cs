namespace FileSystemUtilities
{
    using System;

    /// <summary>
    /// One entry of a folder listing, local or remote.
    /// </summary>
    public interface IFileSystemItem
    {
        string Name { get; }

        /// <summary>Full path of the entry.</summary>
        string Path { get; }

        bool IsDirectory { get; }

        long Size { get; }

        DateTime Modified { get; }

        DateTime Created { get; }

        DateTime LastAccessed { get; }

        Permissions Permissions { get; }

        bool IsFtpItem { get; }
    }
}
