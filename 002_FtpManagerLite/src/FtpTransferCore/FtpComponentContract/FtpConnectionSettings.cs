using System;
using FtpTransferCore.FtpComponentContract.Enums;
using SettingsContract;

namespace FtpTransferCore.FtpComponentContract
{
    /// <summary>
    /// Connection settings of an FTP account. Two settings are equal when they reach the same
    /// account the same way; the proxy and the timeout come from the application settings of
    /// the moment and are not part of a profile's identity.
    /// </summary>
    [Serializable]
    public class FtpConnectionSettings : IFtpConnectionSettings
    {
        public FtpConnectionSettings(string host, int port, string userName, string password)
        {
            Host = host;
            Port = port;
            UserName = userName;
            Password = password;
        }

        public string Host { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public bool UseAnonymousCredential { get; set; }

        public FtpMode Mode { get; set; }

        public TransferProtocol Protocol { get; set; }

        public SslMode SslMode { get; set; }

        public IProxySettings ProxySetting { get; set; }

        public int ServerResponseTimeout { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as FtpConnectionSettings;
            return other != null && other.GetType() == GetType()
                && Host == other.Host && Port == other.Port && UserName == other.UserName && Password == other.Password
                && UseAnonymousCredential == other.UseAnonymousCredential && Mode == other.Mode
                && Protocol == other.Protocol && SslMode == other.SslMode;
        }

        public override int GetHashCode()
        {
            return (Host ?? string.Empty).GetHashCode() ^ Port;
        }
    }
}
