/*
 * Runs a profile import on a background worker and feeds its progress to an import page. PageShown
 * wires the worker's three events and starts it. The work handler can first delete every existing
 * profile, then adds a clone of each selected profile, reporting a running percentage and a status
 * text per step. Progress callbacks update the page. Unless the run failed or was cancelled, the
 * completion handler shows 100% and a summary count, raises the page's completed event and saves
 * the backup folder. CancelImport only requests cancellation, and both loops check it before each
 * profile.
 */
using System.ComponentModel;
using System.Linq;
using AfmDatabaseLayer;
using FtpManagerLite.StringResources;
using TransferProfiles;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileImporter
{
    public sealed class ProfilesImporterPageLogic
    {
        private readonly IProfilesImporterPage _profilesImporterPage;
        private readonly IBackgroundWorker _backgroundWorker;
        private readonly IProfileManager _profileManager;

        /// <summary>
        /// Running total in percent, shared by the removal and import phases so that both fill one
        /// bar. Only RemoveProfile and ImportProfile, which run inside the work handler, write to
        /// it.
        /// </summary>
        private double _currentProgress;

        public ProfilesImporterPageLogic(IProfilesImporterPage profilesImporterPage, IBackgroundWorker backgroundWorker, IProfileManager profileManager)
        {
            _profilesImporterPage = profilesImporterPage;
            _backgroundWorker = backgroundWorker;
            _profileManager = profileManager;
        }

        public void PageShown()
        {
            // The handlers are attached before RunWorkerAsync so that no progress report or
            // completion is missed.
            _backgroundWorker.DoWork += ImportConnectionProfiles;
            _backgroundWorker.ProgressChanged += UpdateImportationProgress;
            _backgroundWorker.RunWorkerCompleted += SetCurrentLanguageAndRemoveTemporaryFavoritesFolder;
            _backgroundWorker.RunWorkerAsync();
        }

        private void ImportConnectionProfiles(object sender, DoWorkEventArgs workEventArgs)
        {
            // The step size is fixed once, before anything is removed, so it counts the existing
            // profiles before they are deleted.
            var progressIncrement = CalculateProgressIncrement();
            if (ImportWizardData.ShouldRemovePreviousProfiles)
            {
                RemovePreviousProfiles(progressIncrement);
            }
            ImportSelectedProfiles(progressIncrement);
        }

        private void ImportSelectedProfiles(double progressIncrement)
        {
            // TakeWhile ends the loop before the next profile once cancellation is requested, so a
            // profile already started still finishes.
            foreach (var profile in ImportWizardData.ProfilesToImport.TakeWhile(profile => !CancellationPending))
            {
                ImportProfile(profile, progressIncrement);
            }
        }

        /// <summary>
        /// Each removed or imported profile advances the bar by one step. Example: 3 existing
        /// profiles to remove plus 5 to import give 100/8 = 12.5, and the truncated reports run 12,
        /// 25, 37, 50, 62, 75, 87, 100.
        /// </summary>
        private double CalculateProgressIncrement()
        {
            if (ImportWizardData.ShouldRemovePreviousProfiles)
            {
                return 100.0 / (_profileManager.TransferProfiles.Count() + ImportWizardData.ProfilesToImport.Count);
            }
            return 100.0 / ImportWizardData.ProfilesToImport.Count;
        }

        private void RemovePreviousProfiles(double progressIncrement)
        {
            var profiles = new System.Collections.Generic.List<ITransferProfile>(_profileManager.TransferProfiles); //The List is required because we can't remove from an IEnumerator inside an itaration.
            foreach (var profile in profiles.TakeWhile(x => !CancellationPending))
            {
                RemoveProfile(profile, progressIncrement);
            }
        }

        private bool CancellationPending
        {
            get { return _backgroundWorker.CancellationPending; }
        }

        private void RemoveProfile(ITransferProfile profile, double progressIncrement)
        {
            // The increment is added before the report, so the first step already shows a non-zero
            // value and the last step reaches about 100. The int cast drops the fraction.
            _currentProgress += progressIncrement;
            _backgroundWorker.ReportProgress((int)_currentProgress, string.Format(Strings.RemovingConnectionProfile, profile.Name));
            _profileManager.RemoveProfile(profile.ProfileGuid);
        }

        private void ImportProfile(ITransferProfile profile, double progressIncrement)
        {
            _currentProgress += progressIncrement;
            _backgroundWorker.ReportProgress((int)_currentProgress, string.Format(Strings.ImportingConnectionProfile, profile.Name));
            // The chosen name is written onto the profile taken from the wizard data before it is
            // cloned, so the clone added to the manager carries that name.
            profile.Name = GetNameForImportedProfile(profile);
            _profileManager.AddProfile((ITransferProfile)profile.Clone());
        }

        private string GetNameForImportedProfile(ITransferProfile profile)
        {
            // The name is kept as is when all earlier profiles are being removed, or when no
            // profile already has this name.
            if (ImportWizardData.ShouldRemovePreviousProfiles || !_profileManager.ProfileWithSameNameAlreadyExists(profile.Name))
            {
                return profile.Name;
            }

            var uniqueName = _profileManager.GetUniqueProfileName(profile.Name);

            // A generated unique name is used only up to 221 characters. A longer one falls back
            // to a default name built from the profile's left and right file manager settings, and
            // that name is itself made unique if it is taken.
            if (uniqueName.Length <= 221)
            {
                return uniqueName;
            }

            var uniqueNameBasedOnProtocol = GetUniqueProfileNameByProtocol(profile);
            if (!_profileManager.ProfileWithSameNameAlreadyExists(uniqueNameBasedOnProtocol))
            {
                return uniqueNameBasedOnProtocol;
            }

            return _profileManager.GetUniqueProfileName(uniqueNameBasedOnProtocol);
        }

        private static string GetUniqueProfileNameByProtocol(ITransferProfile profile)
        {
            return new ProfileNameCreator().CreateDefaultProfileName(profile.LeftFileManagerSettings, profile.RightFileManagerSettings);
        }

        private void UpdateImportationProgress(object sender, ProgressChangedEventArgs eventArgs)
        {
            // UserState carries the status text that RemoveProfile or ImportProfile passed to
            // ReportProgress.
            var status = (string)eventArgs.UserState;
            _profilesImporterPage.StatusMessage = status;
            UpdateProgressBarAndPercentage(eventArgs.ProgressPercentage);
        }

        private void UpdateProgressBarAndPercentage(int progressBarValue)
        {
            _profilesImporterPage.UpdateProgressBarValue(progressBarValue);
            _profilesImporterPage.ProgressPercentage = string.Format(@"{0}%", progressBarValue);
        }

        private void SetCurrentLanguageAndRemoveTemporaryFavoritesFolder(object sender, RunWorkerCompletedEventArgs workerCompletedEventArgs)
        {
            // After an error or a cancellation the page keeps its last progress and message, no
            // completed event is raised and no backup path is stored.
            if (workerCompletedEventArgs.Error != null || CancellationPending)
            {
                return;
            }
            UpdateProgressBarAndPercentage(100);
            NotifyCompletion();
            _profilesImporterPage.RaiseImportCompletedEvent();
            _profilesImporterPage.StoreBackupPath();
        }

        private void NotifyCompletion()
        {
            _profilesImporterPage.StatusMessage = GetCompletionText();
        }

        private static string GetCompletionText()
        {
            // Counts every selected profile. This runs only after a run that was neither cancelled
            // nor failed.
            return string.Format(Strings.NumberOfConnectionProfilesImported, ImportWizardData.ProfilesToImport.Count);
        }

        public void CancelImport()
        {
            // Only sets the request. The loops see it before their next profile, and the
            // completion handler then skips the finishing steps.
            _backgroundWorker.CancelAsync();
        }
    }
}
