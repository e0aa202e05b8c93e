using System;

namespace FtpTransferCore.ClientSettings
{
    /// <summary>
    /// A side of a transfer profile that is an Android device, reached as an FTP server; its
    /// connection settings are <see cref="MobileConnectionSettings"/>.
    /// </summary>
    [Serializable]
    public class MobileClientSettings : FtpClientSettings
    {
    }
}
