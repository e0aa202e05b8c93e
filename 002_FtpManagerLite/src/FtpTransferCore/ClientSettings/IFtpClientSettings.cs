using FtpTransferCore.FtpComponentContract;

namespace FtpTransferCore.ClientSettings
{
    /// <summary>
    /// A side of a transfer profile that is an FTP account.
    /// </summary>
    public interface IFtpClientSettings : IClientSettings
    {
        IFtpConnectionSettings FtpConnectionSettings { get; }

        string CurrentWorkingDirectory { get; }
    }
}
