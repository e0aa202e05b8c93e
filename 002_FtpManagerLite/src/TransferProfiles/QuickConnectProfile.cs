/*
 * Pairs a name with the source and destination client settings and gives each new profile its own
 * GUID. Clone makes a deep copy through a binary serialization round trip and then gives the copy
 * a fresh GUID.
 */
using System;
using DSUtilities.Serializer;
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
            BinarySerializer<QuickConnectProfile> serializer = SerializerFactory<QuickConnectProfile>.Instance.CreateBinarySerializer();
            QuickConnectProfile clone = serializer.Deserialize(serializer.Serialize(this), null);
            // Without this the copy would keep the original's GUID, since serialization carries
            // that field along with everything else.
            clone.ProfileGuid = Guid.NewGuid().ToString();
            return clone;
        }

        public bool AreClientSettingsEqual(ITransferProfile other)
        {
            // Compares the two sides with object.Equals, so the settings types' own Equals decide;
            // names and GUIDs play no part.
            return other != null && Equals(LeftFileManagerSettings, other.LeftFileManagerSettings)
                && Equals(RightFileManagerSettings, other.RightFileManagerSettings);
        }
    }
}
