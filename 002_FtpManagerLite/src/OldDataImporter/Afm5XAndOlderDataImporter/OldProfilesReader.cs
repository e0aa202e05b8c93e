using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using AfmDatabaseLayer;
using TransferProfiles;

namespace OldDataImporter.Afm5XAndOlderDataImporter
{
    /// <summary>
    /// Reads the profiles from a copy of the program's data file (named tables, one of them the
    /// profiles), the oldest form of a backup.
    /// </summary>
    public static class OldProfilesReader
    {
        /// <summary>
        /// The profiles in the file, or null if it is no data file holding profiles.
        /// </summary>
        public static IList<ITransferProfile> ReadAll(string path)
        {
            try
            {
                using (var stream = File.OpenRead(path))
                {
                    var tables = new BinaryFormatter().Deserialize(stream) as Hashtable;
                    return tables == null ? null : tables[ProfileManager.ProfilesTable] as IList<ITransferProfile>;
                }
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                return null;
            }
        }
    }
}
