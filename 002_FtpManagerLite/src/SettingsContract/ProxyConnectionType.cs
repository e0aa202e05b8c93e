namespace SettingsContract
{
    /// <summary>
    /// How connections reach the internet. <see cref="Automatic"/> is a direct connection;
    /// <see cref="BypassProxy"/> connects plain FTP directly past a configured proxy; the others
    /// go through the proxy server of the settings.
    /// </summary>
    public enum ProxyConnectionType
    {
        Automatic,
        BypassProxy,
        Http,
        Socks4,
        Socks5
    }
}
