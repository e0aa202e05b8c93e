namespace TransferEngine.FileManager
{
    /// <summary>
    /// What happened to a file manager's last transfer.
    /// </summary>
    public enum FileManagerState
    {
        Normal,
        Aborted,
        ConnectionLost,
        ConectionResumed
    }
}
