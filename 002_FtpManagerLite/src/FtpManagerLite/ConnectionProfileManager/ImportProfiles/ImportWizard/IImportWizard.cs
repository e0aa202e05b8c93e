using System;
using DSUtilities.Templates.Wizard;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.ImportWizard
{
    /// <summary>
    /// Drives the import wizard buttons and closes it when the import ends.
    /// </summary>
    public interface IImportWizard : IWizard, IPageNavigator
    {
        bool IsNextButtonVisible { get; set; }

        string MainInstructionText { get; set; }

        /// <summary>
        /// Changed after the import so the cancel button text fits a finished import.
        /// </summary>
        string CancelButtonText { get; set; }

        bool IsBackButtonVisible { get; set; }

        bool IsNextButtonEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether Accept button is enabled
        /// </summary>
        bool IsAcceptButtonEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether cancel button is enabled
        /// </summary>
        bool IsCancelButtonEnabled { get; set; }

        bool IsBackButtonEnabled { get; set; }

        /// <summary>
        /// Closes the form
        /// </summary>
        void Close();

        /// <summary>
        /// Sets the Accept button as close button, and sets this as accept button. When this is set 
        /// Accept button becomes a close button
        /// </summary>
        void SetAcceptButtonAsClose();

        /// <summary>
        /// Raised from the banner link that appears on the import pages.
        /// </summary>
        event EventHandler TryAfmLinkClicked;

        void RaiseTryAfmLinkClickedEvent();
    }
}
