/*
 * Navigation for this step of the create-profile wizard. MoveNext returns null. MoveBack returns
 * the connection page that matches the connection type chosen on the select-connection-type page,
 * and sets the wizard's main instruction text to suit that type.
 */
using DSUtilities.Templates.Wizard;
using FtpManagerLite.StringResources;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public sealed class CreateConnectionProfilePageNavigator : IPageNavigator
    {
        #region Instance Variables
        private readonly ICreateConnectionProfileWizard _wizard;
        #endregion

        #region Constructor
        public CreateConnectionProfilePageNavigator(ICreateConnectionProfileWizard wizard)
        {
            _wizard = wizard;
        }
        #endregion

        #region Public Methods
        public IPage MoveNext()
        {
            return null;
        }

        public IPage MoveBack()
        {
            // Focus and the Next button are reset before the lookup, so they change even when no
            // page is returned.
            _wizard.CurrentPage.Focus();
            _wizard.ActivateButton(CreateConnectionProfileWizardButton.Next);

            var selectConnectionTypePage = _wizard.GetPage(typeof(SelectConnectionTypePage));
            if (selectConnectionTypePage != null)
            {
                var selectConnectionTypePageData = selectConnectionTypePage.GetPageData() as ISelectConnectionTypePageData;
                if (selectConnectionTypePageData != null)
                {
                    // Example: PcToFtp sets the PC-to-FTP instruction and returns
                    // PcToFtpConnectionPage; a type outside these four cases falls through to
                    // null.
                    switch (selectConnectionTypePageData.ConnectionType)
                    {
                        case ConnectionType.PcToPc:
                            _wizard.MainInstruction = Strings.TransferFilesBetweenTwoPCFolders;
                            return _wizard.GetPage(typeof(PcToPcConnectionPage));

                        case ConnectionType.PcToFtp:
                            _wizard.MainInstruction = Strings.TransferFilesBetweenPcToFtpAccount;
                            return _wizard.GetPage(typeof(PcToFtpConnectionPage));

                        case ConnectionType.FtpToFtp:
                            _wizard.MainInstruction = Strings.TransferFilesBetweenTwoFTPAccounts;
                            return _wizard.GetPage(typeof (FtpToFtpConnectionPage));

                        case ConnectionType.PcToAndroidDevice:
                            _wizard.MainInstruction = Strings.TransferFilesBetweenPcToMobileDevice;
                            return _wizard.GetPage(typeof(PcToAndroidConnectionPage));
                    }
                }
            }
            // Also reached when the wizard has no select page or its data is not
            // ISelectConnectionTypePageData.
            return null;
        }
        #endregion
    }
}
