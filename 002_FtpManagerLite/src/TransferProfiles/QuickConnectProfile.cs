using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using FtpTransferCore.ClientSettings;

namespace TransferProfiles
{
    /// <summary>
    /// A profile that opens a file manager on its two sides.
    /// </summary>
    [Serializable]
    public class QuickConnectProfile : ITransferProfile
    {
        public QuickConnectProfile(string name, IClientSettings source, IClientSettings destination)
        {
            Name = name;
            LeftFileManagerSettings = source;
            RightFileManagerSettings = destination;
            ProfileGuid = Guid.NewGuid().ToString();
        }

        public string Name { get; set; }

        public string ProfileGuid { get; private set; }

        public IClientSettings LeftFileManagerSettings { get; set; }

        public IClientSettings RightFileManagerSettings { get; set; }

        /// <summary>
        /// A deep copy under a GUID of its own.
        /// </summary>
        public object Clone()
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                var clone = (QuickConnectProfile)formatter.Deserialize(stream);
                clone.ProfileGuid = Guid.NewGuid().ToString();
                return clone;
            }
        }

        public bool AreClientSettingsEqual(ITransferProfile other)
        {
            return other != null && Equals(LeftFileManagerSettings, other.LeftFileManagerSettings)
                && Equals(RightFileManagerSettings, other.RightFileManagerSettings);
        }
    }
}
