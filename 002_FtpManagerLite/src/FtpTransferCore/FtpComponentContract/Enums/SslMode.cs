namespace FtpTransferCore.FtpComponentContract.Enums
{
    /// <summary>
    /// How an FTPS connection negotiates TLS.
    /// </summary>
    public enum SslMode
    {
        Explicit,
        Implicit
    }
}
