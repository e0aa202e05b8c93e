/*
 * Lets the user choose where connection profiles are exported, what the export file is called and
 * which profiles go into it, as one page of the export wizard. The constructor fills the folder
 * box from the saved backup location and the file name box from a default name, then adds one
 * checked list item per profile, with the profile kept in the item's Tag. ValidatePage runs the
 * checks in a fixed order, puts any error icon beside the control at fault, and saves the folder
 * back to the settings only when every check passes. GetPageData then copies the two text boxes
 * and the checked profiles into the shared page data object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DSUtilities;
using DSUtilities.Controls;
using DSUtilities.Controls.DSListView;
using DSUtilities.Controls.FolderBrowserDialogEx;
using DSUtilities.CustomMessageBox;
using DSUtilities.IO;

using FtpManagerLite.ConnectionProfileManager.ExportProfiles;
using FtpManagerLite.StringResources;

using FtpTransferCore.ClientSettings;

using TransferProfiles;

using AfmDatabaseLayer;

using BackupRestore;
using ExportOptionsModels;

namespace ProfileExportPages
{
	internal sealed class ExportFolderPage : DSUtilities.Templates.Wizard.Page
	{
		#region "Private Read Only Variables"

		/// <summary>
		/// Created once in the constructor. GetPageData overwrites its fields on every call and
		/// returns this same instance.
		/// </summary>
		private readonly IBackupRestorePageData exportWizardPageData;
		private readonly DSUtilities.Templates.Wizard.IPageNavigator iPageNavigator;

		#endregion

		#region "Private Variable"

		/// <summary>
		/// Last folder that passed ValidateLocation after a browse, or the saved setting at start.
		/// Leaving the folder box empty restores it, and a cancelled browse dialog returns it.
		/// </summary>
		private string _lastLocation;

		#endregion

		#region "Designer Variables"

		private IContainer components;
		private Label _lblExportFileName;
		private Label _lblBackupFolderPath;
		private PathTextBox _txtBackupFolderPath;
		private Button _lnkBrowse;
		private Label _lblSelectedConnectionProfiles;
		private DSListView _selectAllCheckboxListView;
		private ColumnHeader _columnHeaderName;
		private ColumnHeader _columnHeaderProfile;
		private ColumnHeader _columnHeaderDetails;
		private PathTextBox _txtExportFileName;
		/// <summary>
		/// Shows an error icon beside a control. ShowMessageBox and HideMessageBox use it, not
		/// dialog boxes, and each TextChanged or ItemChecked handler clears only its own control's
		/// error.
		/// </summary>
		private ErrorProviderEx _ep;
		private LinkLabel _lnkHelpGuide;

		#endregion

		#region "Constructor"

		public ExportFolderPage(DSUtilities.Templates.Wizard.IPageNavigator pageNavigator)
		{
			InitializeComponent();
			// InitializeComponent must run first, because this reads the column widths and list
			// width that the designer code applies from resources.
			FitConnectionListView();
			exportWizardPageData = new ExportOptionsPageData();
			iPageNavigator = pageNavigator;
			// Overrides the designer's MultiSelect = false, since InitializeComponent has already
			// run.
			_selectAllCheckboxListView.MultiSelect = true;
			_columnHeaderName.ImageIndex = 0;

			// The folder box and the fallback location start from the same saved setting, which
			// ValidatePage writes back once the page passes.
			this._lastLocation = _txtBackupFolderPath.Text = ApplicationSettingsManager.Instance.ApplicationSettings.BackupFolderLocation;
			_txtExportFileName.Text = GetDefaultExportFileName();

            // Every profile is added checked. With no profiles the list stays empty, and
            // ValidatePage then fails at the selection check.
            PopulateProfileListView();

		}

        private void FitConnectionListView()
        {
            // Here 4 was subtracted to prevent the Horizontal Scroll Bar from appearing.
            int columnWidth = (_selectAllCheckboxListView.Width - _selectAllCheckboxListView.Columns[0].Width - 4) / 2;
            // Set width of two columns to equally divided col width.
            _selectAllCheckboxListView.Columns[1].Width = _selectAllCheckboxListView.Columns[2].Width = columnWidth;
        }

        private static string GetDefaultExportFileName()
        {
            // The default name comes from the file validator, built from the resource string, and
            // is also restored when the name box is left empty.
            return IOFactory.Instance.CreateFileValidator()
                                .GetDefaultFileName(Strings.DefaultExportFileName);
        }

        private void PopulateProfileListView()
        {
            IEnumerable<ITransferProfile> connectionProfiles = ProfileManager.Instance.TransferProfiles;
            // Items are made and added one at a time, in the order ProfileManager lists its
            // profiles.
            foreach (ListViewItem connectionProfile in (from profile in connectionProfiles select MakeExportableProfileListViewItem(profile))
                )
            {
                _selectAllCheckboxListView.Items.Add(connectionProfile);
            }
        }

        /// <summary>
        /// Returns a list view item for the provided connection profile.
        /// </summary>
		private static ListViewItem MakeExportableProfileListViewItem(ITransferProfile connectionProfile)
		{
			// Column 0 gets empty text and a header image. The Tag holds the profile that
			// GetPageData reads back from each checked item.
			ListViewItem item = new ListViewItem(string.Empty) { Tag = connectionProfile };
			item.SubItems.Add(connectionProfile.Name);
			item.SubItems.Add(GetExportListViewItemText(connectionProfile));
			// Items start checked, so by default the whole set is exported.
			item.Checked = true;
			item.ToolTipText = connectionProfile.Name;
			return item;
		}

        /// <summary>
        /// Returns connection details text for listing in export wizard listing
        /// based on type of the connection.
        /// </summary>
        private static string GetExportListViewItemText(ITransferProfile connectionProfile)
		{
            //Local to Local connection.
            if (connectionProfile.LeftFileManagerSettings is LocalClientSettings &&
                connectionProfile.RightFileManagerSettings is LocalClientSettings)
            {
                // The checks run in order and the first match wins. This branch uses the current
                // culture, while the others pass InvariantCulture.
                return string.Format(Strings.LocalFileSystem
                    , Strings.To);
            }
            //FTP to FTP connection.
            else if (connectionProfile.LeftFileManagerSettings is FtpClientSettings &&
                connectionProfile.RightFileManagerSettings is FtpClientSettings)
            {
                return string.Format(CultureInfo.InvariantCulture, Strings.FtpServer,
                           (connectionProfile.LeftFileManagerSettings as FtpClientSettings).FtpConnectionSettings.Host,
                           Strings.To,
                           (connectionProfile.RightFileManagerSettings as FtpClientSettings).FtpConnectionSettings.Host);
            }
            //Local to Mobile connection.
            else if (IsLocalToMobileConnectionProfile(connectionProfile))
            {
                // Local-to-mobile is tested before local-to-FTP, so a right side of
                // MobileClientSettings gets the phone storage text even if a later test would also
                // match.
                return string.Format(CultureInfo.InvariantCulture, Strings.PhoneStorageMobileRouter, Strings.To,
                    GetMobileDeviceNameFromConnectionSettings((MobileClientSettings)connectionProfile.RightFileManagerSettings));
            }
            //Local to FTP connection.
            else if (connectionProfile.LeftFileManagerSettings is LocalClientSettings &&
                connectionProfile.RightFileManagerSettings is FtpClientSettings)
            {
                return string.Format(CultureInfo.InvariantCulture, Strings.PhoneStorageFtpServer, Strings.To,
                           (connectionProfile.RightFileManagerSettings as FtpClientSettings).FtpConnectionSettings.Host);
            }
            //FTP to Local connection.
            else
            {
                // Any pair not matched above ends up here. This branch reads the left settings
                // through "as FtpClientSettings", so a left side of another type gives null and
                // the Host access throws.
                return string.Format(CultureInfo.InvariantCulture, Strings.FtpServerPhoneStorage,
                    (connectionProfile.LeftFileManagerSettings as FtpClientSettings).FtpConnectionSettings.Host, Strings.To);
            }
		}

        /// <summary>
        /// Returns true if left settings is Local Client Settings and 
        /// right settings is Mobile Client Settings.
        /// </summary>
        private static bool IsLocalToMobileConnectionProfile(ITransferProfile connectionProfile)
		{
            return (connectionProfile.LeftFileManagerSettings is LocalClientSettings && connectionProfile.RightFileManagerSettings is MobileClientSettings);
		}

        /// <summary>
        /// Returns device name extracted from connection settings.
        /// </summary>
        private static string GetMobileDeviceNameFromConnectionSettings(MobileClientSettings clientSettings)
        {
            // The direct cast throws InvalidCastException if the connection settings are not
            // MobileConnectionSettings. The ID is shown as the device name.
            MobileConnectionSettings connectionSettings = (MobileConnectionSettings)clientSettings.FtpConnectionSettings;
            return connectionSettings.ID;
        }
		#endregion

		#region "Public Override Function"

		public override DSUtilities.Templates.Wizard.IPageNavigator PageNavigator { get { return iPageNavigator; } }
		/// <summary>
		/// Checks run from cheapest to most involved, and the first failure stops the rest, so at
		/// most one error icon is set per call.
		/// </summary>
		public override bool ValidatePage()
		{
			// Clears every error icon left from an earlier attempt before the checks run again.
			HideMessageBox();
			if (!ValidateLocation())
				return false;

			// Uses the folder text that ValidateLocation may just have replaced with the
			// validator's normalized path.
			if (IsDiskFull(this._txtBackupFolderPath.Text))
			{
				ShowMessageBox(this._txtBackupFolderPath, Strings.FolderPathValidationLowDiskSpace);
				this._txtBackupFolderPath.Focus();
				return false;
			}

			if (_selectAllCheckboxListView.CheckedItems.Count == 0)
			{
				ShowMessageBox(_lblSelectedConnectionProfiles, Strings.PleaseSelecAtLeastOneConnectionProfileToExport);
				_selectAllCheckboxListView.Focus();
				return false;
			}

			// The file name is tested with the fixed ".afmp" extension added, in the folder that
			// was just validated.
			if (File.Exists(Path.Combine(this._txtBackupFolderPath.Text, this._txtExportFileName.Text + ".afmp")))
			{
				string messageText = string.Format(CultureInfo.InvariantCulture, Strings.FileAlreadyExistMessage, this._txtExportFileName.Text, ".afmp");

				YesNoMsgBox msgBox = new YesNoMsgBox(messageText, Strings.FileAlreadyExistsCaption, MessageBoxIcon.Asterisk);

				using (msgBox)
				{
					// Only an explicit No stops the page. Any other result accepts overwriting the
					// existing file.
					if (msgBox.ShowDialog() == CustomDialogResult.No)
					{
						this._txtExportFileName.Focus();
						return false;
					}
				}
			}
			
			// Persisted only after every check has passed, so a folder that failed validation
			// never becomes the saved default.
			ApplicationSettingsManager.Instance.ApplicationSettings.BackupFolderLocation = this._txtBackupFolderPath.Text;
			return true;
		}
		
        /// <summary>
        /// Hides error messages if displayed.
        /// </summary>
        private void HideMessageBox()
        {
            _ep.Clear();
        }

        /// <summary>
        /// Displays error message for provided Control.
        /// </summary>
        private void ShowMessageBox(Control control, string errorMessage)
        {
            _ep.SetError(control, errorMessage);
        }
        
        /// <summary>
        /// Returns true if backup location supplied is valid.
        /// </summary>
        private bool ValidateLocation()
        {
            // The file name is checked before the folder, so a bad name is reported first and the
            // folder validator never runs.
            if (!ValidateExportFileName())
            {
                return false;
            }

            IDirectoryValidator folderValidator = IOFactory.Instance.CreateDirectoryValidator();

            // The trimmed text is validated, and the result is applied by
            // UpdatePageForBackupFolderPathValidationResult.
            DirectoryValidationResult backupFolderPathValidationResult = folderValidator.Validate(_txtBackupFolderPath.Text.Trim(), true, true);

            // Selects the folder text whatever the result, so a failing path is highlighted when
            // focus returns to the box.
            this._txtBackupFolderPath.SelectAll();


            return UpdatePageForBackupFolderPathValidationResult(backupFolderPathValidationResult
                    , folderValidator);
        }

        /// <summary>
        /// Returns true if file name is valid.
        /// </summary>
        private bool ValidateExportFileName()
        {
            // Only reserved keywords are rejected here. An empty name cannot reach this point
            // through the UI, because leaving the box restores the default name.
            if (DSUtilities.RegularExpressionValidator.ContainsReservedKeyword(_txtExportFileName.Text))
            {
                ShowMessageBox(_txtExportFileName, Strings.ExportWizardPage_FileNameIsNotValid);
                _txtExportFileName.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Updates the page based upon the backup folder path validation result.
        /// </summary>
        /// <param name="backupFolderPathValidationResult">The path validation result.</param>
        /// <param name="folderValidator">The object which conducted the validation.</param>
        /// <returns>Returns true if the contents of the backup folder path textbox is valid, false otherwise.</returns>
        private bool UpdatePageForBackupFolderPathValidationResult(DirectoryValidationResult backupFolderPathValidationResult
                , IDirectoryValidator folderValidator)
        {
            if (IsBackupFolderPathValid(backupFolderPathValidationResult, folderValidator))
            {
                // On success the box gets the validator's FolderPath, which can differ from what
                // was typed. This raises TextChanged, which clears that box's error icon.
                _txtBackupFolderPath.Text = backupFolderPathValidationResult.FolderPath;
                return true;
            }

            // The validator's own error message is shown as given.
            this.ShowMessageBox(this._txtBackupFolderPath, backupFolderPathValidationResult.ErrorMessage);
            this._txtBackupFolderPath.Focus();
            return false;
        }

        /// <summary>
        /// Returns whether or not backup folder path is valid.
        /// </summary>
        /// <param name="backupFolderPathValidationResult">The path validation result.</param>
        /// <param name="folderValidator">The object which conducted the validation.</param>
        private static bool IsBackupFolderPathValid(DirectoryValidationResult backupFolderPathValidationResult, IDirectoryValidator folderValidator)
        {
            // A path passes if the validator reports Successful, or if the fallback in
            // IsBackupFolderPathCorrect holds.
            return backupFolderPathValidationResult.DirectoryValidationResultType == DirectoryValidationResultType.Successful ||
                   IsBackupFolderPathCorrect(backupFolderPathValidationResult, folderValidator);
        }

        /// <summary>
        /// Returns true if back up folder path is correct.
        /// </summary>
        private static bool IsBackupFolderPathCorrect(DirectoryValidationResult backupFolderPathValidationResult, IDirectoryValidator folderValidator)
        {
            // All three must hold: result type CanBeCreatedButMorethan2SubLevels, a network path,
            // and read permission on that folder. A local path with the same result type fails.
            return IsPathTwoSecondaryLevelsWide(backupFolderPathValidationResult) && IsPathNetworkPath(backupFolderPathValidationResult.FolderPath)
                && folderValidator.IsReadPermissionAvailable(backupFolderPathValidationResult.FolderPath);
        }

        /// <summary>
        /// Returns true if back up folder path is 2 second level folders wide.
        /// </summary>
        private static bool IsPathTwoSecondaryLevelsWide(DirectoryValidationResult backupFolderPathValidationResult)
        {
            return backupFolderPathValidationResult.DirectoryValidationResultType == DirectoryValidationResultType.CanBeCreatedButMorethan2SubLevels;
        }
        
        /// <summary>
        /// Returns true if provided path is network path.
        /// </summary>
		private static bool IsPathNetworkPath(string backupFolderPath)
		{
			// Delegates to the native helper in FtpTransferCore.NativeMethods. The result is
			// passed through unchanged.
			return FtpTransferCore.NativeMethods.PathIsNetworkPath(backupFolderPath);
		}

        /// <summary>
        /// Returns true if disk selected is full.
        /// </summary>
		private static bool IsDiskFull(string backupFolderPath)
		{
			IDirectoryValidator directoryValidator = IOFactory.Instance.CreateDirectoryValidator();

			// Free space is read for the path's root, so every folder on the same volume gets the
			// same answer.
			ulong diskSpace = directoryValidator.GetFreeDiskSpace(Path.GetPathRoot(backupFolderPath));

            //1048576uL == 1MB
			if (diskSpace <= 1048576uL)
			{
				return true;
			}

			return false;
		}
		public override DSUtilities.Templates.Wizard.IPageData GetPageData()
		{
			exportWizardPageData.BackupFileName = this._txtExportFileName.Text;
			exportWizardPageData.BackupLocation = this._txtBackupFolderPath.Text;

            // A new list is built on each call, so calling GetPageData again does not add
            // duplicates. The order follows CheckedItems.
            exportWizardPageData.SelectedProfiles = new List<ITransferProfile>();
            foreach (ListViewItem profileItem in this._selectAllCheckboxListView.CheckedItems)
            {
                exportWizardPageData.SelectedProfiles.Add(profileItem.Tag as ITransferProfile);
            }

			return exportWizardPageData;
		}

		#endregion

		#region "Override Function"

		protected override void OnPageHidden()
		{
			// Removes error icons so they are not still showing when the user comes back to this
			// page.
			HideMessageBox();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		
		#region "Control Event Handlers"

        /// <summary>
        /// Invokes when _lnkBrowse Browse button is clicked.
        /// </summary>
		private void LnkBrowseLocation_LinkClicked(object sender, EventArgs e)
		{
			// A cancelled dialog gives back _lastLocation, so the steps below then write that
			// location into the box and validate it again.
			string selectedFolderPath = GetUserSelectedFolderPath();

			// Returns early only when no location has been chosen and _lastLocation is also null
			// or empty.
			if (string.IsNullOrEmpty(selectedFolderPath))
			{
				return;
			}

			// Too long a path is rejected before it reaches the text box, so the box keeps its
			// earlier value.
			if (IsBackupFolderPathLengthGreaterTanAllowedCharacters(selectedFolderPath))
			{
				ShowBackupFolderPathTooLongMessageBox();
				_lnkBrowse.Focus();
				return;
			}

            this._txtBackupFolderPath.Text = selectedFolderPath;

            // _lastLocation moves forward only when the new folder passes validation. A failed
            // folder stays in the box with its error icon.
            if (ValidateLocation())
            {
                _lastLocation = this._txtBackupFolderPath.Text;
            }
		}
        
        /// <summary>
        /// Returns user selected folder path.
        /// </summary>
        private string GetUserSelectedFolderPath()
        {
            // MaxLength 180 matches the limit in
            // IsBackupFolderPathLengthGreaterTanAllowedCharacters and in the too-long message.
            FolderBrowserDialogEx folderBrowser = new FolderBrowserDialogEx
            {
                SelectedPath = this._txtBackupFolderPath.Text,
                Description = Strings.SelectFolderToSaveBackup,
                MaxLength = 180
            };
            DialogResult result = folderBrowser.ShowDialog();
            if (result != DialogResult.OK)
                return _lastLocation;

            return folderBrowser.SelectedPath;
        }
        
        /// <summary>
        /// Returns true if selected back up folder path is greater than allowed number of characters.
        /// </summary>
        private static bool IsBackupFolderPathLengthGreaterTanAllowedCharacters(string selectedFolderPath)
        {
            // True if the validator reports the over-180 result or the raw length is over 180. A
            // 181-character path is rejected and one of exactly 180 passes the length test. This
            // Validate call uses the two-argument form.
            return (IOFactory.Instance.CreateDirectoryValidator().Validate(selectedFolderPath, true).DirectoryValidationResultType == DirectoryValidationResultType.CanBeCreatedButMoreThan180Charaters)
                || (selectedFolderPath.Length > 180);
        }

        /// <summary>
        /// Shows a message box informing that back up folder path is too long.
        /// </summary>
        private static void ShowBackupFolderPathTooLongMessageBox()
        {
            int maxPathLength = 180;

            // The limit and a line break are passed into the resource format string as arguments 0
            // and 1.
            string messageText = string.Format(Strings.FolderPathMustBeLessThanNCharacters,
                                      maxPathLength, Environment.NewLine);

            OkMsgBox msgBox = new OkMsgBox(messageText, Strings.MaximumLimitExceeded,
                                MessageBoxIcon.Asterisk);
            msgBox.ShowDialog();
        }
        
        /// <summary>
        /// Invokes when txtExportFileName text changed.
        /// </summary>
		private void TxtExportFileName_TextChanged(object sender, EventArgs e)
		{
            ClearErrorProvider(_txtExportFileName);
		}

        /// <summary>
        /// Clears the the error indicided by error provider component.
        /// </summary>
        private void ClearErrorProvider(Control control)
        {
            _ep.RemoveError(control);
        }

        /// <summary>
        /// Invokes when txtExportFileName leave.
        /// </summary>
		private void TxtExportFileName_Leave(object sender, EventArgs e)
		{
			//After leaving if text property text is empty set text as default export file name.
			this._txtExportFileName.Text = this._txtExportFileName.Text.Trim();
			// Text that is only whitespace becomes empty after trimming, so it also gets the
			// default name.
			if (string.IsNullOrEmpty(this._txtExportFileName.Text))
			{
                this._txtExportFileName.Text = GetDefaultExportFileName();
			}
        }
        
        /// <summary>
        /// Invokes when txtBackupFolderPath text changed.
        /// </summary>
		private void TxtBackupFolderPath_TextChanged(object sender, EventArgs e)
		{
            ClearErrorProvider(_txtBackupFolderPath);
		}

        /// <summary>
        /// Invokes when txtBackupFolderPath is entered.
        /// </summary>
        private void TxtBackupFolderPath_Enter(object sender, EventArgs e)
		{
			// Disables the wizard's close button while the folder box has focus, and the Leave
			// handler enables it again. Nothing happens if the parent form is not an ExportWizard.
			SetWizardCloseButtonEnabled(false);
		}

        /// <summary>
        /// Invokes when txtBackupFolderPath leaves.
        /// </summary>
		private void TxtBackupFolderPath_Leave(object sender, EventArgs e)
		{
			//After leaving if text property text is empty set text as last location.
			this._txtBackupFolderPath.Text = this._txtBackupFolderPath.Text.Trim();
			// A blank folder is never left in the box. It reverts to _lastLocation, which is the
			// saved setting until a browse passes validation.
			if (string.IsNullOrEmpty(this._txtBackupFolderPath.Text))
			{
                this._txtBackupFolderPath.Text = this._lastLocation;
			}

			SetWizardCloseButtonEnabled(true);
		}

        /// <summary>
        /// Enables or disables the close button of the parent wizard.
        /// </summary>
        private void SetWizardCloseButtonEnabled(bool enabled)
        {
			// ParentForm is null or a different form when the page is hosted elsewhere, and in
			// that case the call does nothing.
			ExportWizard wizard = ParentForm as ExportWizard;
			if (wizard != null)
			{
				wizard.CloseButtonEnabled = enabled;
			}
        }
        
        /// <summary>
        /// Invokes when txtBackupFolderPath KeyDown.
        /// </summary>
        private void TxtBackupFolderPath_KeyDown(object sender, KeyEventArgs e)
		{
			// Only Escape is handled here. Other keys reach the text box as usual.
			if (e.KeyCode != Keys.Escape)
			{
				return;
			}

			ExportWizard wizard = ParentForm as ExportWizard;
			if (wizard != null)
			{
				// Closes the wizard directly from the folder box, without going through the page's
				// validation.
				wizard.Close();
			}
        }
        
        /// <summary>
        /// Invokes when _lnkHelpGuide Help Guide link label/link is clicked. 
        /// </summary>
		private void LnkHelpGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ProductServices.Instance.ShowHelpGuide(ApplicationConstants.HELP_SECTION_BACKUP_CONNECTION_PROFILES);
		}

        /// <summary>
        /// Invokes when any item in selectAllListView is checked or unchecked.
        /// </summary>
		private void SelectAllListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Any check change clears the "select at least one" error icon, even when the last
            // item is being unchecked.
            ClearErrorProvider(_lblSelectedConnectionProfiles);
        }
        #endregion

		#region "Designer Generated Code"

		/// <summary>
		/// The column order here (name image, profile, details) matches the item and two subitems
		/// made in MakeExportableProfileListViewItem. All event handlers in this page are wired up
		/// here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportFolderPage));
			this._lblExportFileName = new Label();
			this._lblBackupFolderPath = new Label();
			this._lnkBrowse = new Button();
			this._lblSelectedConnectionProfiles = new Label();
			this._ep = new ErrorProviderEx(this.components);
			this._lnkHelpGuide = new LinkLabel();
			this._selectAllCheckboxListView = new DSListView();
			this._columnHeaderName = new ColumnHeader();
			this._columnHeaderProfile = new ColumnHeader();
			this._columnHeaderDetails = new ColumnHeader();
			this._txtBackupFolderPath = new PathTextBox();
			this._txtExportFileName = new PathTextBox();
			((ISupportInitialize)(this._ep)).BeginInit();
			this.SuspendLayout();
			// 
			// _lblExportFileName
			// 
			resources.ApplyResources(this._lblExportFileName, "_lblExportFileName");
			this._lblExportFileName.Name = "_lblExportFileName";
			// 
			// _lblBackupFolderPath
			// 
			resources.ApplyResources(this._lblBackupFolderPath, "_lblBackupFolderPath");
			this._lblBackupFolderPath.Name = "_lblBackupFolderPath";
			// 
			// _lnkBrowse
			// 
			resources.ApplyResources(this._lnkBrowse, "_lnkBrowse");
			this._lnkBrowse.Name = "_lnkBrowse";
			this._lnkBrowse.UseVisualStyleBackColor = true;
			this._lnkBrowse.Click += new EventHandler(this.LnkBrowseLocation_LinkClicked);
			// 
			// _lblSelectedConnectionProfiles
			// 
			resources.ApplyResources(this._lblSelectedConnectionProfiles, "_lblSelectedConnectionProfiles");
			this._lblSelectedConnectionProfiles.Name = "_lblSelectedConnectionProfiles";
			// 
			// _ep
			// 
			this._ep.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
			this._ep.ContainerControl = this;
			// 
			// _lnkHelpGuide
			// 
			this._lnkHelpGuide.ActiveLinkColor = SystemColors.HotTrack;
			resources.ApplyResources(this._lnkHelpGuide, "_lnkHelpGuide");
			this._lnkHelpGuide.LinkBehavior = LinkBehavior.HoverUnderline;
			this._lnkHelpGuide.LinkColor = SystemColors.HotTrack;
			this._lnkHelpGuide.Name = "_lnkHelpGuide";
			this._lnkHelpGuide.TabStop = true;
			this._lnkHelpGuide.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LnkHelpGuide_LinkClicked);
			// 
			// _selectAllCheckboxListView
			// 
			resources.ApplyResources(this._selectAllCheckboxListView, "_selectAllCheckboxListView");
			this._selectAllCheckboxListView.BannerMessageColor = SystemColors.GrayText;
			this._selectAllCheckboxListView.BannerMessageWithLink = null;
			this._selectAllCheckboxListView.BannerTextTopAlignment = BannerTextTopAlignment.Top;
			this._selectAllCheckboxListView.BannerTextTopMargin = 20;
			this._selectAllCheckboxListView.CheckBoxes = true;
			this._selectAllCheckboxListView.Columns.AddRange(new ColumnHeader[] {
				this._columnHeaderName,
				this._columnHeaderProfile,
				this._columnHeaderDetails});
			this._selectAllCheckboxListView.ColumnSortType = ColumnsSortType.Selective;
			this._selectAllCheckboxListView.FullRowSelect = true;
			this._selectAllCheckboxListView.HeaderCheckBox = true;
			this._selectAllCheckboxListView.HideSelection = false;
			this._selectAllCheckboxListView.MultiSelect = false;
			this._selectAllCheckboxListView.Name = "_selectAllCheckboxListView";
			this._selectAllCheckboxListView.OwnerDraw = true;
			this._selectAllCheckboxListView.ShowItemToolTips = true;
			this._selectAllCheckboxListView.SortableColumns = ((List<int>)(resources.GetObject("_selectAllCheckboxListView.SortableColumns")));
			this._selectAllCheckboxListView.UseCompatibleStateImageBehavior = false;
			this._selectAllCheckboxListView.View = System.Windows.Forms.View.Details;
			this._selectAllCheckboxListView.ItemChecked += new ItemCheckedEventHandler(this.SelectAllListView_ItemChecked);
			// 
			// _columnHeaderName
			// 
			resources.ApplyResources(this._columnHeaderName, "_columnHeaderName");
			// 
			// _columnHeaderProfile
			// 
			resources.ApplyResources(this._columnHeaderProfile, "_columnHeaderProfile");
			// 
			// _columnHeaderDetails
			// 
			resources.ApplyResources(this._columnHeaderDetails, "_columnHeaderDetails");
			// 
			// _txtBackupFolderPath
			// 
			resources.ApplyResources(this._txtBackupFolderPath, "_txtBackupFolderPath");
			this._txtBackupFolderPath.AutoCompleteMode = AutoCompleteMode.Suggest;
			this._txtBackupFolderPath.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
			this._txtBackupFolderPath.Name = "_txtBackupFolderPath";
			this._txtBackupFolderPath.ShowCueBanner = true;
			this._txtBackupFolderPath.ValidationType = ValidationType.Folder;
			this._txtBackupFolderPath.TextChanged += new EventHandler(this.TxtBackupFolderPath_TextChanged);
			this._txtBackupFolderPath.Enter += new EventHandler(this.TxtBackupFolderPath_Enter);
			this._txtBackupFolderPath.KeyDown += new KeyEventHandler(this.TxtBackupFolderPath_KeyDown);
			this._txtBackupFolderPath.Leave += new EventHandler(this.TxtBackupFolderPath_Leave);
			// 
			// _txtExportFileName
			// 
			resources.ApplyResources(this._txtExportFileName, "_txtExportFileName");
			this._txtExportFileName.Name = "_txtExportFileName";
			this._txtExportFileName.ShowCueBanner = true;
			this._txtExportFileName.TextChanged += new EventHandler(this.TxtExportFileName_TextChanged);
			this._txtExportFileName.Leave += new EventHandler(this.TxtExportFileName_Leave);
			// 
			// ExportFolderPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this._lnkHelpGuide);
			this.Controls.Add(this._selectAllCheckboxListView);
			this.Controls.Add(this._lblSelectedConnectionProfiles);
			this.Controls.Add(this._lnkBrowse);
			this.Controls.Add(this._txtBackupFolderPath);
			this.Controls.Add(this._lblBackupFolderPath);
			this.Controls.Add(this._lblExportFileName);
			this.Controls.Add(this._txtExportFileName);
			this.Name = "ExportFolderPage";
			((ISupportInitialize)(this._ep)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
