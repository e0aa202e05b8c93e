namespace CommandLineParser
{
    /// <summary>
    /// What another program asks of the running one.
    /// </summary>
    public enum Command
    {
        Add,
        Restore
    }
}
