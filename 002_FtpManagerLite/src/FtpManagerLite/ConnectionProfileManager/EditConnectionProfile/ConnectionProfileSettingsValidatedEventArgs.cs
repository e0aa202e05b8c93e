using System;

namespace FtpManagerLite.ConnectionProfileManager.EditConnectionProfile
{
    /// <summary>
    /// An event for notifying whenever user changes the connection settings.
    /// </summary>
    public sealed class ConnectionProfileSettingsValidatedEventArgs : EventArgs
    {
        private string profileGuid;
        private bool isTransferInProgrss;

        /// <summary>
        /// The GUID is fixed at construction; only the transfer flag can change later.
        /// </summary>
        public ConnectionProfileSettingsValidatedEventArgs(string profileGuid)
        {
            ProfileGuid = profileGuid;
        }

        /// <summary>
        /// GUID of the connection profile.
        /// </summary>
        public string ProfileGuid
        {
            get { return profileGuid; }
            private set { profileGuid = value; }
        }

        /// <summary>
        /// Can be set after construction, so handlers can read or update it while the event is
        /// being raised.
        /// </summary>
        public bool IsTransferInProgrss
        {
            get { return isTransferInProgrss; }
            set { isTransferInProgrss = value; }
        }
    }
}
