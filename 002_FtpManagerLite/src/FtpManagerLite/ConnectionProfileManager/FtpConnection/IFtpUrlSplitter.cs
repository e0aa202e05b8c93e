namespace FtpManagerLite.ConnectionProfileManager.FtpConnection
{
    /// <summary>
    /// Splits an address typed as a URL into the parts the FTP settings fields hold.
    /// </summary>
    public interface IFtpUrlSplitter
    {
        /// <summary>
        /// Throws InvalidFtpUrlException when the text is not a URL with parts to split, e.g. a
        /// plain host name.
        /// </summary>
        FtpUrlSplitResult Split(string url);
    }
}
