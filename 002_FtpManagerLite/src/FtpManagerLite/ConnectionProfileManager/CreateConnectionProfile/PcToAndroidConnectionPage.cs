/*
 * Wizard page for a PC-to-Android connection profile. It pairs a local folder settings control,
 * set as the source in the designer, with an Android connection settings control. Unlike the
 * FTP-to-FTP page, it keeps its validation, error clearing and data collection inline rather than
 * in a separate logic class.
 */
using System;
using DSUtilities.Templates.Wizard;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public partial class PcToAndroidConnectionPage : Page
    {
        private readonly IPageNavigator _pageNavigator;

        public PcToAndroidConnectionPage(IPageNavigator pageNavigator)
        {
            _pageNavigator = pageNavigator;

            InitializeComponent();

            // Init can run only after InitializeComponent has created both controls.
            _controlLocalFolderSettings.Init();
            _controlAndroidConnectionSettings.Init();
        }

        public override IPageNavigator PageNavigator
        {
            get { return _pageNavigator; }
        }

        #region IWizardPage implementation

        protected override void OnLeave(EventArgs e)
        {
            ClearErrorProvider();
        }

        public override bool ValidatePage()
        {
            ClearErrorProvider();

            // Errors are cleared first so that no old markers remain, and the && means the Android
            // settings are not validated while the local folder fails.
            return _controlLocalFolderSettings.Validate() && _controlAndroidConnectionSettings.Validate();
        }

        private void ClearErrorProvider()
        {
            _controlLocalFolderSettings.ClearErrorProvider();
            _controlAndroidConnectionSettings.ClearErrorProvider();
        }

        protected override void OnPageShown()
        {
            ClearErrorProvider();
        }

        public override IPageData GetPageData()
        {
            var pageData = new ConnectionPageData();

            // In the returned data, the local folder is the source and the Android device is the
            // destination.
            pageData.SourceFolderSettings = _controlLocalFolderSettings.FolderSettings;
            pageData.DestinationFolderSettings = _controlAndroidConnectionSettings.FolderSettings;

            return pageData;
        }
        #endregion
    }
}
