namespace TransferEngine
{
    /// <summary>
    /// Protocol of a file manager's connection.
    /// </summary>
    public enum TransferProtocol
    {
        FTP,
        FTPs,
        SFTP
    }
}
