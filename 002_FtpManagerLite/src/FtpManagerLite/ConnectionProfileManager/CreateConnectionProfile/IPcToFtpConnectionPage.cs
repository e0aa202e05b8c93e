/*
 * Wizard page for the PC-to-FTP step; it has an event that asks the host to change its Cancel
 * button, and a method that raises it.
 */
using System;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.LocalFolderSettings;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public interface IPcToFtpConnectionPage : IPage
    {
        event EventHandler<ChangeCancelButtonRequestedEventArgs> ChangeCancelButtonRequested;

        void RaiseChangeCancelButtonRequestedEvent(ChangeCancelButtonRequestedEventArgs cancelButtonChangedEventArgs);
    }
}
