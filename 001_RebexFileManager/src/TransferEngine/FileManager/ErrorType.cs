namespace TransferEngine.FileManager
{
    /// <summary>
    /// Which side an error is on; the two managers' names for it are one value.
    /// </summary>
    public enum ErrorType
    {
        None,
        SourceServerError,
        EmptySource = SourceServerError
    }
}
