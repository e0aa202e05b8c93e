namespace TransferEngine.FileManager
{
    using System;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// The certificate an FTPs server presents. A handler sets <see cref="Cancel"/> to refuse it.
    /// </summary>
    public class SslAuthenticationEventArgs : EventArgs
    {
        public SslAuthenticationEventArgs(X509Certificate2 certificate, SslPolicyErrors errors)
        {
            Certificate = certificate;
            Errors = errors;
        }

        public X509Certificate2 Certificate { get; }

        /// <summary>What the system's certificate checks found wrong, if anything.</summary>
        public SslPolicyErrors Errors { get; }

        public bool Cancel { get; set; }
    }
}
