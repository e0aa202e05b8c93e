namespace TransferEngine.FileManager
{
    /// <summary>
    /// A file manager on a remote server (FTP, FTPs or SFTP).
    /// </summary>
    public interface IFtpFileManager : IFileManager
    {
        /// <summary>The protocol component underneath.</summary>
        object FtpComponent { get; }

        bool IsUnixServer { get; }

        string RootDirectoryPath { get; set; }

        ConnectionStatus ConnectionStatus { get; }

        string SourceName { get; }
    }
}
