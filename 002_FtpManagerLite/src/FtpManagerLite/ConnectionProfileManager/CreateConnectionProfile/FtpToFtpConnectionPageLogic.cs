/*
 * Page behaviour for the FTP-to-FTP connection page, written against two
 * IFtpConnectionSettingsControl instances rather than concrete controls. Initialize runs Init on
 * the source and then the destination. Validation, page display and clear requests all start by
 * clearing both controls' error providers.
 */
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.FtpConnection;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public sealed class FtpToFtpConnectionPageLogic
    {
        private readonly IFtpConnectionSettingsControl _fromControl;
        private readonly IFtpConnectionSettingsControl _toControl;

        public FtpToFtpConnectionPageLogic(IFtpConnectionSettingsControl sourceControl,
                                           IFtpConnectionSettingsControl destinationControl)
        {
            _fromControl = sourceControl;
            _toControl = destinationControl;
        }

        public void Initialize()
        {
            _fromControl.Init();
            _toControl.Init();
        }

        public bool ValidatePage()
        {
            ClearErrorProviderRequested();

            // The && short-circuits, so the destination is not validated while the source fails.
            return _fromControl.Validate() && _toControl.Validate();
        }

        public void ClearErrorProviderRequested()
        {
            _fromControl.ClearErrorProvider();
            _toControl.ClearErrorProvider();
        }

        /// <summary>
        /// Each call builds a new ConnectionPageData from both controls' current FolderSettings.
        /// </summary>
        public IPageData GetPageData()
        {
            var pageData = new ConnectionPageData();

            pageData.SourceFolderSettings = _fromControl.FolderSettings;
            pageData.DestinationFolderSettings = _toControl.FolderSettings;

            return pageData;
        }

        public void PageShown()
        {
            ClearErrorProviderRequested();
        }
    }
}
