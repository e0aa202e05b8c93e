using System;
using System.Drawing;
using System.Windows.Forms;
using DSUtilities.Controls.DSListView;
using DSUtilities.Controls;
using DSUtilities.Templates.Wizard;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.BackupFileRetriever
{
    /// <summary>
    /// Page that lists backup files found in a folder and lets the user choose one to import.
    /// </summary>
    public interface IBackupFilesRetrieverPage : IPage
    {
        string BackupDirectory { get; set; }

        /// <summary>
        /// When zero, the page shows an error and the wizard should not move on.
        /// </summary>
        int BackupFilesCount { get; }

        /// <summary>
        /// Show error message in the banner
        /// </summary>
        BannerMessageWithLink BannerMessageWithLink { get; }

        /// <summary>
        /// The location column is only added when files come from more than one folder; check this
        /// before adding or removing it.
        /// </summary>
        bool IsLocationColumnAdded { get; }

        /// <summary>
        /// Used with BackupFilesColumnWidth to fit the name column to the list view when the
        /// location column changes.
        /// </summary>
        int BackupFileListviewWidth { get; }

        int BackupFilesColumnWidth { get; set; }

        /// <summary>
        /// Number of backup files which are selected
        /// </summary>
        int SelectedBackupFilesCount { get; }

        /// <summary>
        /// Empty or null when nothing is selected; test SelectedBackupFilesCount first.
        /// </summary>
        string SelectedBackupFileFullName { get; }

        /// <summary>
        /// Selects the first backup file in the list of the backup file
        /// </summary>
        void SelectFirstBackupFile();

        /// <summary>
        /// Shows the message in the banner at top.
        /// </summary>
        /// <param name="message">Message to be shown on banner</param>
        void ShowBannerMessage(string message, string link, Color color);

        /// <summary>
        /// Focus backup file listbar
        /// </summary>
        void FocusBackupFilesListView();

        /// <summary>
        /// Raises status changed event manually
        /// </summary>
        /// <param name="newStatus"></param>
        void RaisePageStatusChangedEvent(PageStatus newStatus);

        /// <summary>
        /// Adds the location column in list of backup files
        /// </summary>
        /// <param name="columnHeaderText">Header text for location column</param>
        /// <param name="columnWidth">Width of location column</param>
        void AddLocationColumn(string columnHeaderText, int columnWidth);

        /// <summary>
        /// Adds the backup file in the backup file list
        /// </summary>
        /// <param name="name">File name</param>
        /// <param name="directoryName">Directory name</param>
        void AddBackupFile(string name, string directoryName, string fullName);

        /// <summary>
        /// Removes all the backup files listed in the file selector
        /// </summary>
        void RemoveAllBackupFiles();

        /// <summary>
        /// Shows error provider on listbox showing backup file paths
        /// </summary>
        /// <param name="errorMessage"></param>
        void ShowErrorProviderForBackupFilesListview(string errorMessage);

        /// <summary>
        /// Focus backup folder location textbox control
        /// </summary>
        void FocusBackupFolderLocation();

        /// <summary>
        /// Shows ok messagebox directly on this form
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <param name="messageBoxIcon"></param>
        void ShowOkMessageBox(string text, string caption, MessageBoxIcon messageBoxIcon);

        string GetSelectedBackupFilePath();

        /// <summary>
        /// Clears all the error provider on this page
        /// </summary>
        void ClearErrorProvider();

        /// <summary>
        /// Raised for the wizard when a file is double-clicked and when the location box is entered,
        /// left or gets Escape.
        /// </summary>
        event EventHandler<EventArgs> BackupFileDoubleClicked;

        event EventHandler<EventArgs> BackupLocationEnter;

        event EventHandler<EventArgs> BackupLocationLeave;

        event EventHandler<EventArgs> BackupLocationEscapeKeyDown;

        /// <summary>
        /// These raise methods let the presenter or tests fire the page events without user input.
        /// </summary>
        void RaiseBackupFileDoubleClickedEvent();

        void RaiseBackupLocationEnterEvent();

        void RaiseBackupLocationLeaveEvent();

        void RaiseBackupLocationEscapeKeyDownEvent();

        void RemoveLocationColumn();

        /// <summary>
        /// Selects the backup file image in the file selector
        /// </summary>
        /// <param name="backupFileFullNameToSelect"></param>
        void SelectBackupFile(string backupFileFullNameToSelect);

        /// <summary>
        /// Gets the fullpath of the backup file.
        /// </summary>
        /// <returns></returns>
        string GetBackupFileFullPath();
    }
}
