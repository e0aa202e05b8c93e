/*
 * Destination endpoint kinds: remote folder, mobile device or local folder.
 */
namespace FtpManagerLite.ConnectionProfileManager.EditConnectionProfile
{
    public enum DestinationConnectionType
    {   
        RemoteFolder,
        
        MobileDevice,

        LocalFolder,
    }
}
