namespace DSUtilities
{
    /// <summary>
    /// Help guide topics of the wizard pages.
    /// </summary>
    public static class HelpIdentifier
    {
        public const string ImportWizardPreviousBackupFileRetrieverPage = "pagImportConnectionProfiles.htm";
    }
}
