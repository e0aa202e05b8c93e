namespace SettingsContract
{
    /// <summary>
    /// The proxy part of the application settings.
    /// </summary>
    public interface IProxySettings
    {
        ProxyConnectionType ConnectionType { get; set; }

        string Host { get; set; }

        int Port { get; set; }

        bool AuthenticationRequired { get; set; }

        string UserName { get; set; }

        string Password { get; set; }

        IProxySettings Clone();
    }
}
