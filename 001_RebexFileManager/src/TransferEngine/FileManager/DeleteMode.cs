namespace TransferEngine.FileManager
{
    /// <summary>
    /// How a folder is deleted: Default only when empty; Recursive (the SFTP manager's Force) with its content.
    /// </summary>
    public enum DeleteMode
    {
        Default,
        Recursive,
        Force = Recursive
    }
}
