namespace TransferEngine.FileManager
{
    using System;

    /// <summary>
    /// The host key an SFTP server presents, before logging in. A handler sets <see cref="Cancel"/> to refuse it.
    /// </summary>
    public class HostKeyVerificationRequestedEventArgs : EventArgs
    {
        public HostKeyVerificationRequestedEventArgs(string fingerprint, string cipher)
        {
            Fingerprint = fingerprint;
            Cipher = cipher;
        }

        public string Fingerprint { get; }

        public string Cipher { get; }

        public bool Cancel { get; set; }
    }
}
