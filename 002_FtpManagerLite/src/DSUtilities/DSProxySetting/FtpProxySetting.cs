namespace DSUtilities.DSProxySetting
{
    /// <summary>
    /// The proxy a file manager connects through.
    /// </summary>
    public class FtpProxySetting
    {
        public ProxyProtocol ProxyProtocol { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public bool AuthenticationRequired { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
