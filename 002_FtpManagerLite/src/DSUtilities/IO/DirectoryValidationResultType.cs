namespace DSUtilities.IO
{
    public enum DirectoryValidationResultType
    {
        /// <summary>The folder exists (a check without creating).</summary>
        FolderFound,
        /// <summary>The folder exists or was created (a check that may create it).</summary>
        Successful,
        InsufficientPermission,
        PathTooLong,
        FolderNotFound,
        InvalidPath,
        NetworkPathNotFound,
        DriveNotFound,
        DriveNotReady,
        InvalidCharacters,
        PathIsAFile,
        UnknownError,
        /// <summary>More than two missing folder levels; nothing was created.</summary>
        CanBeCreatedButMorethan2SubLevels,
        /// <summary>The missing folder's path is longer than 180 characters; nothing was created.</summary>
        CanBeCreatedButMoreThan180Charaters
    }
}
