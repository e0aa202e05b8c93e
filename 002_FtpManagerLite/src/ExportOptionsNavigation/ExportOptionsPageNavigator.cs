namespace ExportOptionsNavigation
{
    #region Using Directives


    using BackupImportData;

    using BackupRestore;

    using DSUtilities.Templates.Wizard;

    using ExportProgressWizard;

    using ProfileExportPages;

    using Wizard = DSUtilities.Templates.Wizard.Wizard;

    #endregion

    /// <summary>
    /// Provides functionality to navigate between the pages of Export profiles Wizard
    /// </summary>
    /// <seealso cref="PageNavigator" />
    internal sealed class ExportOptionsPageNavigator : PageNavigator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportOptionsPageNavigator" /> class.
        /// </summary>
        /// <param name="wizard">The <see cref="Wizard" /> instance</param>
        internal ExportOptionsPageNavigator(Wizard wizard)
        {
            base.Wizard = wizard;
        }

        /// <summary>
        /// Shows the next page
        /// </summary>
        public override IPage MoveNext()
        {
            // The current page is the options page here, so its data is read as the source of the
            // copy.
            IBackupRestorePageData optionsData = (IBackupRestorePageData)base.Wizard.CurrentPage.GetPageData();
            IPage progressPage = base.Wizard.GetPage(typeof(ExportProgressPage));
            IBackupImportPageData progressData = (IBackupImportPageData)progressPage.GetPageData();
            progressData.BackupFileName = optionsData.BackupFileName;
            progressData.BackupLocation = optionsData.BackupLocation;
            // The list reference is shared, not copied, so both pages see the same profile
            // objects.
            progressData.SelectedProfiles = optionsData.SelectedProfiles;
            var folderPage = base.Wizard.GetPage(typeof(ExportFolderPage));
            // The folder page is hidden before the progress page is returned, so it is not shown
            // again while the export runs.
            folderPage.HidePage();
            return progressPage;
        }

        /// <summary>
        /// Move to the previous page
        /// </summary>
        public override IPage MoveBack()
        {
            // Returning null leaves the wizard on the options page; there is no earlier page to go
            // back to.
            return null;
        }
    }
}
