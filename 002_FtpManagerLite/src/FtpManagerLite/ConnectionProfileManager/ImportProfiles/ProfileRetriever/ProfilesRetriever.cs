/*
 * Reads connection profiles from a backup file by trying three formats in turn. The current format
 * is a binary-serialized list of transfer profiles. If that fails, the file bytes are handed to
 * Fml1XImporter, and if that also fails, OldProfilesReader reads the file by path. A
 * BackupFileCorruptedException from one route triggers the next, and the last route's exception
 * reaches the caller. Only quick-connect profiles are returned, together with a flag telling
 * whether automated or recorded profiles were dropped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AfmDatabaseLayer;
using DSUtilities.Serializer;
using OldDataImporter.Afm5XAndOlderDataImporter;
using OldDataImporter.Fml1XAndOlderDataImporter;
using TransferProfiles;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileRetriever
{
    public class ProfilesRetriever : IProfilesRetriever
    {
        public ProfilesRetrieveResult Retrieve(string backupFileFullName)
        {
            // An empty path is rejected the same way as null, with ArgumentNullException.
            if (string.IsNullOrEmpty(backupFileFullName))
            {
                throw new ArgumentNullException("backupFileFullName");
            }

            try
            {
                // Only BackupFileCorruptedException moves on to the next format. Here the file is
                // read outside the try that wraps deserialization, so a missing or unreadable file
                // raises its I/O exception straight to the caller.
                return GetProfilesFromCurrentFormat(backupFileFullName);
            }
            catch (BackupFileCorruptedException)
            {
                try
                {
                    return GetProfilesFrom5XFormat(backupFileFullName);
                }
                catch (BackupFileCorruptedException)
                {
                    // If this last reader returns null, its BackupFileCorruptedException leaves
                    // Retrieve.
                    return GetProfilesFromVeryOldFormat(backupFileFullName);
                }
            }
        }

        private static ProfilesRetrieveResult GetProfilesFromCurrentFormat(string backupFileFullName)
        {
            var fileContent = GetBackupFileContentFrom(backupFileFullName);
            var importedProfiles = GetTransferProfilesFrom(fileContent);
            return GetTransferProfilesRetrieveResultFrom(importedProfiles);
        }

        private static ProfilesRetrieveResult GetTransferProfilesRetrieveResultFrom(IList<ITransferProfile> importedProfiles)
        {
            // Example: a list of two quick-connect profiles and one automated profile yields those
            // two profiles and a true flag.
            return new ProfilesRetrieveResult(GetQuickConnectProfilesFrom(importedProfiles), AreThereAnyUnsupportedProfiles(importedProfiles));
        }

        private static IList<QuickConnectProfile> GetQuickConnectProfilesFrom(IEnumerable<ITransferProfile> importedProfiles)
        {
            return importedProfiles.OfType<QuickConnectProfile>().ToList();
        }

        private static bool AreThereAnyUnsupportedProfiles(IEnumerable<ITransferProfile> importedProfiles)
        {
            return importedProfiles.Any(profile => (profile is AutomatedTransferProfile || profile is RecordedTransferProfile));
        }

        private static byte[] GetBackupFileContentFrom(string backupFileFullName)
        {
            FileStream fileStream = null;
            BinaryReader binaryReader = null;
            try
            {
                fileStream = new FileStream(backupFileFullName, FileMode.Open, FileAccess.Read);
                binaryReader = new BinaryReader(fileStream);
                // The whole file is read into memory in one call, using the stream's length as the
                // byte count.
                return binaryReader.ReadBytes((int)fileStream.Length);
            }
            finally
            {
                // Either object may still be null if opening failed, and both helpers return early
                // on null.
                CloseAndDisposeFileStream(fileStream);
                CloseAndDisposeBinaryReader(binaryReader);
            }
        }

        private static void CloseAndDisposeFileStream(Stream fileStream)
        {
            if (fileStream == null)
            {
                return;
            }
            fileStream.Close();
            fileStream.Dispose();
        }

        private static void CloseAndDisposeBinaryReader(BinaryReader binaryReader)
        {
            if (binaryReader == null)
            {
                return;
            }
            binaryReader.Close();
            binaryReader.Dispose();
        }

        private static List<ITransferProfile> GetTransferProfilesFrom(byte[] fileContent)
        {
            try
            {
                // The bytes are deserialized with ApplicationSettingsBinder. Any exception, of
                // whatever kind, is reported as a corrupted file so that Retrieve falls back to
                // the older formats.
                var serializer = SerializerFactory<List<ITransferProfile>>.Instance.CreateBinarySerializer();
                return serializer.Deserialize(fileContent, new ApplicationSettingsBinder());
            }
            catch (Exception)
            {
                throw new BackupFileCorruptedException();
            }
        }

        private static ProfilesRetrieveResult GetProfilesFrom5XFormat(string backupFileFullName)
        {
            try
            {
                var fileContent = GetBackupFileContentFrom(backupFileFullName);
                var importedProfiles = GetQuickConnectProfileFrom(fileContent);
                // Unlike the current-format route, this one wraps the file read too, so I/O errors
                // here also become a corrupted-file exception. Its unsupported flag is always
                // false.
                return new ProfilesRetrieveResult(importedProfiles, false);
            }
            catch (Exception)
            {
                throw new BackupFileCorruptedException();
            }
        }

        private static IList<QuickConnectProfile> GetQuickConnectProfileFrom(byte[] fileContent)
        {
            var oldImporterProfilesImporter = new Fml1XImporter();
            var importedProfiles = oldImporterProfilesImporter.GetProfiles(fileContent);
            // Whatever else the importer returns is dropped without setting the flag.
            return importedProfiles.OfType<QuickConnectProfile>().ToList();
        }

        private static ProfilesRetrieveResult GetProfilesFromVeryOldFormat(string backupFileFullName)
        {
            // This route takes the path rather than the file bytes, and it applies the same
            // filtering and flag as the current format.
            var importedProfiles = OldProfilesReader.ReadAll(backupFileFullName);
            if (importedProfiles == null)
            {
                throw new BackupFileCorruptedException();
            }
            return GetTransferProfilesRetrieveResultFrom(importedProfiles);
        }
    }
}
