using System;
using FtpTransferCore.ClientSettings;

namespace TransferProfiles
{
    /// <summary>
    /// A profile for a scheduled, automated transfer. This program cannot run such profiles; backups may hold them.
    /// </summary>
    [Serializable]
    public class AutomatedTransferProfile : ITransferProfile
    {
        public string Name { get; set; }

        public string ProfileGuid { get; set; }

        public IClientSettings LeftFileManagerSettings { get; set; }

        public IClientSettings RightFileManagerSettings { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public bool AreClientSettingsEqual(ITransferProfile other)
        {
            return other != null && Equals(LeftFileManagerSettings, other.LeftFileManagerSettings)
                && Equals(RightFileManagerSettings, other.RightFileManagerSettings);
        }
    }
}
