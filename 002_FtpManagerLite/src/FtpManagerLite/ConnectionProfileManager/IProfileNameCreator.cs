/*
 * Builds a default profile name from a profile's source and destination client settings.
 */
using FtpTransferCore.ClientSettings;

namespace FtpManagerLite.ConnectionProfileManager
{
    public interface IProfileNameCreator
    {
        string CreateDefaultProfileName(IClientSettings sourceFolderSettings, IClientSettings destinationFolderSettings);
    }
}
