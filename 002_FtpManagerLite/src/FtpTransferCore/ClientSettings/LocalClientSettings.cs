using System;

namespace FtpTransferCore.ClientSettings
{
    /// <summary>
    /// A side of a transfer profile that is a folder on this PC.
    /// </summary>
    [Serializable]
    public class LocalClientSettings : IClientSettings
    {
        public string CurrentWorkingDirectory { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as LocalClientSettings;
            return other != null && CurrentWorkingDirectory == other.CurrentWorkingDirectory;
        }

        public override int GetHashCode()
        {
            return (CurrentWorkingDirectory ?? string.Empty).GetHashCode();
        }
    }
}
