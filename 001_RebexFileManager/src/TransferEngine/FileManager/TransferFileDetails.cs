namespace TransferEngine.FileManager
{
    /// <summary>
    /// A file to copy or move from one folder of a server to another of the same server.
    /// </summary>
    public class TransferFileDetails
    {
        public string Name { get; set; }

        public string SourceDirectory { get; set; }

        public string DestinationDirectory { get; set; }

        public string NewFileName { get; set; }

        public long ResumeOffset { get; set; }
    }
}
