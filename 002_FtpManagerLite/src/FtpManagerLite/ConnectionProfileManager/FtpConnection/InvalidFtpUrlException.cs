using System;

namespace FtpManagerLite.ConnectionProfileManager.FtpConnection
{
    /// <summary>
    /// Thrown by IFtpUrlSplitter.Split for text that is not an FTP URL.
    /// </summary>
    [Serializable]
    public class InvalidFtpUrlException : Exception
    {
        public InvalidFtpUrlException(string url)
            : base("Not an FTP URL: " + url)
        {
        }
    }
}
