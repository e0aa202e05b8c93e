/*
 * Drives the import wizard's buttons and instruction text in response to events from its three
 * pages. Initialize must run once before any click or close: it hides Back, adds the pages in
 * order (backup selection, profile selection, importer) and subscribes to their events. It keeps
 * the importer page for later cancellation. Page status events switch Next and Back on and off.
 * MoveToNextPage advances the wizard and adjusts buttons and text for the page reached. Closing
 * the form cancels the import through the stored importer page, so OnFormClosing depends on
 * Initialize having run.
 */
using System;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.BackupFileRetriever;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileRetriever;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileImporter;
using FtpManagerLite.StringResources;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.ImportWizard
{
    public sealed class ImportWizardLogic
    {
        private readonly IImportWizard importWizard;
        private IProfilesImporterPage profilesImporterPage;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ImportWizardLogic class
        /// </summary>
        /// <param name="importWizard">Specific instance of IImportWizard (most probably ImportWizard form)</param>
        public ImportWizardLogic(IImportWizard importWizard)
        {
            this.importWizard = importWizard;
        }

        #endregion Constructors

        #region Public methods

        public void Initialize(IBackupFilesRetrieverPage backupFilesRetrieverPage,
                                IProfilesRetrieverPage profilesRetrieverPage,
                                IProfilesImporterPage profilesImporterPage)
        {
            // Back is hidden because the first page has no earlier page.
            this.importWizard.IsBackButtonVisible = false;
            InitializeBackupFilesRetrieverPage(backupFilesRetrieverPage);
            InitializeProfilesRetrieverPage(profilesRetrieverPage);
            this.profilesImporterPage = profilesImporterPage;
            InitializeProfilesImporterPage();
        }

        private void InitializeBackupFilesRetrieverPage(IBackupFilesRetrieverPage backupFilesRetrieverPage)
        {
            backupFilesRetrieverPage.PageStatusChanged += BackupFilesRetriever_PageStatusChanged;
            backupFilesRetrieverPage.BackupFileDoubleClicked += BackupFilesRetriever_BackupFileDoubleClicked;

            backupFilesRetrieverPage.BackupLocationEnter += BackupFilesRetriever_BackupLocationEnter;
            backupFilesRetrieverPage.BackupLocationLeave += BackupFilesRetriever_BackupLocationLeave;
            backupFilesRetrieverPage.BackupLocationEscapeKeyDown += BackupFilesRetriever_BackupLocationEscapeKeyDown;

            importWizard.AddPage(backupFilesRetrieverPage);
        }

        /// <summary>
        /// Only Valid and Invalid are handled; any other status leaves Next as it is.
        /// </summary>
        private void BackupFilesRetriever_PageStatusChanged(object sender, PageStatusChangedEventArgs e)
        {
            if (e.NewStatus == PageStatus.Invalid)
            {
                importWizard.IsNextButtonEnabled = false;
            }
            if (e.NewStatus == PageStatus.Valid)
            {
                importWizard.IsNextButtonEnabled = true;
            }
        }

        private void BackupFilesRetriever_BackupFileDoubleClicked(object sender, EventArgs e)
        {
            MoveToNextPage();
        }

        /// <summary>
        /// A null result means there is no next page, and buttons and text stay unchanged. From the
        /// backup page to profile selection, Next and Back are both shown. From profile selection
        /// to the importer, both are hidden and Enter is redirected to the Cancel/Close button.
        /// </summary>
        private void MoveToNextPage()
        {
            IPage nextPage = importWizard.MoveNext();
            if (IsCurrentPage(nextPage))
            {
                importWizard.IsNextButtonVisible = !(nextPage is IProfilesImporterPage);
                importWizard.IsBackButtonVisible = (nextPage is IProfilesRetrieverPage);

                if (nextPage is IProfilesRetrieverPage)
                {
                    importWizard.MainInstructionText = Strings.SelectConnectionProfilesYouWouldLikeToImport;
                }
                if (nextPage is IProfilesImporterPage)
                {
                    importWizard.MainInstructionText = Strings.ImportingConnectionProfilesFromBackupFile;
                    importWizard.SetAcceptButtonAsClose();
                }
            }
        }

        /// <summary>
        /// Only checks for null; it is true for any page the wizard moved to.
        /// </summary>
        private static bool IsCurrentPage(IPage nextPage)
        {
            return (nextPage != null);
        }

        /// <summary>
        /// While the backup location field has focus, Enter and Escape do not fire the form's Next
        /// or Cancel buttons. Escape is handled separately by the escape-key handler.
        /// </summary>
        private void BackupFilesRetriever_BackupLocationEnter(object sender, EventArgs e)
        {
            importWizard.IsAcceptButtonEnabled = importWizard.IsCancelButtonEnabled = false;
        }

        private void BackupFilesRetriever_BackupLocationLeave(object sender, EventArgs e)
        {
            // Restores Enter to Next and Escape to Cancel when focus leaves the location field.
            importWizard.IsAcceptButtonEnabled = importWizard.IsCancelButtonEnabled = true;
        }

        private void BackupFilesRetriever_BackupLocationEscapeKeyDown(object sender, EventArgs e)
        {
            importWizard.Close();
        }

        private void InitializeProfilesImporterPage()
        {
            importWizard.AddPage(this.profilesImporterPage);
            this.profilesImporterPage.ImportCompleted += ProfilesImporter_ImportCompleted;
        }

        private void ProfilesImporter_ImportCompleted(object sender, EventArgs e)
        {
            importWizard.MainInstructionText = Strings.SuccessfullyImportedConnectionProfiles;
            // Together with SetAcceptButtonAsClose, pressing Enter after completion closes the
            // wizard.
            importWizard.CancelButtonText = Strings.Close;
        }

        private void InitializeProfilesRetrieverPage(IProfilesRetrieverPage profilesRetrieverPage)
        {
            importWizard.AddPage(profilesRetrieverPage);
            profilesRetrieverPage.PageStatusChanged += ProfileRetriever_PageStatusChanged;
            profilesRetrieverPage.TryAfmLinkClicked += ProfilesRetrieverPage_TryAfmLinkClicked;
        }

        /// <summary>
        /// Busy disables both buttons. Invalid re-enables only Back, so Next stays off after a
        /// Busy-to-Invalid change. Valid enables both.
        /// </summary>
        private void ProfileRetriever_PageStatusChanged(object sender, PageStatusChangedEventArgs e)
        {
            if (e.NewStatus == PageStatus.Busy)
            {
                importWizard.IsNextButtonEnabled = importWizard.IsBackButtonEnabled = false;
            }
            if (e.NewStatus == PageStatus.Invalid)
            {
                importWizard.IsBackButtonEnabled = true;
            }
            if (e.NewStatus == PageStatus.Valid)
            {
                importWizard.IsNextButtonEnabled = importWizard.IsBackButtonEnabled = true;
            }
        }

        private void ProfilesRetrieverPage_TryAfmLinkClicked(object sender, EventArgs e)
        {
            // Relays the page's link click to subscribers of the form's TryAfmLinkClicked event.
            importWizard.RaiseTryAfmLinkClickedEvent();
        }

        public void NextButtonClick()
        {
            MoveToNextPage();
        }

        public void BackButtonClick()
        {
            importWizard.MoveBack();
            // The navigator's MoveBack always returns the backup selection page, so in practice
            // Back ends up hidden here.
            importWizard.IsBackButtonVisible = (importWizard.CurrentPage is IProfilesRetrieverPage);
            // Resets the header to the first page's instruction whichever page was left.
            importWizard.MainInstructionText = Strings.ImportConnectionProfileFromBackupFile;
        }

        #endregion Public methods

        #region Helpers

        public void OnFormClosing()
        {
            // Called on every close, whether or not an import has started.
            this.profilesImporterPage.CancelImport();
        }

        #endregion Helpers
    }
}
