namespace TransferEngine.FileManager.Settings
{
    using DSUtilities.DSProxySetting;

    /// <summary>
    /// What a file manager needs to open a connection.
    /// </summary>
    public interface IFtpConnectionSettings
    {
        string Host { get; }

        int Port { get; }

        string UserName { get; }

        string Password { get; }

        bool UseAnonymous { get; }

        FtpMode Mode { get; }

        TransferProtocol Protocol { get; }

        SslType SslType { get; }

        FtpProxySetting ProxySetting { get; }

        /// <summary>Connection attempts allowed per OpenConnection when AutoReconnect is on.</summary>
        int RetryCount { get; }

        /// <summary>Milliseconds between two connection attempts.</summary>
        int RetryInterval { get; }

        /// <summary>Throws when the settings cannot describe a connection.</summary>
        void Validate();
    }
}
