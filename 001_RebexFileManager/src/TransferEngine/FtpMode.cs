namespace TransferEngine
{
    /// <summary>
    /// Data connection mode of an FTP session.
    /// </summary>
    public enum FtpMode
    {
        Passive,
        Active
    }
}
