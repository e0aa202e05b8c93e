/*
 * Property bag for what this wizard step contributes: the chosen profile name and follow-up
 * action, plus the source and destination folder settings from which a default name is built. It
 * performs no checks. The page logic owns one instance, overwrites the name and action on every
 * GetPageData call, and returns that same object each time.
 */
using FtpTransferCore.ClientSettings;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public sealed class CreateConnectionProfilePageData : ICreateConnectionProfilePageData
    {
        #region Instance Variables
        private IClientSettings _sourceFolderSettings;
        private IClientSettings _destinationFolderSettings;
        private string _profileName;
        private CreateConnectionProfileAction _createConnectionProfileAction;
        #endregion

        #region Constructor

        public CreateConnectionProfilePageData()
        {
        }
        #endregion

        #region Public Properties

        public IClientSettings SourceFolderSettings
        {
            get { return _sourceFolderSettings; }

            set { _sourceFolderSettings = value; }
        }

        public IClientSettings DestinationFolderSettings
        {
            get { return _destinationFolderSettings; }

            set { _destinationFolderSettings = value; }
        }

        public string ProfileName
        {
            get { return _profileName; }

            set { _profileName = value; }
        }

        public CreateConnectionProfileAction CreateConnectionProfileAction
        {
            get { return _createConnectionProfileAction; }

            set { _createConnectionProfileAction = value; }
        }
        #endregion
    }
}
