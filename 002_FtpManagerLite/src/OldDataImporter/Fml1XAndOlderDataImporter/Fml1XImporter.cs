using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using TransferProfiles;

namespace OldDataImporter.Fml1XAndOlderDataImporter
{
    /// <summary>
    /// Reads the profiles of a backup written by an earlier version as a plain collection of
    /// profiles (an array or untyped list) rather than the current typed list.
    /// </summary>
    public sealed class Fml1XImporter
    {
        /// <exception cref="System.InvalidCastException">The content is no collection of profiles.</exception>
        public ITransferProfile[] GetProfiles(byte[] fileContent)
        {
            using (var stream = new MemoryStream(fileContent))
            {
                return ((IEnumerable)new BinaryFormatter().Deserialize(stream)).Cast<ITransferProfile>().ToArray();
            }
        }
    }
}
