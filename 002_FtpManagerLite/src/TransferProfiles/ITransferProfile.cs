using System;
using FtpTransferCore.ClientSettings;

namespace TransferProfiles
{
    /// <summary>
    /// A stored connection profile: a source (left) and a destination (right) side under a name.
    /// </summary>
    public interface ITransferProfile : ICloneable
    {
        string Name { get; set; }

        string ProfileGuid { get; }

        IClientSettings LeftFileManagerSettings { get; set; }

        IClientSettings RightFileManagerSettings { get; set; }

        bool AreClientSettingsEqual(ITransferProfile other);
    }
}
