// Stand-in for the Rebex.Net listing items (a paid component): one entry of a directory listing, by relative name.
using System;
using System.Collections.Generic;

namespace Rebex.Net
{
    /// <summary>Unix permission bits of an FTP item.</summary>
    [Flags]
    public enum FtpItemPermissions
    {
        None = 0,
        OthersExecute = 1, OthersWrite = 2, OthersRead = 4,
        GroupExecute = 8, GroupWrite = 16, GroupRead = 32,
        OwnerExecute = 64, OwnerWrite = 128, OwnerRead = 256
    }

    /// <summary>Unix permission bits of an SFTP item.</summary>
    [Flags]
    public enum SftpPermissions
    {
        None = 0,
        OthersExecute = 1, OthersWrite = 2, OthersRead = 4,
        GroupExecute = 8, GroupWrite = 16, GroupRead = 32,
        OwnerExecute = 64, OwnerWrite = 128, OwnerRead = 256
    }

    public class FtpItem
    {
        internal FtpItem(string name, bool isDirectory, long size, DateTime modified, DateTime created, int mode)
        {
            Name = Path = name;
            IsDirectory = isDirectory;
            IsFile = !isDirectory;
            Size = size;
            Modified = LastAccessTime = modified;
            CreationTime = created;
            Permissions = (FtpItemPermissions)mode;
        }

        public string Name { get; }

        /// <summary>The name relative to the listed directory.</summary>
        public string Path { get; }

        public bool IsFile { get; }

        public bool IsDirectory { get; }

        public long Size { get; }

        public DateTime Modified { get; }

        public DateTime CreationTime { get; }

        public DateTime LastAccessTime { get; }

        public FtpItemPermissions? Permissions { get; }
    }

    /// <summary>The items of one directory listing, without "." and "..".</summary>
    public class FtpItemCollection : List<FtpItem>
    {
        internal FtpItemCollection(IEnumerable<FtpItem> items) : base(items)
        {
        }
    }

    public class SftpItem
    {
        internal SftpItem(string name, bool isDirectory, long size, DateTime modified, DateTime lastAccess, int mode)
        {
            Name = Path = name;
            IsDirectory = isDirectory;
            Size = size;
            // SFTP version 3 carries no creation time: the modification time stands in for it.
            Modified = CreationTime = modified;
            LastAccessTime = lastAccess;
            Permissions = (SftpPermissions)(mode & 511);
        }

        public string Name { get; }

        /// <summary>The name relative to the listed directory.</summary>
        public string Path { get; }

        public bool IsDirectory { get; }

        public long Size { get; }

        public DateTime Modified { get; }

        public DateTime CreationTime { get; }

        public DateTime LastAccessTime { get; }

        public SftpPermissions Permissions { get; }
    }

    public enum SftpServerType
    {
        Unix,
        Windows
    }

    /// <summary>The SSH session of an SFTP connection: the cipher agreed in the key exchange.</summary>
    public class SshSession
    {
        internal SshSession(string cipher)
        {
            Cipher = cipher;
        }

        public string Cipher { get; }

        public override string ToString()
        {
            return Cipher;
        }
    }
}
