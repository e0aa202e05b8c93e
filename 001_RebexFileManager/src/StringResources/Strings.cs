/*
 * Gives typed access to localized texts. Each property asks one shared ResourceManager for the
 * entry under its key, in Culture. Nothing is cached in this class, so every read goes to the
 * manager and a change of Culture applies to the next read. The manager is built on first use from
 * a fixed base name and this class's assembly, so the embedded resource must keep that name. Keys
 * with an FtpFileManager_ prefix are entries of their own, apart from similar keys without it.
 */
namespace RebexFileManager.StringResources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The file managers' texts, from Strings.resx beside this file.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// Null until the first property read; from then on every property uses this one instance.
        /// </summary>
        private static ResourceManager _resourceManager;

        /// <summary>
        /// Passed to every GetString call. While it is null, ResourceManager looks up the current
        /// thread's UI culture, so texts follow each thread. Because the property is static,
        /// setting it fixes one culture for all threads and all readers.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        private static ResourceManager ResourceManager
        {
            // The ?? assignment builds the manager only while the field is null. For example, the
            // first read of Directory_Created creates it and the second read reuses it. A base
            // name that matches no embedded resource does not fail here; it fails with
            // MissingManifestResourceException at the first lookup.
            get { return _resourceManager ?? (_resourceManager = new ResourceManager("RebexFileManager.StringResources.Strings", typeof(Strings).Assembly)); }
        }

        /// <summary>
        /// Every property below follows this pattern. The key is a string literal, not derived from
        /// the property name, so renaming a property leaves lookups working. Changing a literal to
        /// a key with no matching entry makes GetString return null.
        /// </summary>
        internal static string Directory_Created { get { return ResourceManager.GetString("Directory_Created", Culture); } }

        internal static string Directory_Deleted { get { return ResourceManager.GetString("Directory_Deleted", Culture); } }

        internal static string Directory_Is_Recursively_Deleted { get { return ResourceManager.GetString("Directory_Is_Recursively_Deleted", Culture); } }

        internal static string Directory_Or_File_Is_Renamed { get { return ResourceManager.GetString("Directory_Or_File_Is_Renamed", Culture); } }

        internal static string FileManager_Is_busy_Executing_Some_Other_Task { get { return ResourceManager.GetString("FileManager_Is_busy_Executing_Some_Other_Task", Culture); } }

        /// <summary>
        /// FileNotDeleted and FolderNotDeleted are separate keys from their FtpFileManager_
        /// counterparts, so editing one text leaves the other as it was.
        /// </summary>
        internal static string FileNotDeleted { get { return ResourceManager.GetString("FileNotDeleted", Culture); } }

        internal static string File_Deleted { get { return ResourceManager.GetString("File_Deleted", Culture); } }

        internal static string File_Does_Not_Exists_On_Local { get { return ResourceManager.GetString("File_Does_Not_Exists_On_Local", Culture); } }

        internal static string File_Downloaded_Successfully { get { return ResourceManager.GetString("File_Downloaded_Successfully", Culture); } }

        internal static string File_Uploaded_Successfully { get { return ResourceManager.GetString("File_Uploaded_Successfully", Culture); } }

        internal static string FolderNotDeleted { get { return ResourceManager.GetString("FolderNotDeleted", Culture); } }

        /// <summary>
        /// This key and FtpFileManager_FolderNotAccessible are two distinct entries and are read
        /// independently.
        /// </summary>
        internal static string FtpFileManager_ChangeDirectory_FolderNotAccessible { get { return ResourceManager.GetString("FtpFileManager_ChangeDirectory_FolderNotAccessible", Culture); } }

        internal static string FtpFileManager_ConnectingToFTPServer { get { return ResourceManager.GetString("FtpFileManager_ConnectingToFTPServer", Culture); } }

        internal static string FtpFileManager_ConnectionFailedCheckIPAddressOrDomainName { get { return ResourceManager.GetString("FtpFileManager_ConnectionFailedCheckIPAddressOrDomainName", Culture); } }

        internal static string FtpFileManager_ConnectionFailedConnectionCancelledByUser { get { return ResourceManager.GetString("FtpFileManager_ConnectionFailedConnectionCancelledByUser", Culture); } }

        internal static string FtpFileManager_ConnectionFailedNetworkConnectionNotAvailable { get { return ResourceManager.GetString("FtpFileManager_ConnectionFailedNetworkConnectionNotAvailable", Culture); } }

        internal static string FtpFileManager_ConnectionRefusedCannotConnectToRemoteServer { get { return ResourceManager.GetString("FtpFileManager_ConnectionRefusedCannotConnectToRemoteServer", Culture); } }

        internal static string FtpFileManager_ConnectionRefusedIncorrectUsernameOrPassword { get { return ResourceManager.GetString("FtpFileManager_ConnectionRefusedIncorrectUsernameOrPassword", Culture); } }

        internal static string FtpFileManager_ConnectionRefusedMaximumConnectionLimitForServerExceeded { get { return ResourceManager.GetString("FtpFileManager_ConnectionRefusedMaximumConnectionLimitForServerExceeded", Culture); } }

        internal static string FtpFileManager_ConnectionSuccesful { get { return ResourceManager.GetString("FtpFileManager_ConnectionSuccesful", Culture); } }

        internal static string FtpFileManager_FileNotDeleted { get { return ResourceManager.GetString("FtpFileManager_FileNotDeleted", Culture); } }

        internal static string FtpFileManager_FileNotRenamed_ReservedKeyword { get { return ResourceManager.GetString("FtpFileManager_FileNotRenamed_ReservedKeyword", Culture); } }

        internal static string FtpFileManager_FolderNotAccessible { get { return ResourceManager.GetString("FtpFileManager_FolderNotAccessible", Culture); } }

        internal static string FtpFileManager_FolderNotDeleted { get { return ResourceManager.GetString("FtpFileManager_FolderNotDeleted", Culture); } }

        internal static string FtpFileManager_FolderNotRenamed_ReservedKeyword { get { return ResourceManager.GetString("FtpFileManager_FolderNotRenamed_ReservedKeyword", Culture); } }

        internal static string FtpFileManager_Incorrect_Port_Number_Message { get { return ResourceManager.GetString("FtpFileManager_Incorrect_Port_Number_Message", Culture); } }

        internal static string FtpFileManager_OpenConnection_ConnectionRefused { get { return ResourceManager.GetString("FtpFileManager_OpenConnection_ConnectionRefused", Culture); } }

        /// <summary>
        /// A separate key from RenameNotAllowed further down, which has its own text.
        /// </summary>
        internal static string FtpFileManager_RenameNotAllowed { get { return ResourceManager.GetString("FtpFileManager_RenameNotAllowed", Culture); } }

        internal static string FtpFileManager_TryingToReconnect { get { return ResourceManager.GetString("FtpFileManager_TryingToReconnect", Culture); } }

        internal static string FtpFileManager_UnableToCreateFolder { get { return ResourceManager.GetString("FtpFileManager_UnableToCreateFolder", Culture); } }

        internal static string FtpFileManager_ValidateCreateDirectoryParameter_ReservedKeyword { get { return ResourceManager.GetString("FtpFileManager_ValidateCreateDirectoryParameter_ReservedKeyword", Culture); } }

        internal static string Move_Operation_Failed { get { return ResourceManager.GetString("Move_Operation_Failed", Culture); } }

        internal static string Move_Operation_Is_Successful { get { return ResourceManager.GetString("Move_Operation_Is_Successful", Culture); } }

        /// <summary>
        /// A separate key from FtpFileManager_OpenConnection_ConnectionRefused; each caller picks
        /// the one it reads.
        /// </summary>
        internal static string OpenConnectionFailed { get { return ResourceManager.GetString("OpenConnectionFailed", Culture); } }

        internal static string RenameNotAllowed { get { return ResourceManager.GetString("RenameNotAllowed", Culture); } }

        internal static string RenameNotAllowed_DirectoryOrFileNameIsInvalid { get { return ResourceManager.GetString("RenameNotAllowed_DirectoryOrFileNameIsInvalid", Culture); } }

        internal static string RenameNotAllowed_NameTooLong { get { return ResourceManager.GetString("RenameNotAllowed_NameTooLong", Culture); } }

        internal static string Retrying_Connection { get { return ResourceManager.GetString("Retrying_Connection", Culture); } }

        internal static string Server_Fingerprint_Rejected_By_User { get { return ResourceManager.GetString("Server_Fingerprint_Rejected_By_User", Culture); } }

        internal static string Source_File_Does_Not_Exists { get { return ResourceManager.GetString("Source_File_Does_Not_Exists", Culture); } }

        /// <summary>
        /// TransferFailed and its three suffixed variants are four independent keys.
        /// </summary>
        internal static string TransferFailed { get { return ResourceManager.GetString("TransferFailed", Culture); } }

        internal static string TransferFailed_DestinationPathTooLong { get { return ResourceManager.GetString("TransferFailed_DestinationPathTooLong", Culture); } }

        internal static string TransferFailed_FileDoesNotExistsOnServer { get { return ResourceManager.GetString("TransferFailed_FileDoesNotExistsOnServer", Culture); } }

        internal static string TransferFailed_LowDiskSpaceOnDestination { get { return ResourceManager.GetString("TransferFailed_LowDiskSpaceOnDestination", Culture); } }

        /// <summary>
        /// UnableToCreateFolder, its two variants and FtpFileManager_UnableToCreateFolder are all
        /// distinct keys.
        /// </summary>
        internal static string UnableToCreateFolder { get { return ResourceManager.GetString("UnableToCreateFolder", Culture); } }

        internal static string UnableToCreateFolderOnServer { get { return ResourceManager.GetString("UnableToCreateFolderOnServer", Culture); } }

        internal static string UnableToCreateFolder_DirectoryNameIsInvalid { get { return ResourceManager.GetString("UnableToCreateFolder_DirectoryNameIsInvalid", Culture); } }

        /// <summary>
        /// The literal keeps this underscore spelling, and the .resx entry must match it character
        /// for character.
        /// </summary>
        internal static string Unable_To_Create_Folder_Destination_Path_Too_Long { get { return ResourceManager.GetString("Unable_To_Create_Folder_Destination_Path_Too_Long", Culture); } }

    }
}
