/*
 * Wizard page for an FTP-to-FTP connection profile. It hosts a source and a destination FTP
 * settings control and hands validation, error clearing and data collection to
 * FtpToFtpConnectionPageLogic. The constructor builds the controls first, then passes them to the
 * logic object, which initializes both. Showing the page, leaving it, or a clear request from
 * either control clears the error markers on both controls.
 */
using System;
using System.Security.Permissions;
using System.Windows.Forms;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.FtpConnection;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    [EnvironmentPermission(SecurityAction.InheritanceDemand, Unrestricted = true)]
    [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
    public sealed partial class FtpToFtpConnectionPage : Page, IFtpToFtpConnectionPage
    {
        private readonly IPageNavigator _pageNavigator;
        private readonly FtpToFtpConnectionPageLogic _pageLogic;


        public override IPageNavigator PageNavigator
        {
            get { return _pageNavigator; }
        }

        public FtpToFtpConnectionPage(IPageNavigator pageNavigator)
        {
            InitializeComponent();

            _pageNavigator = pageNavigator;

            // This must follow InitializeComponent, because until then the two settings control
            // fields are still null.
            _pageLogic = new FtpToFtpConnectionPageLogic(_sourceControl, _destinationControl);

            _pageLogic.Initialize();
        }

        protected override void OnLeave(EventArgs e)
        {
            _pageLogic.ClearErrorProviderRequested();
            base.OnLeave(e);
        }

        #region IWizardPage implementation

        public override bool ValidatePage()
        {
            return _pageLogic.ValidatePage();
        }

        protected override void OnPageShown()
        {
            _pageLogic.PageShown();
        }

        public override IPageData GetPageData()
        {
            return _pageLogic.GetPageData();
        }
        #endregion


        #region Event handlers

        /// <summary>
        /// Both settings controls' ClearErrorProvidersRequested events are wired here in
        /// InitializeComponent, so a request from either one clears the errors on both.
        /// </summary>
        private void StepControl_ClearErrorProvidersRequested(object sender, EventArgs e)
        {
            _pageLogic.ClearErrorProviderRequested();
        }

        #endregion
    }
}
