/*
 * Maps the import wizard's current page to its neighbour by concrete page type, in the order
 * backup selection, profile selection, import. MoveNext returns null on the import page or on any
 * other page type. MoveBack always returns the backup selection page, whatever the current page
 * is.
 */
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.BackupFileRetriever;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileRetriever;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.ImportWizard
{
    public sealed class ImportWizardPageNavigator : IPageNavigator
    {
        private readonly IImportWizard importWizard;

        public ImportWizardPageNavigator(IImportWizard importWizard)
        {
            this.importWizard = importWizard;
        }

        public IPage MoveNext()
        {
            if (importWizard.CurrentPage is BackupFileSelection.BackupFileSelectionPage)
            {
                return importWizard.GetPage(typeof(ImportProfilesUi.ImportProfilesPage));
            }

            if (importWizard.CurrentPage is ImportProfilesUi.ImportProfilesPage)
            {
                return importWizard.GetPage(typeof(ProfileImportWizard.ProfileImportPage));
            }

            return null;
        }

        public IPage MoveBack()
        {
            // Focuses the page being left before the backup selection page is returned.
            importWizard.CurrentPage.Focus();
            return importWizard.GetPage(typeof(BackupFileSelection.BackupFileSelectionPage));
        }
    }
}
