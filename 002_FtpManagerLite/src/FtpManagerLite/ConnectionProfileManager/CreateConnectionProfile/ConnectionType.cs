/*
 * The four endpoint pairings a connection profile can be created for.
 */
namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public enum ConnectionType
    {
        PcToPc,
        PcToFtp,
        FtpToFtp,
        PcToAndroidDevice,
    }
}
