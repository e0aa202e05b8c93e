/*
 * Contract for the FTP connection settings control. Each input (address, user name, password, port
 * and remote folder) has a value and a label text. Protocol, explicit or implicit option, passive
 * mode and enable flags sit alongside them. Initialize takes an IClientSettings and FolderSettings
 * returns one. Validation, per-field error providers and a stored previous address support
 * checking what the user typed.
 */
using FtpTransferCore.ClientSettings;
using FtpTransferCore.FtpComponentContract.Enums;

namespace FtpManagerLite.ConnectionProfileManager.FtpConnection
{
    public interface IFtpConnectionSettingsControl
    {
        string FtpAddress { get; set; }

        string FtpAddressLabelText { get; set; }

        string UserName { get; set; }

        string UserNameLabelText { get; set; }

        string Password { get; set; }

        string PasswordLabelText { get; set; }

        bool IsAnonymous { get; set; }

        bool IsUserNameFieldEnabled { get; set; }

        bool IsPasswordFieldEnabled { get; set; }

        /// <summary>
        /// Settable here, while FtpProtocolSelectedIndex below can only be read.
        /// </summary>
        TransferProtocol TransferProtocol { get; set; }

        bool IsExplicitOptionVisible { get; set; }

        bool IsImplicitOptionVisible { get; set; }

        bool IsExplicitOptionChecked { get; set; }

        bool IsImplicitOptionChecked { get; set; }

        string Port { get; set; }

        string PortLabelText { get; set; }

        string TestFtpConnectionButtonText { get; set; }

        string SftpSettingsButtonText { get; set; }

        bool IsPassiveMode { get; set; }

        string UsePassiveModeCheckboxText { get; set; }

        string RemoteFolderPath {get; set;}

        string BrowseButtonText { get; set; }

        /// <summary>
        /// If this is set, then use System default. This is used to mask the password for the password field.
        /// </summary>
        bool UseSystemPasswordFormat { get; set; }

        int FtpProtocolSelectedIndex { get; }

        bool Enabled { get; set; }

        IClientSettings FolderSettings { get; }

        void SetErrorProviderToFtpAddress(string errorMessage);

        void SetErrorProviderToUserName(string errorMessage);

        void SetErrorProviderToPort(string errorMessage);

        void SetErrorProviderToPassword(string errorMessage);

        void ClearErrorProvider();

        /// <summary>
        /// Checks the address input only, separately from the broader Validate method.
        /// </summary>
        bool IsValidIpAddressOrDomainName();

        string PreviousFtpAddress { get; }

        /// <summary>
        /// Initialize loads from given settings, while Init takes no argument; the interface itself
        /// does not fix an order between them.
        /// </summary>
        void Initialize(IClientSettings folderSettings);

        void SendToBack();

        void BringToFront();

        /// <summary>
        /// Write-only: callers can show or hide the SFTP settings button but cannot query it here.
        /// </summary>
        bool IsSftpSettingsBtnVisible { set; }

        /// <summary>
        /// Reports the result as a bool; the SetErrorProviderTo methods mark individual fields.
        /// </summary>
        bool Validate();

        void FocusFtpAddress();

        void Init();

        void RaiseSettingsChangedEvent();

        void StoreFtpAddress();
    }
}
