/*
 * Windows Forms wizard page where the user names a new connection profile and picks what happens
 * once it is created. Every decision is passed to a CreateConnectionProfilePageLogic built in the
 * constructor. The form exposes its controls only through ICreateConnectionProfilePage: the
 * profile name text, which radio button is checked, and an error icon on the name box. The logic
 * reads and writes those members. Text edits and leaving the name box are forwarded to the logic,
 * which uses them to decide whether a default name may still be regenerated.
 */
using System;
using System.Windows.Forms;
using DSUtilities.Controls;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.EditConnectionProfile;
using FtpTransferCore.ClientSettings;

using Strings = FtpManagerLite.StringResources.Strings;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public sealed partial class CreateConnectionProfilePage : Page, ICreateConnectionProfilePage
    {
        private readonly IPageNavigator _pageNavigator;
        private CreateConnectionProfilePageLogic _logic;

        #region Component Initialization

        public CreateConnectionProfilePage(IPageNavigator pageNavigator)
        {
            InitializeComponent();
            
            _pageNavigator = pageNavigator;

            // The logic receives the shared profile store, a message box wrapper, a directory
            // validator for the free space check and the default name builder.
            _logic = new CreateConnectionProfilePageLogic(this, AfmDatabaseLayer.ProfileManager.Instance, new EditConnectionProfile.MessageBox(), DSUtilities.IO.IOFactory.Instance.CreateDirectoryValidator(), new ProfileNameCreator());
        }
        #endregion

        #region Public Methods
        
        public override IPageData GetPageData()
        {
            // Returns the logic's single page data object, refreshed from the current name text
            // and radio buttons on every call.
            return _logic.GetPageData();
        }

        #endregion

        #region Public Properties

        public override IPageNavigator PageNavigator
        {
            get { return _pageNavigator; }
        }

        public string ProfileName
        {
            get { return this.txtProfileName.Text; }
            set { this.txtProfileName.Text = value; }
        }

        /// <summary>
        /// True until the user picks another option, because the designer checks this button
        /// initially.
        /// </summary>
        public bool IsOpenConnectionSelected
        {
            // Get IsOpenConnection value from UI
            get { return this.rbtnOpenConnection.Checked; }
        }

        public bool IsCreateAnotherProfileSelected
        {
            // Get IsCreateAnotherProfile value from UI
            get { return this.rbtnCreateAnother.Checked; }
        }
        public int PageWidth
        {
            get
            {
                return AutoScrollMinSize.Width;
            }
        }
        #endregion

        #region Public Methods
        
        protected override void OnLeave(EventArgs e)
        {
            this.ClearErrorProvider();
        }

        public override bool ValidatePage()
        {
            return _logic.ValidatePage();
        }

        protected override void OnPageShown()
        {
            _logic.PageShown();
        }

        public void ClearErrorProvider()
        {
            this.errorProvider.Clear();
        }

        public void SetErrorProvider(string message)
        {
            // Shows the error icon beside the name box and moves focus there so the user can
            // correct the name.
            this.errorProvider.SetError(this.txtProfileName, message);
            this.txtProfileName.Focus();
        }

        #endregion

        #region Content Event Handler

        private void txtProfileName_LostFocus(object sender, EventArgs e)
        {
            _logic.ProfileNameLostFocus();
        }

        private void txtProfileName_TextChanged(object sender, EventArgs e)
        {
            _logic.ProfileNameTextChanged();
        }

        #endregion
    }
}
