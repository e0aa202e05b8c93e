using System;
using DSUtilities.DSProxySetting;
using FtpTransferCore.FtpComponentContract.Enums;
using SettingsContract;
using FileManagerSettings = TransferEngine.FileManager.Settings.IFtpConnectionSettings;

namespace FtpTransferCore.FtpComponentContract
{
    /// <summary>
    /// Connection settings of an FTP account. Two settings are equal when they reach the same
    /// account the same way; the proxy and the timeout come from the application settings of
    /// the moment and are not part of a profile's identity. The file managers read the same settings through their
    /// own contract, <see cref="FileManagerSettings"/>.
    /// </summary>
    [Serializable]
    public class FtpConnectionSettings : IFtpConnectionSettings, FileManagerSettings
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

        #region The file managers' names for these settings

        bool FileManagerSettings.UseAnonymous => UseAnonymousCredential;

        // The two parts' enums list the same members in the same order.
        TransferEngine.FtpMode FileManagerSettings.Mode => (TransferEngine.FtpMode)Mode;

        TransferEngine.TransferProtocol FileManagerSettings.Protocol => (TransferEngine.TransferProtocol)Protocol;

        TransferEngine.SslType FileManagerSettings.SslType => (TransferEngine.SslType)SslMode;

        /// <summary>Automatic and BypassProxy connect directly; Http, Socks4 and Socks5 follow None in ProxyProtocol.</summary>
        FtpProxySetting FileManagerSettings.ProxySetting => ProxySetting == null ? null : new FtpProxySetting
        {
            ProxyProtocol = ProxySetting.ConnectionType <= ProxyConnectionType.BypassProxy ? ProxyProtocol.None : (ProxyProtocol)(ProxySetting.ConnectionType - 1),
            Host = ProxySetting.Host,
            Port = ProxySetting.Port,
            AuthenticationRequired = ProxySetting.AuthenticationRequired,
            UserName = ProxySetting.UserName,
            Password = ProxySetting.Password
        };

        int FileManagerSettings.RetryCount => 3;

        int FileManagerSettings.RetryInterval => 5000;

        void FileManagerSettings.Validate()
        {
            if (string.IsNullOrEmpty(Host) || Port < 1 || Port > 65535)
                throw new ArgumentException("The connection settings need a host and a port from 1 to 65535.");
        }

        #endregion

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
