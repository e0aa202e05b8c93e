namespace FtpManagerLite.ConnectionProfileManager.FtpConnection
{
    /// <summary>
    /// The parts of a split FTP URL, as typed; a part the URL does not give is null.
    /// </summary>
    public sealed class FtpUrlSplitResult
    {
        public FtpUrlSplitResult(string host, string protocol, string port, string username, string password)
        {
            Host = host;
            Protocol = protocol;
            Port = port;
            Username = username;
            Password = password;
        }

        public string Host { get; private set; }

        public string Protocol { get; private set; }

        public string Port { get; private set; }

        public string Username { get; private set; }

        public string Password { get; private set; }
    }
}
