// Stand-in for the Rebex.Net event arguments, delegates and small settings (a paid component).
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Rebex.IO;

namespace Rebex.Net
{
    public delegate void FtpCommandSentEventHandler(object sender, FtpCommandSentEventArgs e);

    public delegate void FtpResponseReadEventHandler(object sender, FtpResponseReadEventArgs e);

    public delegate void FtpTransferProgressEventHandler(object sender, FtpTransferProgressChangedEventArgs e);

    public class FtpCommandSentEventArgs : EventArgs
    {
        internal FtpCommandSentEventArgs(string command) { Command = command; }

        public string Command { get; }
    }

    public class FtpResponseReadEventArgs : EventArgs
    {
        internal FtpResponseReadEventArgs(string response) { Response = response; }

        public string Response { get; }
    }

    public class SftpCommandSentEventArgs : EventArgs
    {
        internal SftpCommandSentEventArgs(string command) { Command = command; }

        public string Command { get; }
    }

    public class SftpResponseReadEventArgs : EventArgs
    {
        internal SftpResponseReadEventArgs(string response) { Response = response; }

        public string Response { get; }
    }

    public class FtpTransferProgressChangedEventArgs : TransferProgressChangedEventArgs
    {
        internal FtpTransferProgressChangedEventArgs(string targetPath, TransferAction action, long bytesTotal, long bytesTransferred, long bytesPerSecond)
            : base(targetPath, action, bytesTotal, bytesTransferred, bytesPerSecond)
        {
        }
    }

    public class SftpTransferProgressChangedEventArgs : TransferProgressChangedEventArgs
    {
        internal SftpTransferProgressChangedEventArgs(string targetPath, TransferAction action, long bytesTotal, long bytesTransferred, long bytesPerSecond)
            : base(targetPath, action, bytesTotal, bytesTransferred, bytesPerSecond)
        {
        }
    }

    /// <summary>
    /// The server certificate of a TLS connection. A handler calls <see cref="Accept"/> or <see cref="Reject"/>;
    /// without a decision only a certificate that passed the system's checks is taken.
    /// </summary>
    public class SslCertificateValidationEventArgs : EventArgs
    {
        internal SslCertificateValidationEventArgs(X509Certificate2 certificate, SslPolicyErrors errors)
        {
            Certificate = certificate;
            Errors = errors;
        }

        public X509Certificate2 Certificate { get; }

        public SslPolicyErrors Errors { get; }

        internal bool? Accepted { get; private set; }

        public void Accept() { Accepted = true; }

        public void Reject() { Accepted = false; }
    }

    public enum SslMode
    {
        None,
        Implicit,
        Explicit
    }

    /// <summary>
    /// Carries only ForceListHiddenFiles, whereas the Rebex FtpSettings class holds many more
    /// connection and listing options.
    /// </summary>
    public class FtpSettings
    {
        /// <summary>Lists hidden files too (LIST -a).</summary>
        public bool ForceListHiddenFiles { get; set; }
    }

    public class FtpConnectionState
    {
        internal FtpConnectionState(bool connected) { Connected = connected; }

        public bool Connected { get; }
    }

    public class SftpConnectionState
    {
        internal SftpConnectionState(bool connected) { Connected = connected; }

        public bool Connected { get; }
    }
}
