/*
 * Contract for the edit-profile form. It exposes the profile name, the heading, the connection
 * type text and selected index for each side, and separate local-folder and FTP settings controls
 * for both source and destination, plus one Android control. Callers read the form's dialog
 * result, its edited and rename-only flags, and both transfer protocols. They can also select the
 * name, set or clear error text, and raise the settings-validated event.
 */
using System.Windows.Forms;
using FtpManagerLite.ConnectionProfileManager.LocalFolderSettings;
using FtpManagerLite.ConnectionProfileManager.FtpConnection;
using FtpManagerLite.ConnectionProfileManager.AndroidConnection;
using FtpTransferCore.FtpComponentContract.Enums;

namespace FtpManagerLite.ConnectionProfileManager.EditConnectionProfile
{
    public interface IEditConnectionProfileForm
    {
        string ProfileName { get; set; }

        string MainHeading { get; set; }

        string SourceConnectionTypeText { get; set; }

        string DestinationConnectionTypeText { get; set; }

        ILocalFolderSettingsControl SourceLocalFolderSettingsControl { get; }

        ILocalFolderSettingsControl DestinationLocalFolderSettingsControl { get; }

        IFtpConnectionSettingsControl SourceFtpConnectionSettingsControl { get; }

        IFtpConnectionSettingsControl DestinationFtpConnectionSettingsControl { get; }

        /// <summary>
        /// Unlike the other settings controls, this one is typed as the concrete class rather than
        /// an interface.
        /// </summary>
        AndroidConnectionSettingsControl AndroidConnectionSettingsControl { get; }

        int SourceConnectionTypeIndex { get; set; }

        int DestinationConnectionTypeIndex { get; set; }

        DialogResult DialogResult { get; set; }

        /// <summary>
        /// If only profile name is renamed.
        /// </summary>
        bool IsProfileOnlyRenamed { get; set; }

        bool IsProfileEdited { get; set; }

        /// <summary>
        /// CancelButton accepts any IButtonControl, while FormCancelButton is get-only and typed as
        /// a concrete Button.
        /// </summary>
        IButtonControl CancelButton { get; set; }

        Button FormCancelButton { get; }

        /// <summary>
        /// Both protocols are get-only; this interface offers no way to set them.
        /// </summary>
        TransferProtocol DestinationTransferProtocol { get;}

        TransferProtocol SourceTransferProtocol { get;}

        void SelectProfileName();

        void SetErrorProvider(string message);
        
        void ClearErrorProvider();

        void RaiseConnectionProfileSettingsValidated(ConnectionProfileSettingsValidatedEventArgs eventArgs);

        void DisableFtpCmnuItemForSourceFolder();
    }
}
