namespace FtpManagerLite.ConnectionProfileManager.LocalFolderSettings
{
    /// <summary>
    /// Kind of folder one end of a link uses. The edit form names the kinds after the side they
    /// usually stand on, its logic after what they are: names with the same value are one kind.
    /// </summary>
    public enum FolderType
    {
        LocalFolder = 0,
        Source = LocalFolder,
        FtpFolder = 1,
        Destination = FtpFolder,
        Android = 2,
        MobileDevice = Android
    }
}
