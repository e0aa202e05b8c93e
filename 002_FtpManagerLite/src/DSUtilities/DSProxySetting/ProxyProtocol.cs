namespace DSUtilities.DSProxySetting
{
    /// <summary>
    /// Proxy protocol of a connection. The FTP and SFTP managers name two of them differently; such names are one
    /// value.
    /// </summary>
    public enum ProxyProtocol
    {
        None,
        NoProxy = None,
        Http,
        Socks4,
        Socks5,
        Socks = Socks5,
        /// <summary>An FTP proxy addressed with USER user@site.</summary>
        UserSite
    }
}
