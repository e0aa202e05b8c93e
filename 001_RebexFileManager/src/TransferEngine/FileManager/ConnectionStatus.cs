namespace TransferEngine.FileManager
{
    /// <summary>
    /// Connection state of a file manager. The FTP and SFTP managers name some states differently; such names are
    /// one value, so a caller reads the same meaning from both.
    /// </summary>
    public enum ConnectionStatus
    {
        /// <summary>No connection opened yet.</summary>
        Disconnected,
        Connecting,
        Connected,
        ConnectedToServer = Connected,
        Retrying,
        ConnectionRefused,
        NetworkFailure,
        WrongLogin,
        LoginFailed = WrongLogin,
        MaximumConnections,
        IncorrectPortNumber,
        Aborted,
        Aborting,
        NotAccessible,
        Failed = NotAccessible,
        ConnectionLost,
        CancelledByUser
    }
}
