using System;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.LocalFolderSettings;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    /// <summary>
    /// Page for local-to-local links; it forwards the same cancel-button requests as the server
    /// page.
    /// </summary>
    public interface IPcToPcConnectionPage : IPage
    {
        /// <summary>
        /// The wizard subscribes here, because the folder controls cannot reach the form cancel
        /// button themselves.
        /// </summary>
        event EventHandler<ChangeCancelButtonRequestedEventArgs> ChangeCancelButtonRequested;

        /// <summary>
        /// Raises the Cancel Button changed event.
        /// </summary>
        /// <param name="args">The <see cref="ChangeCancelButtonRequestedEventArgs"/> instance containing the event data.</param>
        void RaiseChangeCancelButtonRequestedEvent(ChangeCancelButtonRequestedEventArgs args);
    }
}
