using FtpTransferCore.FtpComponentContract.Enums;
using SettingsContract;

namespace FtpTransferCore.FtpComponentContract
{
    /// <summary>
    /// Everything needed to open a connection to an FTP, FTPS or SFTP account.
    /// </summary>
    public interface IFtpConnectionSettings
    {
        string Host { get; }

        int Port { get; }

        string UserName { get; }

        string Password { get; }

        bool UseAnonymousCredential { get; }

        FtpMode Mode { get; }

        TransferProtocol Protocol { get; }

        SslMode SslMode { get; }

        IProxySettings ProxySetting { get; }

        int ServerResponseTimeout { get; }
    }
}
