using System.Runtime.CompilerServices;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.BackupFileRetriever;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileRetriever;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.ImportWizard
{
    /// <summary>
    /// Fixed three-page order: backup selection, then profile list, then import.
    /// </summary>
    public sealed class ImportWizardPageNavigator : IPageNavigator
    {
        private readonly IImportWizard importWizard;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImportWizardPageNavigator(IImportWizard importWizard)
        {
            this.importWizard = importWizard;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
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

            // The import page and any unknown page have no successor, so null stops navigation.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPage MoveBack()
        {
            // Back always returns to the backup selection page, whichever page is current.
            importWizard.CurrentPage.Focus();
            return importWizard.GetPage(typeof(BackupFileSelection.BackupFileSelectionPage));
        }
    }
}
