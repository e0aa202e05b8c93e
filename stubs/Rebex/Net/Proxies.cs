// Stand-in for the Rebex.Net proxy settings (a paid component): what the FTP and SFTP components connect through.
using System.Net;

namespace Rebex.Net
{
    public enum FtpProxyType
    {
        None,
        Socks4,
        Socks5
    }

    public enum FtpProxyAuthentication
    {
        None
    }

    /// <summary>The proxy of an FTP session; <c>new FtpProxy()</c> is a direct connection.</summary>
    public class FtpProxy
    {
        public FtpProxy()
        {
        }

        public FtpProxy(FtpProxyType proxyType, string host, int port)
        {
            ProxyType = proxyType;
            Host = host;
            Port = port;
        }

        public FtpProxyType ProxyType { get; }

        public string Host { get; }

        public int Port { get; }

        public FtpProxyAuthentication AuthenticationMethod { get; set; }

        public NetworkCredential Credentials { get; set; }
    }

    public enum ProxyType
    {
        None,
        Socks4,
        Socks5,
        HttpConnect
    }

    public enum ProxyAuthentication
    {
        Auto
    }

    /// <summary>The proxy of an SFTP session; <c>new Proxy()</c> is a direct connection.</summary>
    public class Proxy
    {
        public Proxy()
        {
        }

        public Proxy(ProxyType proxyType, string host, int port)
        {
            ProxyType = proxyType;
            Host = host;
            Port = port;
        }

        public ProxyType ProxyType { get; }

        public string Host { get; }

        public int Port { get; }

        public ProxyAuthentication AuthenticationMethod { get; set; }

        public NetworkCredential Credentials { get; set; }
    }
}
