// Stand-in for Rebex.IO (a paid component): the traversal and transfer types the file managers use.
using System;
using System.IO;

namespace Rebex.IO
{
    /// <summary>How a delete walks a folder.</summary>
    public enum TraversalMode
    {
        NonRecursive,
        Recursive
    }

    /// <summary>Direction of a transfer; the FTP code names the members one way, the SFTP code the other.</summary>
    public enum TransferAction
    {
        Upload,
        Download,
        Uploading = Upload,
        Downloading = Download
    }

    /// <summary>Progress of a running transfer: this call's bytes, counted from 0.</summary>
    public class TransferProgressChangedEventArgs : EventArgs
    {
        protected TransferProgressChangedEventArgs(string targetPath, TransferAction action, long bytesTotal, long bytesTransferred, long bytesPerSecond)
        {
            TargetPath = targetPath;
            Action = action;
            BytesTotal = bytesTotal;
            BytesTransferred = bytesTransferred;
            BytesPerSecond = bytesPerSecond;
        }

        public string TargetPath { get; }

        public TransferAction Action { get; }

        public long BytesTotal { get; }

        public long BytesTransferred { get; }

        public long BytesPerSecond { get; }
    }

    /// <summary>The copy loop behind GetFile and PutFile of both components.</summary>
    internal static class StreamTransfer
    {
        /// <summary>
        /// Copies at most <paramref name="total"/> bytes (stopping at the end of the source), reports each block and
        /// stops after the block during which <paramref name="aborted"/> turned true. Returns the bytes moved, or -1 when aborted.
        /// </summary>
        internal static long Copy(Func<Stream> openSource, Func<Stream> openTarget, long total, Func<bool> aborted, Action<long, long> progress)
        {
            Stream source = null, target = null;
            long done = 0;
            bool wasAborted = false;
            try
            {
                source = openSource();
                target = openTarget();
                var buffer = new byte[65536];
                var started = DateTime.UtcNow;
                int read;
                while (done < total && (read = source.Read(buffer, 0, (int)Math.Min(buffer.Length, total - done))) > 0)
                {
                    target.Write(buffer, 0, read);
                    done += read;
                    double seconds = (DateTime.UtcNow - started).TotalSeconds;
                    progress(done, seconds > 0 ? (long)(done / seconds) : done);
                    if (wasAborted = aborted())
                        break;
                }
            }
            finally
            {
                // An aborted data connection may end with an error reply: the abort is what the caller hears of.
                try { target?.Dispose(); source?.Dispose(); }
                catch (Exception) when (wasAborted) { }
            }
            return wasAborted ? -1 : done;
        }
    }
}
