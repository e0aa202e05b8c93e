/*
 * Severity of a log line; Information is 0 and the constructor default.
 */
namespace TransferEngine.FileManager
{
    public enum LogMessageType
    {
        Information,
        Error
    }
}
