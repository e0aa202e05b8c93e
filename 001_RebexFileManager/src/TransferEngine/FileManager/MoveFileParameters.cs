/*
 * Immutable request for IFileManager.MoveFile, set only through the constructor. The file name is
 * kept apart from the source and destination folder paths. Action gives the direction as Upload or
 * Download, and ResumeOffset is 0 when the caller omits it.
 */
namespace TransferEngine.FileManager
{
    /// <summary>
    /// A file to move between the local folder and the server's working directory.
    /// </summary>
    public class MoveFileParameters
    {
        public MoveFileParameters(string fileName, string sourceDirectoryPath, string destinationDirectoryPath, TransferAction action, long resumeOffset = 0)
        {
            FileName = fileName;
            SourceDirectoryPath = sourceDirectoryPath;
            DestinationDirectoryPath = destinationDirectoryPath;
            Action = action;
            ResumeOffset = resumeOffset;
        }

        public string FileName { get; }

        public string SourceDirectoryPath { get; }

        public string DestinationDirectoryPath { get; }

        public TransferAction Action { get; }

        public long ResumeOffset { get; }
    }
}
