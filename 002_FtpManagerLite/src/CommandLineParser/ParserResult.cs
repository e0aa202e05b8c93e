namespace CommandLineParser
{
    /// <summary>
    /// A command from the command line, with the backup file a restore names.
    /// </summary>
    public class ParserResult
    {
        public Command Command { get; set; }

        public string BackupFileName { get; set; }
    }
}
