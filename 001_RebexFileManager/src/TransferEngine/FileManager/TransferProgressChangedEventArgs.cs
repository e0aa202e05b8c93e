/*
 * Immutable progress report for TransferProgressChanged. It holds the direction, the path, a
 * double percentage, the byte totals and a rate. The constructor stores each value as given and
 * checks nothing, so Percentage need not agree with BytesTransferred over BytesTotal. The sender
 * computes every field.
 */
namespace TransferEngine.FileManager
{
    using System;

    /// <summary>
    /// Progress of a transfer, counted from the start of the file.
    /// </summary>
    public class TransferProgressChangedEventArgs : EventArgs
    {
        public TransferProgressChangedEventArgs(TransferAction action, string path, double percentage, long bytesTotal, long bytesTransferred, long bytesPerSecond)
        {
            Action = action;
            Path = path;
            Percentage = percentage;
            BytesTotal = bytesTotal;
            BytesTransferred = bytesTransferred;
            BytesPerSecond = bytesPerSecond;
        }

        public TransferAction Action { get; }

        public string Path { get; }

        public double Percentage { get; }

        public long BytesTotal { get; }

        public long BytesTransferred { get; }

        public long BytesPerSecond { get; }
    }
}
