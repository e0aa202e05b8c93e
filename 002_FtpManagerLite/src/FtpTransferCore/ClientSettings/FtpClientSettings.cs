/*
 * Holds one FTP account's connection settings and remote folder. Two instances are equal only when
 * they have the same runtime type, equal connection settings and the same folder.
 */
using System;
using FtpTransferCore.FtpComponentContract;

namespace FtpTransferCore.ClientSettings
{
    /// <summary>
    /// A side of a transfer profile that is a folder on an FTP account.
    /// </summary>
    [Serializable]
    public class FtpClientSettings : IFtpClientSettings
    {
        public IFtpConnectionSettings FtpConnectionSettings { get; set; }

        public string CurrentWorkingDirectory { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as FtpClientSettings;
            return other != null && other.GetType() == GetType()
                && Equals(FtpConnectionSettings, other.FtpConnectionSettings)
                && CurrentWorkingDirectory == other.CurrentWorkingDirectory;
        }

        public override int GetHashCode()
        {
            // Hashes only the folder, which equal instances always share, so the hash stays
            // consistent with Equals.
            return (CurrentWorkingDirectory ?? string.Empty).GetHashCode();
        }
    }
}
