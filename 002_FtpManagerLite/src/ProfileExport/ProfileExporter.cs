using System;
using System.Collections.Generic;
using System.IO;
using DSUtilities.Serializer;
using TransferProfiles;

namespace ProfileExport
{
    /// <summary>
    /// Writes profiles to a backup file, in the form the import wizard reads back.
    /// </summary>
    public static class ProfileExporter
    {
        /// <summary>
        /// Saves <paramref name="profiles"/> to <paramref name="backupFilePath"/>, replacing the file.
        /// </summary>
        /// <returns>False if the file could not be written.</returns>
        public static bool SaveProfiles(string backupFilePath, List<ITransferProfile> profiles)
        {
            try
            {
                byte[] content = SerializerFactory<List<ITransferProfile>>.Instance.CreateBinarySerializer().Serialize(profiles);
                File.WriteAllBytes(backupFilePath, content);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
