using System;

namespace FtpManagerLite.ConnectionProfileManager.LocalFolderSettings
{
    /// <summary>
    /// Asks the hosting form to give the Escape key to its cancel button, or to take it away
    /// while a folder box handles the key itself.
    /// </summary>
    public class ChangeCancelButtonRequestedEventArgs : EventArgs
    {
        public ChangeCancelButtonRequestedEventArgs(bool enableCancelKey)
        {
            EnableCancelKey = enableCancelKey;
        }

        public bool EnableCancelKey { get; private set; }
    }
}
