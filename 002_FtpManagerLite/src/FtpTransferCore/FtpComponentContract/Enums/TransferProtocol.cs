namespace FtpTransferCore.FtpComponentContract.Enums
{
    /// <summary>
    /// Protocol of an FTP account. The values follow the order of the protocol combo box.
    /// </summary>
    public enum TransferProtocol
    {
        Ftp = 0,
        Ftps = 1,
        Sftp = 2
    }
}
