using System.Runtime.CompilerServices;
using FtpTransferCore.ClientSettings;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    /// <summary>
    /// Result of the final wizard page: the chosen name and the follow-up action, plus the source
    /// and destination settings the default name is built from.
    /// </summary>
    public sealed class CreateConnectionProfilePageData : ICreateConnectionProfilePageData
    {
        #region Instance Variables
        /// <summary>
        /// The folder settings are never assigned by the page logic; they are read through
        /// GetPageData when building the default name.
        /// </summary>
        private IClientSettings _sourceFolderSettings;
        private IClientSettings _destinationFolderSettings;
        private string _profileName;
        private CreateConnectionProfileAction _createConnectionProfileAction;
        #endregion

        #region Constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateConnectionProfilePageData()
        {
        }
        #endregion

        #region Public Properties

        public IClientSettings SourceFolderSettings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _sourceFolderSettings; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _sourceFolderSettings = value; }
        }

        public IClientSettings DestinationFolderSettings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _destinationFolderSettings; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _destinationFolderSettings = value; }
        }

        public string ProfileName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _profileName; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _profileName = value; }
        }

        /// <summary>
        /// Defaults to the enum's first value until GetPageData reads the radio buttons.
        /// </summary>
        public CreateConnectionProfileAction CreateConnectionProfileAction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _createConnectionProfileAction; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _createConnectionProfileAction = value; }
        }
        #endregion
    }
}
