namespace FileSystemUtilities
{
    /// <summary>
    /// How much a listing tells of each entry: names, type and size only (NamesOnly, the SFTP manager's
    /// DefaultListing), or dates and permissions too.
    /// </summary>
    public enum DirectoryListingFormat
    {
        NamesOnly,
        DefaultListing = NamesOnly,
        ExtendedListing
    }
}
