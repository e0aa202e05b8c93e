/*
 * Contract for the local-folder settings control. It holds a folder path with label and browse
 * text, validation and error display, and Initialize loads an IClientSettings that FolderSettings
 * later returns. An IsSource flag, access to the parent form, and an event requesting a Cancel
 * button change let it work with its hosting form.
 */
using System;
using System.Windows.Forms;
using FtpTransferCore.ClientSettings;

namespace FtpManagerLite.ConnectionProfileManager.LocalFolderSettings
{
    public interface ILocalFolderSettingsControl
    {
        string FolderPath { get; set; }

        /// <summary>
        /// Native window handle of the control, as Windows Forms controls expose it.
        /// </summary>
        IntPtr Handle { get; }

        bool Enabled { get; set; }

        void SetErrorProvider(string errorMessage);

        void ClearErrorProvider();

        void Initialize(IClientSettings folderSettings);

        void Init();

        void BringToFront();

        void SendToBack();

        bool Validate();

        bool IsSource { get; set; }

        IClientSettings FolderSettings { get; }

        string FolderLabelText { get; set; }

        string BrowseButtonText { get; set; }

        Form ParentForm { get; }

        void FocusFolderPath();

        void CloseParentForm();

        event EventHandler<ChangeCancelButtonRequestedEventArgs> ChangeCancelButtonRequested;

        void RaiseCancelButtonChanged(ChangeCancelButtonRequestedEventArgs eventArgs);
    }
}
