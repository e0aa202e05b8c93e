/*
 * Runs the profile-list page of the import wizard. When the page is shown, it blocks forward
 * navigation, clears the page, shows a wait banner and starts the worker, which reads profiles
 * from the backup file named in the shared ImportWizardData. The completion step either shows the
 * corrupted-file banner or fills the list, then chooses the allowed navigation and any
 * unsupported-profile warning. All display state is reached through IProfilesRetrieverPage.
 * ValidatePage later copies the checked profiles and the remove-previous choice back into
 * ImportWizardData.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using AfmDatabaseLayer;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileRetriever;
using FtpManagerLite.StringResources;
using FtpTransferCore.ClientSettings;
using OldDataImporter.Afm5XAndOlderDataImporter;
using TransferProfiles;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileRetriever
{
    public sealed class ProfilesRetrieverPageLogic
    {

        private readonly IProfilesRetrieverPage _retrieverPage;
        private readonly IBackgroundWorker _backgroundWorker;
        private readonly IProfilesRetriever _profilesRetriever;
        private readonly IProfileManager _profileManager;
        

        public ProfilesRetrieverPageLogic(IProfilesRetrieverPage page, IBackgroundWorker backgroundWorker, IProfilesRetriever profilesRetriever, IProfileManager profileManager)
        {
            _retrieverPage = page;
            _backgroundWorker = backgroundWorker;
            _profilesRetriever = profilesRetriever;
            _profileManager = profileManager;
            InitializeBackgroundWorker();
        }

        private void InitializeBackgroundWorker()
        {
            _backgroundWorker.DoWork += Worker_DoWork;
            _backgroundWorker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        }


        public void OnPageShown()
        {
            // Forward stays blocked until the completion step decides, so the user cannot move on
            // while the list is still being filled.
            _retrieverPage.RaisePageStatusChangedEvent(PageStatus.DoNotAllowGoForward);
            // This matters when the page is shown again after going back: without it, items,
            // errors and the unsupported-profiles message from the previous run would remain.
            ResetControlsStates();
            _retrieverPage.ShowBannerMessage(Strings.PleaseWait);
            _backgroundWorker.RunWorkerAsync();
        }


        private void ResetControlsStates()
        {
            _retrieverPage.ClearErrorProvider();
            _retrieverPage.ClearAllProfiles();
            _retrieverPage.IsAutomatedProfilesNotSupportedMessageVisible = false;
            _retrieverPage.IsRemoveAddedProfilesCheckboxEnabled = false;
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Retrieve's result reaches Worker_RunWorkerCompleted through e.Result; an exception
            // it throws arrives there as e.Error instead.
            e.Result = _profilesRetriever.Retrieve(ImportWizardData.BackupFileFullName);
        }


        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A corrupted backup, and one that can no longer be opened or read, shows the
            // corrupted-file banner; any other error falls through and fails when e.Result is read.
            if (IsBackupFileCorrupted(e.Error))
            {
                HandleCorruptedFileException();
                return;
            }
            
            var result = (ProfilesRetrieveResult)e.Result;
            var importedProfiles = result.ImportedProfiles;

            // The list must be filled before the next lines run, because AtLeastOneProfileWasFound
            // reads the page's item count, not the result.
            FillProfilesListWithImportedProfiles(importedProfiles);
            // Removing earlier profiles is offered only when the application already holds
            // quick-connect profiles and at least one new profile is listed.
            _retrieverPage.IsRemoveAddedProfilesCheckboxEnabled = AtLeastOneProfileExistsInApplication && AtLeastOneProfileWasFound;

            if (AtLeastOneProfileWasFound)
                PerformProfilesCheckAndPageNavigation();
            else _retrieverPage.RaisePageStatusChangedEvent(PageStatus.AllowGoBack);

            if (result.IsAnyUnsupportedProfileFound)
                ShowAppropriateMessageWhenThereWereUnsupportedProfilesOrOnlyUnsupportedProfilesFound();
        }

        private static bool IsBackupFileCorrupted(Exception error)
        {
            return error is BackupFileCorruptedException || error is IOException || error is UnauthorizedAccessException;
        }

        private void HandleCorruptedFileException()
        {
                // The format's placeholder receives a line break. The list stays empty because
                // OnPageShown cleared it, and only going back is allowed.
                _retrieverPage.ShowBannerMessage(string.Format(Strings.FileCorruptedBannerMessage, Environment.NewLine), Color.Red);
                _retrieverPage.IsRemoveAddedProfilesCheckboxEnabled = false;
                _retrieverPage.RaisePageStatusChangedEvent(PageStatus.AllowGoBack);
        }
        
        private void FillProfilesListWithImportedProfiles(System.Collections.Generic.IEnumerable<ITransferProfile> profiles)
        {
            foreach (var profile in profiles)
            {
                // The profile object is passed along so the page can return it from
                // GetCheckedProfiles; the name and the "left to right" text are only for display.
                _retrieverPage.AddProfile(profile.Name, CreateProfilesListViewItemSubitemString(profile), profile);
            }
        }

        private static string CreateProfilesListViewItemSubitemString(ITransferProfile profile)
        {
            var leftSettinsName = GetClientSettingsName(profile.LeftFileManagerSettings);
            var rightSettingsName = GetClientSettingsName(profile.RightFileManagerSettings);
            // Formats three values: the left name, the shared "to" word and the right name. For
            // example, a local-to-FTP profile shows the PC text, the "to" word, then the FTP text
            // built from the host.
            return string.Format(Strings.TwoStringsWithSpaceBetween, leftSettinsName, Strings.To, rightSettingsName);
        }

        private static string GetClientSettingsName(IClientSettings clientSettings)
        {
            if(clientSettings is LocalClientSettings)
                return Strings.PC;

            if(clientSettings is MobileClientSettings)
                return CreateMobileClientSettingsName((MobileClientSettings) clientSettings);

            // Settings that are neither local nor mobile are taken to be FtpClientSettings, which
            // CreateFtpClientSettingsName casts to directly.
            return CreateFtpClientSettingsName(clientSettings);
        }

        private static string CreateMobileClientSettingsName(MobileClientSettings settings)
        {
            // Mobile settings are expected to carry MobileConnectionSettings, whose ID goes into
            // the visible name.
            var connectionSettings = (MobileConnectionSettings)settings.FtpConnectionSettings;
            return string.Format(Strings.MobileClientSettingsVisibleName, Strings.Mobile, connectionSettings.ID);
        }

        private static string CreateFtpClientSettingsName(IClientSettings settings)
        {
            return string.Format(Strings.FTP, ((FtpClientSettings) settings).FtpConnectionSettings.Host);
        }

        private bool AtLeastOneProfileExistsInApplication
        {
            // Only QuickConnectProfile entries count; other profile types already in the
            // application do not enable the remove option.
            get { return _profileManager.TransferProfiles.OfType<QuickConnectProfile>().Any(); }
        }

        private bool AtLeastOneProfileWasFound
        {
            get { return _retrieverPage.ProfilesCount > 0; }
        }

        private void PerformProfilesCheckAndPageNavigation()
        {
            // Every found profile starts checked, so the default is to import all of them; the
            // first row is also selected.
            _retrieverPage.CheckAllProfiles();
            _retrieverPage.SelectFirstProfile();
            _retrieverPage.RaisePageStatusChangedEvent(PageStatus.AllowGoForwardWithBackEnabled);
        }

        /// <summary>
        /// When usable profiles are listed, only the inline link label appears. When every profile
        /// was unsupported the list is empty, so a red banner with a link is shown instead and
        /// going back stays the only choice.
        /// </summary>
        private void ShowAppropriateMessageWhenThereWereUnsupportedProfilesOrOnlyUnsupportedProfilesFound()
        {
            if (AtLeastOneProfileWasFound)
            {
                _retrieverPage.IsAutomatedProfilesNotSupportedMessageVisible = true;
            }
            else
            {
                _retrieverPage.ShowBannerMessage(
                    string.Format(Strings.ConnectionProfilesAreNotSupported, Environment.NewLine),
                    Strings.PleaseTryAutoFTPManager,
                    Color.Red);
            }
        }
        
        public bool ValidatePage()
        {
            // A false result marks the page invalid, and the error is shown next to the profiles
            // label.
            if (NoOneProfileSelectedForImport())
            {
                _retrieverPage.SetErrorProviderToProfilesListView(Strings.PleaseSelectAtLeastOneConnectionProfileToImport);   
                return false;
            }

            ImportWizardData.ProfilesToImport = _retrieverPage.GetCheckedProfiles();
            ImportWizardData.ShouldRemovePreviousProfiles = _retrieverPage.IsRemoveAddedProfilesCheckboxChecked;
            return true;
        }

        private bool NoOneProfileSelectedForImport()
        {
            return _retrieverPage.CheckedProfilesCount == 0;
        }
        
        public void OnTryAutoFtpManagerLinkClicked()
        {
            _retrieverPage.RaiseTryAfmLinkClickedEvent();
        }


        
        public void OnProfileChecked()
        {
            // Any check change clears the error, even an uncheck that leaves nothing checked;
            // ValidatePage sets the error again if needed.
            _retrieverPage.ClearErrorProvider();
        }
    }
}
