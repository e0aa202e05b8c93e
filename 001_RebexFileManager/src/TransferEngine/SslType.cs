namespace TransferEngine
{
    /// <summary>
    /// How an FTPs connection negotiates TLS.
    /// </summary>
    public enum SslType
    {
        Explicit,
        Implicit
    }
}
