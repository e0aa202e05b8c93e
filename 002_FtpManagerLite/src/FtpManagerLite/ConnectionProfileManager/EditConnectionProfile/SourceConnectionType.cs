/*
 * Source endpoint kinds offered for a profile: remote folder or local folder.
 */
using FtpManagerLite.ConnectionProfileManager.LocalFolderSettings;

namespace FtpManagerLite.ConnectionProfileManager.EditConnectionProfile
{
    public enum SourceConnectionType
    {   
        RemoteFolder,
        
        LocalFolder,
    }
}
