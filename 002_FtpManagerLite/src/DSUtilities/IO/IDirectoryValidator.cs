namespace DSUtilities.IO
{
    public interface IDirectoryValidator
    {
        /// <summary>
        /// Checks that the folder exists and can be read.
        /// </summary>
        DirectoryValidationResult Validate(string folderPath, bool checkReadPermission);

        /// <summary>
        /// As Validate(string, bool); with createFolder a missing folder of at most two new
        /// levels is created.
        /// </summary>
        DirectoryValidationResult Validate(string folderPath, bool checkReadPermission, bool createFolder);

        bool IsNetworkPath(string path);

        bool IsReadPermissionAvailable(string folderPath);

        /// <summary>
        /// The first folder on the path, from its root, that cannot be read; null if none.
        /// </summary>
        string GetAccessDeniedFolderPath(string folderPath);

        /// <summary>
        /// As GetAccessDeniedFolderPath, but string.Empty if none.
        /// </summary>
        string GetReadAccessDeniedFolderPath(string folderPath);

        /// <summary>
        /// Free bytes available to the user on the drive with the given root.
        /// </summary>
        ulong GetFreeDiskSpace(string root);
    }
}
