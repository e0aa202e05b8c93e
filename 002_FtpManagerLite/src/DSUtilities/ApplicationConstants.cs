namespace DSUtilities
{
    /// <summary>
    /// Help guide sections of the program.
    /// </summary>
    public static class ApplicationConstants
    {
        public const string HELP_SECTION_BACKUP_CONNECTION_PROFILES = "pagBackupConnectionProfiles.htm";
    }
}
