/*
 * Drives one wizard page that lets the user pick a backup file, either by listing the files in a
 * chosen folder or by running a search whose results can span folders. Load chooses a starting
 * folder, checks network and read access, and fills the list. Handlers for the folder dialog,
 * typed location, banner links, search and page validation each check the folder again before
 * reloading the list. _previousBackupDirectory holds the last location that was committed, and
 * comparing it with the text on the page tells whether the user has edited the location. The
 * searcher's events are subscribed in the constructors and collect results into _backupFiles,
 * which replace the list when the search completes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DSUtilities.CustomMessageBox;
using DSUtilities.IO;
using DSUtilities.Net;
using DSUtilities.Templates.Wizard;
using FileSearcher.BackupFileSearch;
using FtpManagerLite.StringResources;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.BackupFileRetriever
{
    public sealed class BackupFilesRetrieverPageLogic
    {
        #region Private Variables
        /// <summary>
        /// The page view that receives every display change; this class only issues calls to it and
        /// reads its state.
        /// </summary>
        private readonly IBackupFilesRetrieverPage _page;
        private readonly IDirectoryValidator _folderValidator;
        private readonly IDirectoryUtilities _directoryUtilities;
        private readonly IFileValidator _fileValidator;
        private readonly INetworkUtilities _networkUtilities;
        /// <summary>
        /// Set only by the second constructor; when null or empty, Load selects nothing beyond the
        /// first file.
        /// </summary>
        private readonly string _backupFileToSelect;
        /// <summary>
        /// Assigned once through Initialize, which also subscribes the three search event handlers;
        /// the finalizer removes them.
        /// </summary>
        private IBackupFileSearcher _backupFileSearcher;
        /// <summary>
        /// Last committed location. LocationChanged compares it ordinally with the page text, so
        /// every path that commits a new folder has to update it, or the next focus loss reloads
        /// the list again.
        /// </summary>
        private string _previousBackupDirectory;
        /// <summary>
        /// Holds search hits for one search; it is null until SearchStarted first fires, so a
        /// searcher must raise SearchStarted before FileFound or SearchCompleted.
        /// </summary>
        private List<string> _backupFiles;
        #endregion

        #region Constructor
        /// <summary>
        /// Used when no particular file needs to be preselected after Load.
        /// </summary>
        public BackupFilesRetrieverPageLogic(IBackupFilesRetrieverPage page, string previousBackupDirectory, IDirectoryValidator folderValidator,
            IDirectoryUtilities directoryUtilities, IBackupFileSearcher backupFileSearcher, IFileValidator fileValidator, INetworkUtilities networkUtilities)
        {
            _page = page;
            _previousBackupDirectory = previousBackupDirectory;
            _folderValidator = folderValidator;
            _directoryUtilities = directoryUtilities;
            _fileValidator = fileValidator;
            _networkUtilities = networkUtilities;
            // Subscribes to the searcher's events; must run after the other fields are set because
            // the handlers use _page.
            Initialize(backupFileSearcher);
        }

        /// <summary>
        /// Same setup as the first constructor, plus the name of a file that Load selects once the
        /// list is filled.
        /// </summary>
        public BackupFilesRetrieverPageLogic(IBackupFilesRetrieverPage page, string previousBackupDirectory, IDirectoryValidator folderValidator,
          IDirectoryUtilities directoryUtilities, IBackupFileSearcher backupFileSearcher, IFileValidator fileValidator, INetworkUtilities networkUtilities, string backupFileToSelect)
        {
            _page = page;
            _previousBackupDirectory = previousBackupDirectory;
            _folderValidator = folderValidator;
            _directoryUtilities = directoryUtilities;
            _fileValidator = fileValidator;
            _networkUtilities = networkUtilities;
            _backupFileToSelect = backupFileToSelect;
            Initialize(backupFileSearcher);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Must run before the page is used. It sets the location, stops with status Filled when
        /// the folder is on a network that is down or cannot be read, and otherwise commits the
        /// location and lists its files.
        /// </summary>
        public void Load()
        {
            UpdateBackupLocation();
            if (IsNetworkPath(_page.BackupDirectory) && !IsNetworkAvailable())
            {
                ShowNoNetworkAvailableErrorMessage();
                // Filled rather than Valid: the page has a location but no selectable file, and
                // the previous location is left uncommitted.
                _page.RaisePageStatusChangedEvent(PageStatus.Filled);
                return;
            }
            if (!IsReadPermissionAvailable(_page.BackupDirectory))
            {
                ShowInsufficientPermissionsErrorMessage();
                _page.RaisePageStatusChangedEvent(PageStatus.Filled);
                return;
            }
            // Committed only after both checks pass, so a failed Load leaves
            // _previousBackupDirectory as passed in.
            UpdatePreviousBackupLocation();
            ShowAllBackupFilePresentInDirectory();
            // Runs after the first file was already selected by
            // ShowAllBackupFilePresentInDirectory, so a given name replaces that default choice.
            if (CheckIfBackupFileToSelect())
                _page.SelectBackupFile(_backupFileToSelect);
        }
        #endregion

        #region Loading Logic
        private bool IsNetworkPath(string path)
        {
            return _folderValidator.IsNetworkPath(path);
        }

        private bool IsNetworkAvailable()
        {
            return _networkUtilities.IsNetworkAvailable;
        }

        /// <summary>
        /// Picks the first usable start folder in this order: the previous location,
        /// Personal\CommanderName\Backup, Personal\CommanderName, then Personal itself with no
        /// existence check.
        /// </summary>
        private void UpdateBackupLocation()
        {
            // A network previous location is kept even when it cannot be checked because the
            // network is down, so Load can then show the network banner for it instead of silently
            // switching folders.
            if (DirectoryExists(_previousBackupDirectory) || (IsNetworkPath(_previousBackupDirectory) && !IsNetworkAvailable()))
            {
                _page.BackupDirectory = _previousBackupDirectory;
                return;
            }
            if (DirectoryExists(GetDefaultBackupDirectory()))
            {
                _page.BackupDirectory = GetDefaultBackupDirectory();
                return;
            }
            if (DirectoryExists(GetOldBackupDirectory()))
            {
                _page.BackupDirectory = GetOldBackupDirectory();
                return;
            }
            _page.BackupDirectory = GetMyDocumentsDirectory();
        }

        private bool DirectoryExists(string directoryPath)
        {
            return _directoryUtilities.DirectoryExists(directoryPath);
        }

        private bool IsReadPermissionAvailable(string directoryPath)
        {
            return _folderValidator.IsReadPermissionAvailable(directoryPath);
        }

        /// <summary>
        /// Built from the Personal special folder plus two resource strings; it is also the
        /// fallback target in TryReloadingFiles.
        /// </summary>
        private static string GetDefaultBackupDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Strings.CommanderName,
                Strings.Backup);
        }

        private static string GetOldBackupDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Strings.CommanderName);
        }

        private static string GetMyDocumentsDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        private void UpdatePreviousBackupLocation()
        {
            _previousBackupDirectory = _page.BackupDirectory;
        }

        /// <summary>
        /// Any exception from creating the default folder is reported as a permission problem; on
        /// success the new folder is empty, so the no-files banner follows.
        /// </summary>
        private void TryCreatingDefaultDirectoryFile()
        {
            try
            {
                string defaultDirectory = GetDefaultBackupDirectory();
                _directoryUtilities.CreateDirectory(defaultDirectory);
                ShowNoBackupFilesPresentMessage();
            }
            catch (Exception)
            {
                ShowInsufficientPermissionsErrorMessage();
            }
        }

        private void ShowNoBackupFilesPresentMessage()
        {
            // The resource text takes the newline as format argument {0}, which splits the
            // banner's first part over two lines.
            string line1MessageTobeDisplayed = string.Format(Strings.NoBackupFilePresentThisLocation, Environment.NewLine);
            string line2MessageTobeDisplayed = Strings.UseSearch;
            // The second text is the banner's link; BannerMessageLinkClicked matches on it to
            // start a search.
            _page.ShowBannerMessage(line1MessageTobeDisplayed, line2MessageTobeDisplayed, SystemColors.GrayText);
        }

        private void ShowInsufficientPermissionsErrorMessage()
        {
            _page.ShowBannerMessage(string.Format(Strings.FolderNotAccessiblePleaseCheckFolderPermissions, Environment.NewLine), Strings.PleaseCheckFolderPermissions,
               Color.Red);
        }

        /// <summary>
        /// Fills the list from the current location; with files it selects the first and marks the
        /// page Valid, without any it shows a banner and marks it Filled.
        /// </summary>
        private void ShowAllBackupFilePresentInDirectory()
        {
            IEnumerable<FileInfo> files = GetAllBackupFilesInDirectory();
            AddAllBackupFiles(files);
            if (BackupFilesPresent())
            {
                SelectFirstBackupFileAndFocusListview();
                return;
            }
            ShowNoBackupFilesPresentMessage();
            _page.RaisePageStatusChangedEvent(PageStatus.Filled);
        }

        private IEnumerable<FileInfo> GetAllBackupFilesInDirectory()
        {
            // Lists every file matching Strings.AllFilesPattern in the folder, whereas a search
            // uses Strings.CommanderFtpLiteBackFilePattern.
            return _directoryUtilities.GetFiles(_page.BackupDirectory, Strings.AllFilesPattern);
        }

        /// <summary>
        /// Adds each file as display name without extension, containing folder and full path; a
        /// file whose path properties throw PathTooLongException is skipped and the rest are still
        /// added.
        /// </summary>
        private void AddAllBackupFiles(IEnumerable<FileInfo> files)
        {
            foreach (FileInfo file in files)
            {
                try
                {
                    _page.AddBackupFile(Path.GetFileNameWithoutExtension(file.Name), file.DirectoryName, file.FullName);
                }
                catch (PathTooLongException)
                {
                    continue;
                }
            }
        }
        private bool BackupFilesPresent()
        {
            return _page.BackupFilesCount > 0;
        }

        private void SelectFirstBackupFileAndFocusListview()
        {
            _page.SelectFirstBackupFile();
            _page.FocusBackupFilesListView();
            _page.RaisePageStatusChangedEvent(PageStatus.Valid);
        }

        private bool CheckIfBackupFileToSelect()
        {
            return (!string.IsNullOrEmpty(_backupFileToSelect));
        }
        #endregion

        #region banner message link clicked
        /// <summary>
        /// Dispatches on the text of the link currently in the banner. The three checks are
        /// independent and ordinal, so a link matching none of them, such as the empty link of the
        /// not-found banner, does nothing.
        /// </summary>
        public void BannerMessageLinkClicked()
        {
            _page.ClearErrorProvider();
            if (IsBannerLinkText(Strings.PleaseCheckFolderPermissions))
                OpenBackupDirectoryInWindowsExplorer();
            if (IsBannerLinkText(Strings.UseSearch))
                SearchBackupFiles();
            if (IsBannerLinkText(Strings.PleaseCheckNetworkSettings))
                OpenNetworkConnectionSettings();
        }

        private bool IsBannerLinkText(string linkText)
        {
            return String.Compare(_page.BannerMessageWithLink.Link, linkText, StringComparison.Ordinal) == 0;
        }

        /// <summary>
        /// Opens the folder the validator reports as denying access, which may differ from the
        /// typed location; nothing opens when it returns null or empty.
        /// </summary>
        private void OpenBackupDirectoryInWindowsExplorer()
        {
            string nonAccessibleDirectory = _folderValidator.GetAccessDeniedFolderPath(_page.BackupDirectory);
            if (!string.IsNullOrEmpty(nonAccessibleDirectory))
                _directoryUtilities.OpenDirectory(nonAccessibleDirectory);
        }

        private void OpenNetworkConnectionSettings()
        {
           _networkUtilities.OpenNetworkConnectionsWindow();
        }
        #endregion

        #region Change Folder Logic
        /// <summary>
        /// Lets the user pick a folder through a dialog. A cancelled dialog changes nothing; a path
        /// of 248 or more characters is refused with a message box; otherwise the folder is
        /// committed, the list is cleared and reloaded if the folder is accessible.
        /// </summary>
        public void ChangeFolderClicked()
        {
            _page.ClearErrorProvider();
            string currentFolder = GetCurrentlySelectedFolder();
            if (string.IsNullOrEmpty(currentFolder)) return;
            if (IsStringLengthMoreThanOrEqualTo248Characters(currentFolder))
            {
                _page.ShowOkMessageBox(string.Format(Strings.FolderPathMustBeLessThan247Characters, Environment.NewLine), Strings.MaximumLimitExceeded, MessageBoxIcon.Information);               
                return;
            }
            _page.BackupDirectory = currentFolder;
            UpdatePreviousBackupLocation();
            // Folder listings show no location column, so a column left from earlier search
            // results is removed first.
            HideLocationColumnIfPresent();
            _page.RemoveAllBackupFiles();
            if (ValidateIfAccessinfUserSelectedPath())
                ShowAllBackupFilePresentInDirectory();
        }

        private string GetCurrentlySelectedFolder()
        {
            DSUtilities.Controls.FolderBrowserDialogEx.FolderBrowserDialogEx folderBrowserDialog = new DSUtilities.Controls.FolderBrowserDialogEx.FolderBrowserDialogEx
                                                                                  {
                                                                                      SelectedPath =  _page.BackupDirectory, 
                                                                                      Description =  Strings.SelectFolderLocationWhereYouHaveStoredYourBackupFile,
                                                                                      ShowNewFolderButton =  false
                                                                                  };
            // The page is cast to IWin32Window so the dialog is owned by it; the page
            // implementation must therefore also be a window.
            DialogResult result = folderBrowserDialog.ShowDialog((IWin32Window)_page);
            // Cancelling returns null, so the caller leaves the location and the list as they are.
            return result != DialogResult.OK ? null : folderBrowserDialog.SelectedPath;
        }

        /// <summary>
        /// True when the validator reports PathTooLong or the path exceeds 247 characters, e.g. a
        /// 247-character path passes and a 248-character one is refused.
        /// </summary>
        private bool IsStringLengthMoreThanOrEqualTo248Characters(string folderPath)
        {
            return _folderValidator.Validate(folderPath, true).DirectoryValidationResultType == DirectoryValidationResultType.PathTooLong || folderPath.Length > 247;
        }

        private void HideLocationColumnIfPresent()
        {
            // Without a location column there is nothing to undo, and the name column keeps its
            // width.
            if (!_page.IsLocationColumnAdded)
                return;
            _page.RemoveLocationColumn();
            // Restores the fixed width of the single name column once it no longer shares the list
            // with the location column.
            _page.BackupFilesColumnWidth = 518;
        }

        /// <summary>
        /// Checks the current location and reports why it is unusable. It returns true for
        /// FolderFound, or for InsufficientPermission when read permission is still available;
        /// otherwise it sets status Filled and returns false.
        /// </summary>
        private bool ValidateIfAccessinfUserSelectedPath()
        {
            // ValidateFolder may replace the page location with the path the validator returns, so
            // later checks here use that path.
            DirectoryValidationResultType result = ValidateFolder(_page.BackupDirectory);
            if (IsFolderFound(result) || IsReadPermissionAvailableForUserSelectedFolder(result))
                return true;
            _page.RaisePageStatusChangedEvent(PageStatus.Filled);
            if (IsInvalidPath(result))
            {
                // An invalid network path while the network is down gets the network banner, since
                // the folder itself may be fine.
                if (IsNetworkPath(_page.BackupDirectory) && !IsNetworkAvailable())
                    ShowNoNetworkAvailableErrorMessage();
                else DisplayFileNotFoundMessage();
            }
            // A result in neither group, such as PathTooLong, returns false with no banner.
            if (result == DirectoryValidationResultType.InsufficientPermission)
                ShowInsufficientPermissionsInUserSelectedFolder();
            return false;
        }

        /// <summary>
        /// Writes the validator's FolderPath back to the page when it is not empty, so validation
        /// can also normalise the shown location.
        /// </summary>
        private DirectoryValidationResultType ValidateFolder(string folderPath)
        {
            DirectoryValidationResult validationResult = _folderValidator.Validate(folderPath, true);
            string pathOfValidatedFolder = validationResult.FolderPath;
            SetPathOfValidatedFolder(pathOfValidatedFolder);
            return validationResult.DirectoryValidationResultType;
        }

        private void SetPathOfValidatedFolder(string folderPath)
        {
            if (!string.IsNullOrEmpty(folderPath))
                _page.BackupDirectory = folderPath;
        }

        private static bool IsFolderFound(DirectoryValidationResultType result)
        {
            return result == DirectoryValidationResultType.FolderFound;
        }

        /// <summary>
        /// Covers folders the validator flags for permissions but which can still be read, so they
        /// are treated as usable.
        /// </summary>
        private bool IsReadPermissionAvailableForUserSelectedFolder(DirectoryValidationResultType result)
        {
            return result == DirectoryValidationResultType.InsufficientPermission && IsReadPermissionAvailable();
        }

        private bool IsReadPermissionAvailable()
        {
            return _folderValidator.IsReadPermissionAvailable(_page.BackupDirectory);
        }

        /// <summary>
        /// Groups every result that means the location cannot be found or is not a usable folder;
        /// all of them share one not-found banner.
        /// </summary>
        private static bool IsInvalidPath(DirectoryValidationResultType result)
        {
            return result == DirectoryValidationResultType.FolderNotFound ||
                result == DirectoryValidationResultType.InvalidPath || result == DirectoryValidationResultType.NetworkPathNotFound
                || result == DirectoryValidationResultType.DriveNotFound || result == DirectoryValidationResultType.DriveNotReady
                || result == DirectoryValidationResultType.InvalidCharacters || result == DirectoryValidationResultType.PathIsAFile
                || result == DirectoryValidationResultType.UnknownError;
        }
        #endregion

        #region Invalid Folder messages
        #region Network Path Bad

        /// <summary>
        /// Not shown again while a banner with the network link is already displayed.
        /// </summary>
        private void ShowNoNetworkAvailableErrorMessage()
        {
            if (IsNetworkCheckMessageBeingShown()) return;
            string line1 = Strings.FolderNotAccessiblePleaseCheckNetworkSettings;
            _page.ShowBannerMessage(string.Format(line1, Environment.NewLine), Strings.PleaseCheckNetworkSettings,
                                    Color.Red);
        }

        private bool IsNetworkCheckMessageBeingShown()
        {
            return IsBannerMessageInit() && IsBannerLinkText(Strings.PleaseCheckNetworkSettings);
        }

        /// <summary>
        /// False until the page has shown a first banner; the link checks rely on this to avoid
        /// reading a link from no banner.
        /// </summary>
        private bool IsBannerMessageInit()
        {
            return _page.BannerMessageWithLink != null;
        }
        #endregion

        #region Bad Folder
        private void DisplayFileNotFoundMessage()
        {
            // The empty second text means this banner has no link to act on.
            _page.ShowBannerMessage(string.Format(Strings.FolderDoesNotExistsBannerMessage, Environment.NewLine), string.Empty,
                                                  Color.Red);
        }
        #endregion

        #region InsufficientPermission
        /// <summary>
        /// Skipped when a permission banner is already shown. For network paths the link is left
        /// empty, so no link to open the folder in Explorer is offered there.
        /// </summary>
        private void ShowInsufficientPermissionsInUserSelectedFolder()
        {
            if (IsInsufficientPermissionMessageBeingShown())
                return;
            string line2 = Strings.PleaseCheckFolderPermissions;
            if (_folderValidator.IsNetworkPath(_page.BackupDirectory))
                line2 = string.Empty;
            string line1Message = Strings.FolderNotAccessiblePleaseCheckFolderPermissions;
            _page.ShowBannerMessage( string.Format(line1Message, Environment.NewLine), line2,  Color.Red);
        }

        private bool IsInsufficientPermissionMessageBeingShown()
        {
            return IsBannerMessageInit() && IsBannerLinkText(Strings.PleaseCheckFolderPermissions);
        }

        #endregion

        #endregion

        #region Backup Location Lost Focus Event Handler Logic
        /// <summary>
        /// Handles the location box losing focus. An emptied box gets the previous location back; a
        /// changed location is trimmed, committed and reloaded after validation.
        /// </summary>
        public void BackupLocationLeave()
        {
            // Raised before the text is trimmed or checked, so listeners see every focus loss.
            _page.RaiseBackupLocationLeaveEvent();
            TrimBackupLocation();
            if (string.IsNullOrEmpty(_page.BackupDirectory))
            {
                RestorePreviousDirectory();
                return;
            }
            // An unchanged location keeps the list, so search results are not replaced.
            if (!LocationChanged())
                return;
            // The location is committed before validation, so a failing location still counts as
            // unchanged on the next focus loss and is not validated twice.
            HideLocationColumnIfPresent();
            UpdatePreviousBackupLocation();
            _page.RemoveAllBackupFiles();
            if (ValidateIfAccessinfUserSelectedPath())
                ShowAllBackupFilePresentInDirectory();
        }

        private bool LocationChanged()
        {
            return string.CompareOrdinal(_previousBackupDirectory, _page.BackupDirectory) != 0;
        }

        private void RestorePreviousDirectory()
        {
            _page.BackupDirectory = _previousBackupDirectory;
        }
        #endregion

        #region Search clicked
        /// <summary>
        /// Clears any list error before starting; results arrive through the searcher's events.
        /// </summary>
        public void SearchClicked()
        {
            _page.ClearErrorProvider();
            SearchBackupFiles();
        }

        private void SearchBackupFiles()
        {
            _backupFileSearcher.Search(Strings.CommanderFtpLiteBackFilePattern);
        }

        #endregion

        #region Page Validation
        /// <summary>
        /// Returns whether the wizard may continue. In order: an uncommitted edit is reverted, a
        /// file must be selected, the folder must be accessible, the file must still exist, the
        /// folder is checked once more, then file read access; only then is the selection stored.
        /// </summary>
        public bool ValidatePage()
        {
            _page.ClearErrorProvider();
            // Reverting the edit makes the checks below run against the folder the list was built
            // from.
            if (LocationChanged())
                RestorePreviousDirectory();
            if (!ValidateFileSelected())
            {
                ShowNoFileSelectedErrorMessage();
                return false;
            }
            // Taken before folder validation, since that validation can rewrite the location shown
            // on the page.
            string selectedBackupFileFullPath = _page.GetBackupFileFullPath();
            if (!ValidateIfAccessinfUserSelectedPath())
            {
                _page.RemoveAllBackupFiles();
                _page.FocusBackupFolderLocation();
                return false;
            }
            // A missing file means the list is stale, so it is reloaded after the warning.
            if (!File.Exists(selectedBackupFileFullPath))
            {
                ShowFileNotExistsMessage();
                TryReloadingFiles();
                return false;
            }
            if (!ValidateFolderAccess())
            {
                ShowFolderAccessErrorMessage();
                return false;
            }
            if (!HasFileReadAccess())
            {
                ShowFileReadErrorMessage();
                return false;
            }
            // The selected file's full name is handed to the rest of the wizard only after every
            // check above has passed.
            ImportWizardData.BackupFileFullName = _page.SelectedBackupFileFullName;
            return true;
        }

        private void ShowFileNotExistsMessage()
        {
            string messageToShow = string.Format("{0}{1}{2} {3}", Strings.FileNotFound, Environment.NewLine,
                                          Strings.FileMayHaveBeenDeletedRenamedOrMoved, Strings.PleaseSelectADifferentFileFromTheList);
            _page.ShowOkMessageBox(messageToShow, Strings.FileNotFound2, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Rebuilds the list after a selected file vanished. If the current folder fails
        /// validation, it falls back to the default backup folder, creating it when missing;
        /// creating it ends the reload because the new folder holds no files.
        /// </summary>
        private void TryReloadingFiles()
        {
            _page.RemoveAllBackupFiles();
            if (!ValidateIfAccessinfUserSelectedPath())
            {
                string defaultPath = GetDefaultBackupDirectory();
                // Checked through Directory.Exists directly, not through the injected directory
                // utilities used elsewhere.
                if (!Directory.Exists(defaultPath))
                {
                    TryCreatingDefaultDirectoryFile();
                    return;
                }
                // Switches the page to the default folder without committing it to
                // _previousBackupDirectory.
                SetPathOfValidatedFolder(defaultPath);
            }
            ShowAllBackupFilePresentInDirectory();
        }

        private bool ValidateFileSelected()
        {
            return _page.SelectedBackupFilesCount > 0;
        }

        private void ShowNoFileSelectedErrorMessage()
        {
            _page.ShowErrorProviderForBackupFilesListview(Strings.PleaseSelectAtLeastOneBackupFileToImport);
        }

        private bool ValidateFolderAccess()
        {
            DirectoryValidationResultType result = ValidateFolder(_page.BackupDirectory);
            return IsFolderFound(result) || IsReadPermissionAvailableForUserSelectedFolder(result);
        }

        /// <summary>
        /// Drops the list and points the user to a search instead, since the folder can no longer
        /// be read.
        /// </summary>
        private void ShowFolderAccessErrorMessage()
        {
            _page.RaisePageStatusChangedEvent(PageStatus.Filled);
            _page.RemoveAllBackupFiles();
            _page.ShowBannerMessage(string.Format(Strings.FolderNotAccessible, Environment.NewLine), Strings.UseSearch,
                                    SystemColors.GrayText);
            _page.FocusBackupFolderLocation();
        }

        private bool HasFileReadAccess()
        {
            return _fileValidator.HasReadAccessToFile(_page.SelectedBackupFileFullName);
        }

        private void ShowFileReadErrorMessage()
        {
            string userMessage = string.Format(Strings.YouDoNotHaveEnoughPermissionsToAccessThisFile,
                                               Environment.NewLine);
            _page.ShowOkMessageBox(userMessage, Strings.AccessDenied, MessageBoxIcon.Warning);
        }
        #endregion

        #region Backup File Selection Changed
        public void BackupLocationTextChanged()
        {
            _page.ClearErrorProvider();
        }

        /// <summary>
        /// Selecting a file, including a search hit in another folder, moves the location to that
        /// file's folder and commits it, so the next focus loss sees no change and keeps the
        /// current list.
        /// </summary>
        public void BackupFileSelectionChanged()
        {
            _page.ClearErrorProvider();
            if (_page.SelectedBackupFilesCount > 0)
            {
                _page.BackupDirectory = _page.GetSelectedBackupFilePath();
                _previousBackupDirectory = _page.BackupDirectory;
            }
        }
        #endregion

        #region Misc Event handlers
        public void BackupFileDoubleClicked()
        {
            _page.RaiseBackupFileDoubleClickedEvent();
        }
        public void BackupLocationEnter()
        {
            _page.RaiseBackupLocationEnterEvent();
        }
        /// <summary>
        /// Escape only raises the event. Enter commits and reloads like a focus loss but without
        /// the change check, so it always reloads; an empty box is left empty rather than restored.
        /// </summary>
        public void BackupLocationKeyDown(Keys key)
        {
            if (key == Keys.Escape)
                _page.RaiseBackupLocationEscapeKeyDownEvent();
            if (key == Keys.Enter)
            {
                TrimBackupLocation();
                if (string.IsNullOrEmpty(_page.BackupDirectory))
                    return;
                HideLocationColumnIfPresent();
                UpdatePreviousBackupLocation();
                _page.RemoveAllBackupFiles();
                if (ValidateIfAccessinfUserSelectedPath())
                    ShowAllBackupFilePresentInDirectory();
            }
        }

        /// <summary>
        /// Drops surrounding whitespace and then trailing dots, e.g. "  C:\Backups.. " becomes
        /// "C:\Backups"; the page text must not be null here.
        /// </summary>
        private void TrimBackupLocation()
        {
            _page.BackupDirectory = _page.BackupDirectory.Trim().TrimEnd('.');
        }

        /// <summary>
        /// Status follows the list: any entries make the page Valid, an empty list leaves it
        /// Filled.
        /// </summary>
        public void PageShown()
        {
            _page.FocusBackupFilesListView();
            _page.RaisePageStatusChangedEvent(_page.BackupFilesCount > 0 ? PageStatus.Valid : PageStatus.Filled);
        }
        #endregion

        #region BackFileSearch Event Handlers
        private void Initialize(IBackupFileSearcher backupFileSearcher)
        {
            InitializeBackupFileSearchObject(backupFileSearcher);
        }

        private void InitializeBackupFileSearchObject(IBackupFileSearcher backupFileSearcher)
        {
            _backupFileSearcher = backupFileSearcher;
            _backupFileSearcher.FileFound += BackupFileSearcher_FileFound;
            _backupFileSearcher.SearchStarted += BackupFileSearcher_SearchStarted;
            _backupFileSearcher.SearchCompleted += BackupFilesSearcher_SearchCompleted;
        }

        private void BackupFileSearcher_FileFound(object sender, FileFoundEventArgs e)
        {
            _backupFiles.Add(e.FileName);
        }

        /// <summary>
        /// Name column share of the usable width. With a list width of 545, the usable width is
        /// 520, giving 208 here and 312 for the location column.
        /// </summary>
        private int GetOnlyFilePathFieldWidth()
        {
            return (int)(GetBackupFileListViewAvailableWidth() * 0.40);
        }

        private int GetBackupFileListViewAvailableWidth()
        {
            // Subtracts a fixed 25 from the list width before it is split between the columns.
            return _page.BackupFileListviewWidth - 25;
        }

        private int GetFilePathListWidth()
        {
            return (int)(GetBackupFileListViewAvailableWidth() * 0.60);
        }

        private void BackupFileSearcher_SearchStarted(object sender, EventArgs e)
        {
            // A new list per search, so earlier hits never mix with new ones.
            _backupFiles = new List<string>();
        }

        /// <summary>
        /// With no hits, only a message box is shown and the current list and status stay as they
        /// were.
        /// </summary>
        private void BackupFilesSearcher_SearchCompleted(object sender, EventArgs e)
        {
            if (_backupFiles.Count == 0)
            {
                new OkMsgBox(Strings.NoBackupFileFound, Strings.FileNotFound, MessageBoxIcon.Information).ShowDialog();
                return;
            }
            DisplayResults();
            _page.RaisePageStatusChangedEvent(PageStatus.Valid);
        }

        /// <summary>
        /// Replaces the list with the collected hits, adding the location column first because hits
        /// can come from different folders, then selects the first hit.
        /// </summary>
        private void DisplayResults()
        {
            _page.RemoveAllBackupFiles();
            if (!_page.IsLocationColumnAdded) 
                AddLocationColumn();
            foreach (string backupFile in _backupFiles)
                _page.AddBackupFile(Path.GetFileNameWithoutExtension(backupFile), Path.GetDirectoryName(backupFile), backupFile);
            _page.SelectFirstBackupFile();
        }

        private void AddLocationColumn()
        {
            // The name column is narrowed before the location column is added, so the two shares
            // fit the usable width together.
            _page.BackupFilesColumnWidth = GetOnlyFilePathFieldWidth();
            _page.AddLocationColumn(Strings.Location, GetFilePathListWidth());
        }
        #endregion

        /// <summary>
        /// Detaches the three handlers subscribed in InitializeBackupFileSearchObject when the
        /// object is finalized.
        /// </summary>
        ~BackupFilesRetrieverPageLogic()
        {
            _backupFileSearcher.FileFound -= BackupFileSearcher_FileFound;
            _backupFileSearcher.SearchStarted -= BackupFileSearcher_SearchStarted;
            _backupFileSearcher.SearchCompleted -= BackupFilesSearcher_SearchCompleted;
        }
    }
}
