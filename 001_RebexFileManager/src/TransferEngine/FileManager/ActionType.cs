namespace TransferEngine.FileManager
{
    /// <summary>
    /// The operation a log message is about; the two managers' names for one operation are one value.
    /// </summary>
    public enum ActionType
    {
        None,
        CreateDirectory,
        RenameDirectoryOrFile,
        Rename = RenameDirectoryOrFile,
        DeleteFile,
        ChangeDirectory,
        ChangesCurrentWorkingDirectory = ChangeDirectory,
        GetDirectoryListing,
        LoadDirectory = GetDirectoryListing,
        OpenConnection
    }
}
