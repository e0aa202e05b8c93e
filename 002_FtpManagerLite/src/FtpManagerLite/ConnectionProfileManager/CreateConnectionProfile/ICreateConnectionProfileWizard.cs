/*
 * Contract for the create-profile wizard host, which also navigates pages. Presenters use it to
 * show or enable the Back, Next, Create, Cancel and Help buttons and the main instruction text. It
 * also lets them choose whether Next or Create is the accept button, and exposes the dialog
 * result, the transfer profile and the follow-up action.
 */
using System.Windows.Forms;
using DSUtilities.Templates.Wizard;
using TransferProfiles;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    /// <summary>
    /// Selects which of the two footer buttons ActivateButton acts on.
    /// </summary>
    public enum CreateConnectionProfileWizardButton
    {
        Next,
        Create
    }
    
    public interface ICreateConnectionProfileWizard:IWizard, IPageNavigator
    {
        #region Properties

        bool IsBackButtonVisible { get; set; }

        string MainInstruction { get; set; }

        bool IsCreateButtonVisible { get; set; }
        
        bool IsNextButtonVisible { get; set; }
        
        DialogResult DialogResult { get; set; }

        /// <summary>
        /// Write-only, so callers can enable or disable Cancel but cannot read its state through
        /// this interface.
        /// </summary>
        bool IsCancelButtonEnabled { set; }

        /// <summary>
        /// Gets or sets the transfer profile
        /// </summary>
        ITransferProfile TransferProfile { get; set; }

        CreateConnectionProfileAction CreateConnectionProfileAction { get; set; }

        bool IsNextButtonEnabled { get; set; }

        bool IsCreateButtonEnabled { get; set; }

        bool IsHelpButtonVisible { get; set; }

        #endregion Properties

        #region Methods

        void ActivateButton(CreateConnectionProfileWizardButton button);

        /// <summary>
        /// Sets the "Next" Button as AcceptButton
        /// </summary>
        void SetNextButtonAsAcceptButton();

        /// <summary>
        /// Sets the "Create" Button as AcceptButton
        /// </summary>
        void SetCreateButtonAsAcceptButton();

        #endregion Methods
    }
}
