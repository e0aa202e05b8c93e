/*
 * Directory operations behind an interface, including listing files that match a search pattern as
 * FileInfo objects.
 */
using System.IO;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.BackupFileRetriever
{
    public interface IDirectoryUtilities
    {
        FileInfo[] GetFiles(string path, string searchPattern);

        bool DirectoryExists(string path);

        void CreateDirectory(string path);

        void OpenDirectory(string path);
    }
}
