using System;
using DSUtilities.Templates.Wizard;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileImporter
{
    /// <summary>
    /// Page that runs the import and shows its progress.
    /// </summary>
    public interface IProfilesImporterPage : IPage
    {
        string StatusMessage { get; set; }

        /// <summary>
        /// Kept as text for the label, separate from the numeric progress bar value.
        /// </summary>
        string ProgressPercentage { get; set; }

        /// <summary>
        /// Updates the progressbar value
        /// </summary>
        /// <param name="progressPercent">Percent value as integer i.e 10, 20, 30 etc; not 0.1, 0.2, 0.3</param>
        void UpdateProgressBarValue(int progressPercent);

        /// <summary>
        /// Raises the on importing completed event
        /// </summary>
        void RaiseImportCompletedEvent();

        /// <summary>
        /// Cancels the ongoing importing
        /// </summary>
        void CancelImport();

        event EventHandler<EventArgs> ImportCompleted;

        /// <summary>
        /// Saves the folder of the chosen backup file for the next time the wizard opens.
        /// </summary>
        void StoreBackupPath();
    }
}
