/*
 * Drives a dialog that edits a transfer profile whose source is a local folder or FTP connection
 * and whose destination is a local folder, FTP connection or mobile device. Initialize loads
 * defaults into every settings control, then loads the profile's own settings into the pair of
 * controls that match its left and right settings types and brings those to the front.
 * SourceChanged and DestinationChanged later switch controls and headings, and the Enabled flag of
 * each control records the current kind of the other side. The isUserDefinedProfileName flag
 * decides whether a side change regenerates the name. OkClicked validates, checks disk space and
 * running transfers, then writes the form's values back into the same profile object and passes it
 * to the profile manager.
 */
using System;
using System.IO;
using AfmDatabaseLayer;
using DSUtilities;
using DSUtilities.CustomMessageBox;
using DSUtilities.IO;
using FtpManagerLite.ConnectionProfileManager.LocalFolderSettings;
using FtpManagerLite.StringResources;
using FtpTransferCore.ClientSettings;
using TransferProfiles;

namespace FtpManagerLite.ConnectionProfileManager.EditConnectionProfile
{
    public sealed class EditConnectionProfileLogic
    {
        /// <summary>
        /// All reads and writes of the UI go through this form; the logic keeps no copy of the
        /// settings.
        /// </summary>
        private readonly IEditConnectionProfileForm form;
        /// <summary>
        /// The profile being edited; UpdateProfile writes into this very instance, while
        /// HasModifiedProfileSettings works on a clone of it.
        /// </summary>
        private readonly ITransferProfile transferProfile;
        private readonly IProfileManager profileManager;
        private readonly IDirectoryValidator directoryValidator;
        private readonly IMessageBox messageBox;
        /// <summary>
        /// Captured before any edit, because UpdateProfile overwrites transferProfile.Name and
        /// OkClicked needs the old name to detect a rename-only change.
        /// </summary>
        private readonly string originalProfileName;
        // Set to true if user changes the name of the profile explicitly. For example: from
        // "Institute - 1" to "Office - 1". It is false when user makes any change to source or
        // destination and the textbox for profile has default content.
        private bool isUserDefinedProfileName;

        /// <summary>
        /// Only stores the dependencies; the form is not touched until Initialize is called.
        /// </summary>
        public EditConnectionProfileLogic(IEditConnectionProfileForm editConnectionProfileForm, ITransferProfile transferProfile,
            IProfileManager profileManager, IDirectoryValidator directoryValidator, IMessageBox messageBox)
        {
            this.form = editConnectionProfileForm;
            this.transferProfile = transferProfile;
            this.profileManager = profileManager;
            this.directoryValidator = directoryValidator;
            this.messageBox = messageBox;
            originalProfileName = transferProfile.Name;
        }

        /// <summary>
        /// Defaults are loaded into all controls first, so a control the profile does not use still
        /// holds usable settings if the user switches to it. A left/right pair not listed below,
        /// such as FTP to mobile device, runs no Handle method, so no control is brought forward
        /// and the heading is not set.
        /// </summary>
        public void Initialize()
        {
            form.ProfileName = transferProfile.Name;
            form.SelectProfileName();
            InitializeDefaultLocalFolderSettings();
            InitializeDefaultFtpSettings();
            form.AndroidConnectionSettingsControl.Init();
            if ((transferProfile.LeftFileManagerSettings is LocalClientSettings) &&
                (transferProfile.RightFileManagerSettings is LocalClientSettings))
            {
                HandlePCToPCConnection();
            }
            else if (IsPCToMobileDeviceConnection())
            {
                HandlePCToMobileDeviceConnection();
            }
            else if ((transferProfile.LeftFileManagerSettings is LocalClientSettings) &&
                (transferProfile.RightFileManagerSettings is FtpClientSettings))
            {
                HandlePCToFtpConnection();
            }
            else if ((transferProfile.LeftFileManagerSettings is FtpClientSettings) &&
                (transferProfile.RightFileManagerSettings is LocalClientSettings))
            {
                HandleFtpToPCConnection();
            }
            else if ((transferProfile.LeftFileManagerSettings is FtpClientSettings) &&
                (transferProfile.RightFileManagerSettings is FtpClientSettings))
            {
                HandleFtpToFtpConnection();
            }
            // Computed last because GetAutogeneratedProfileName reads the selected type indices
            // and the active controls' settings, which the Handle methods have just set; earlier
            // it would compare against the default settings.
            isUserDefinedProfileName = IsUserDefinedProfileName();
        }

        //_______________________________________________________________________________[Initialize and Connection Settings ]_________
        private void InitializeDefaultLocalFolderSettings()
        {
            // On Windows the Personal folder is the user's Documents folder, used as the default
            // source path.
            var personalDocumentsDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            form.SourceLocalFolderSettingsControl.Initialize(
                             new LocalClientSettings { CurrentWorkingDirectory = personalDocumentsDir });

            // The destination default is the user's profile folder, so the two local defaults
            // differ.
            var userProfileDir = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            form.DestinationLocalFolderSettingsControl.Initialize(
                             new LocalClientSettings { CurrentWorkingDirectory = userProfileDir });
        }

        private void InitializeDefaultFtpSettings()
        {
            form.SourceFtpConnectionSettingsControl.Init();
            form.DestinationFtpConnectionSettingsControl.Init();
        }

        /// <summary>
        /// Besides setting texts, each Handle method sets the type index that GetSource,
        /// GetDestination, the Validate methods and the Update methods read to pick a control.
        /// </summary>
        private void HandlePCToPCConnection()
        {
            form.MainHeading = Strings.PcToPCConnectionPageMainInstruction;
            form.SourceConnectionTypeIndex = (int)SourceConnectionType.LocalFolder;
            form.DestinationConnectionTypeIndex = (int)DestinationConnectionType.LocalFolder;
            form.SourceConnectionTypeText = Strings.EditConnectionProfileLogic_PCFolder1;
            form.SourceLocalFolderSettingsControl.Initialize(transferProfile.LeftFileManagerSettings);
            SetSourceLocalFolderActive();
            form.DestinationConnectionTypeText = Strings.EditConnectionProfileLogic_PCFolder2;
            form.DestinationLocalFolderSettingsControl.Initialize(transferProfile.RightFileManagerSettings);
            SetDestinationLocalFolderActive();
        }

        /// <summary>
        /// The Enabled flags set here are how SourceChanged and DestinationChanged later tell which
        /// kind the other side currently is, so they must stay in step with what is shown.
        /// </summary>
        private void SetSourceLocalFolderActive()
        {
            form.SourceLocalFolderSettingsControl.BringToFront();
            form.SourceLocalFolderSettingsControl.Enabled = true;
            form.SourceFtpConnectionSettingsControl.SendToBack();
            form.SourceFtpConnectionSettingsControl.Enabled = false;
        }

        /// <summary>
        /// The destination has three controls, so both the FTP and the mobile device controls are
        /// disabled here.
        /// </summary>
        private void SetDestinationLocalFolderActive()
        {
            form.DestinationLocalFolderSettingsControl.BringToFront();
            form.DestinationLocalFolderSettingsControl.Enabled = true;
            form.DestinationFtpConnectionSettingsControl.SendToBack();
            form.DestinationFtpConnectionSettingsControl.Enabled = false;

            form.AndroidConnectionSettingsControl.SendToBack();
            form.AndroidConnectionSettingsControl.Enabled = false;
        }

        private bool IsPCToMobileDeviceConnection()
        {
            return (transferProfile.LeftFileManagerSettings is LocalClientSettings) &&
                (transferProfile.RightFileManagerSettings is MobileClientSettings);
        }

        private void HandlePCToMobileDeviceConnection()
        {
            form.MainHeading = Strings.TransferFilesBetweenPcToMobileDevice;
            form.DisableFtpCmnuItemForSourceFolder();
            form.SourceConnectionTypeIndex = (int)SourceConnectionType.LocalFolder;
            form.SourceConnectionTypeText = Strings.EditConnectionProfileLogic_PCFolder;
            form.SourceLocalFolderSettingsControl.Initialize(transferProfile.LeftFileManagerSettings);
            SetSourceLocalFolderActive();
            form.DestinationConnectionTypeIndex = (int)DestinationConnectionType.MobileDevice;
            form.DestinationConnectionTypeText = Strings.MobileDevice;
            // The cast relies on IsPCToMobileDeviceConnection having already confirmed the right
            // side is MobileClientSettings.
            form.AndroidConnectionSettingsControl.Initialize(
                (MobileClientSettings)transferProfile.RightFileManagerSettings);
            SetMobileDeviceActive();
        }

        private void HandlePCToFtpConnection()
        {
            form.MainHeading = Strings.PCToFtpConnectionPageMainInstruction;
            form.SourceConnectionTypeIndex = (int)SourceConnectionType.LocalFolder;
            form.SourceConnectionTypeText = Strings.EditConnectionProfileLogic_PCFolder;
            form.SourceLocalFolderSettingsControl.Initialize(transferProfile.LeftFileManagerSettings);
            SetSourceLocalFolderActive();
            form.DestinationConnectionTypeIndex = (int)DestinationConnectionType.RemoteFolder;
            form.DestinationConnectionTypeText = Strings.EditConnectionProfileLogic_FTPConnection;
            form.DestinationFtpConnectionSettingsControl.Initialize(transferProfile.RightFileManagerSettings);
            SetDestinationFtpActive();
        }

        private void SetDestinationFtpActive()
        {
            form.DestinationFtpConnectionSettingsControl.BringToFront();
            form.DestinationFtpConnectionSettingsControl.Enabled = true;
            form.DestinationLocalFolderSettingsControl.SendToBack();
            form.DestinationLocalFolderSettingsControl.Enabled = false;

            form.AndroidConnectionSettingsControl.SendToBack();
            form.AndroidConnectionSettingsControl.Enabled = false;
        }

        private void HandleFtpToPCConnection()
        {
            form.MainHeading = Strings.PCToFtpConnectionPageMainInstruction;
            form.SourceConnectionTypeIndex = (int)SourceConnectionType.RemoteFolder;
            form.SourceConnectionTypeText = Strings.EditConnectionProfileLogic_FTPConnection;
            form.SourceFtpConnectionSettingsControl.Initialize(transferProfile.LeftFileManagerSettings);
            SetSourceFtpActive();
            form.DestinationConnectionTypeIndex = (int)DestinationConnectionType.LocalFolder;
            form.DestinationConnectionTypeText = Strings.EditConnectionProfileLogic_PCFolder;
            form.DestinationLocalFolderSettingsControl.Initialize(transferProfile.RightFileManagerSettings);
            SetDestinationLocalFolderActive();
        }

        /// <summary>
        /// The source has only a local and an FTP control, so no mobile device control is touched.
        /// </summary>
        private void SetSourceFtpActive()
        {
            form.SourceFtpConnectionSettingsControl.BringToFront();
            form.SourceFtpConnectionSettingsControl.Enabled = true;
            form.SourceLocalFolderSettingsControl.SendToBack();
            form.SourceLocalFolderSettingsControl.Enabled = false;
        }

        private void HandleFtpToFtpConnection()
        {
            form.MainHeading = Strings.FtpToFtpConnectionPageMainInstruction;
            form.SourceConnectionTypeIndex = (int)SourceConnectionType.RemoteFolder;
            form.DestinationConnectionTypeIndex = (int)DestinationConnectionType.RemoteFolder;
            form.SourceConnectionTypeText = Strings.EditConnectionProfileLogic_FTPConnection1;
            form.SourceFtpConnectionSettingsControl.Initialize(transferProfile.LeftFileManagerSettings);
            SetSourceFtpActive();
            form.DestinationConnectionTypeText = Strings.EditConnectionProfileLogic_FTPConnection2;
            form.DestinationFtpConnectionSettingsControl.Initialize(transferProfile.RightFileManagerSettings);
            SetDestinationFtpActive();
        }

        //_____________________________________________________________________
        // To check whether user has changed auto-generated profile name.
        private bool IsUserDefinedProfileName()
        {
            // Compares the form's name, with its sequence number removed, against a name freshly
            // built from the current selections. string.Equals is ordinal and case sensitive, so a
            // name differing only in letter case counts as user-defined.
            string autogeneratedProfileName = GetAutogeneratedProfileName();
            // Uses the ProfileManager.Instance singleton rather than the injected profileManager
            // field.
            string trimmedProfileName = ProfileManager.Instance.TrimSequenceNumber(form.ProfileName);
            return !trimmedProfileName.Equals(autogeneratedProfileName);
        }

        private string GetAutogeneratedProfileName()
        {
            // Built from the settings currently in the form's controls, not from the saved
            // profile.
            return new ProfileNameCreator()
                .CreateDefaultProfileName(GetSource(), GetDestination());
        }

        //_______________________________________________________________________________[ ProfileSourceDestinationChanged ]_________
        // Called through events. Might be executed when data entered in this form is being loaded on this form.
        public void SourceChanged(FolderType folderType)
        {
            // Errors shown on the previous source control are cleared so they do not linger after
            // switching.
            ClearSourceErrorProviders();
            switch (folderType)
            {
                case FolderType.LocalFolder:
                    // The destination's Enabled flags tell its current kind. When the mobile
                    // device control is the active destination neither branch runs and the texts
                    // and heading stay as they were.
                    if (form.DestinationLocalFolderSettingsControl.Enabled) {
                        SetPCToPCConnection();
                    } else if (form.DestinationFtpConnectionSettingsControl.Enabled) {
                        SetPCToFtpConnection();
                    }

                    SetSourceLocalFolderActive();
                    form.SourceLocalFolderSettingsControl.FocusFolderPath();
                    break;
                case FolderType.FtpFolder:
                    // The else branch covers both an FTP and a mobile device destination and sets
                    // the FTP-to-FTP texts in either case.
                    if (form.DestinationLocalFolderSettingsControl.Enabled) {
                        SetFtpToPcConnection();
                    } else {
                        SetFtpToFtpConnection();
                    }

                    SetSourceFtpActive();
                    form.SourceFtpConnectionSettingsControl.FocusFtpAddress();
                    break;
            }

            // Runs after the controls are switched so that a regenerated name reflects the new
            // selection; it does nothing when the name is user-defined.
            SetDefaultProfileName();
        }

        public void DestinationChanged(FolderType folderType)
        {
            ClearDestinationErrorProviders();
            switch (folderType)
            {
                case FolderType.LocalFolder:
                    if (form.SourceLocalFolderSettingsControl.Enabled) {
                        SetPCToPCConnection();
                    } else {
                        SetFtpToPcConnection();
                    }

                    SetDestinationLocalFolderActive();
                    form.DestinationLocalFolderSettingsControl.FocusFolderPath();
                    break;
                case FolderType.FtpFolder:
                    if (form.SourceLocalFolderSettingsControl.Enabled) {
                        SetPCToFtpConnection();
                    } else {
                        SetFtpToFtpConnection();
                    }

                    SetDestinationFtpActive();
                    form.DestinationFtpConnectionSettingsControl.FocusFtpAddress();
                    break;
                // The mobile device case does not check the source and always sets the
                // PC-to-mobile texts.
                case FolderType.Android:
                    SetPCToMobileDeviceConnection();
                    SetMobileDeviceActive();
                    break;
            }

            SetDefaultProfileName();
        }

        private void SetMobileDeviceActive()
        {
            form.AndroidConnectionSettingsControl.BringToFront();
            form.AndroidConnectionSettingsControl.Enabled = true;
            form.DestinationFtpConnectionSettingsControl.SendToBack();
            form.DestinationFtpConnectionSettingsControl.Enabled = false;
            form.DestinationLocalFolderSettingsControl.SendToBack();
            form.DestinationLocalFolderSettingsControl.Enabled = false;
        }

        /// <summary>
        /// These Set methods change only the texts and the heading; they set neither type indices
        /// nor active controls.
        /// </summary>
        private void SetPCToPCConnection()
        {
            form.SourceConnectionTypeText = Strings.EditConnectionProfileLogic_PCFolder1;
            form.DestinationConnectionTypeText = Strings.EditConnectionProfileLogic_PCFolder2;
            form.MainHeading = Strings.PcToPCConnectionPageMainInstruction;
        }

        private void SetPCToMobileDeviceConnection()
        {
            form.SourceConnectionTypeText = Strings.EditConnectionProfileLogic_PCFolder;
            form.DestinationConnectionTypeText = Strings.MobileDevice;
            form.MainHeading = Strings.TransferFilesBetweenPcToMobileDevice;
        }

        private void SetPCToFtpConnection()
        {
            form.SourceConnectionTypeText = Strings.EditConnectionProfileLogic_PCFolder;
            form.DestinationConnectionTypeText = Strings.EditConnectionProfileLogic_FTPConnection;
            form.MainHeading = Strings.PCToFtpConnectionPageMainInstruction;
        }

        private void SetFtpToPcConnection()
        {
            form.SourceConnectionTypeText = Strings.EditConnectionProfileLogic_FTPConnection;
            form.DestinationConnectionTypeText = Strings.EditConnectionProfileLogic_PCFolder;
            form.MainHeading = Strings.PCToFtpConnectionPageMainInstruction;
        }

        private void SetFtpToFtpConnection()
        {
            form.SourceConnectionTypeText = Strings.EditConnectionProfileLogic_FTPConnection1;
            form.DestinationConnectionTypeText = Strings.EditConnectionProfileLogic_FTPConnection2;
            form.MainHeading = Strings.FtpToFtpConnectionPageMainInstruction;
        }

        //_______________________________________________________________________________[ Commands ]_________
        public void OkClicked()
        {
            // Validation short-circuits in order source, destination, name: if the source fails,
            // the later checks do not run and show no errors. ValidateProfileName may rewrite
            // form.ProfileName before it is saved.
            ClearErrorProvidersRequested();
            if (!ValidateSource() || !ValidateDestination() || !ValidateProfileName())
            {
                return;
            }

            // Changed settings need the disk-space and running-transfer checks before saving; a
            // rename alone is saved without them. When neither changed, nothing is saved but the
            // dialog still closes with OK.
            if (HasModifiedProfileSettings())
            {
                if (!HasSufficientDiskSpace())
                {
                    // The message names the same drive root that HasSufficientDiskSpace checked.
                    messageBox.Show(string.Format(Strings.LowDiskSpaceMessageOnOSDrive,
                        Path.GetPathRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar)),
                        Strings.LowDiskSpaceMessageTitle, System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }

                // Only when a transfer using this profile is running and the user answers No does
                // OK stop, leaving the dialog open and the profile unsaved.
                if (ConfirmIfPreviousTransferIsInProgress(transferProfile.ProfileGuid) &&
                    ( ConfirmTransferStop() == CustomDialogResult.No))
                {
                    return;
                }
                UpdateProfile();
            }
            else if (!originalProfileName.Equals(form.ProfileName))
            {
                UpdateProfile();
                form.IsProfileOnlyRenamed = true;
            }

            // Setting DialogResult on a modal WinForms form closes it; every early return above
            // leaves the dialog open.
            form.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private string GetMsgForTransferStopConfirmBox()
        {
            // The message is the in-progress text followed directly by the profile name, then a
            // new line and the question.
            string transferProfileInUse = string.Format("{0}{1}", Strings.TransferIsInProgressUsingThisProfile,
                transferProfile.Name);
            return string.Format("{0}{1}{2}", transferProfileInUse, Environment.NewLine,
                Strings.WouldYouLikeToStopTransferAndOpenFileManager);
        }

        private CustomDialogResult ConfirmTransferStop()
        {
            var yesNoMsgBox = new YesNoMsgBox(GetMsgForTransferStopConfirmBox(),
                Strings.ConfirmClose, System.Windows.Forms.MessageBoxIcon.Question);
            return yesNoMsgBox.ShowDialog();
        }

        /// <summary>
        /// Public so the form can request clearing; it clears the form's own error as well as those
        /// of every source and destination control.
        /// </summary>
        public void ClearErrorProvidersRequested()
        {
            form.ClearErrorProvider();
            ClearSourceErrorProviders();
            ClearDestinationErrorProviders();
        }

        private void ClearSourceErrorProviders()
        {
            form.SourceLocalFolderSettingsControl.ClearErrorProvider();
            form.SourceFtpConnectionSettingsControl.ClearErrorProvider();
        }

        private void ClearDestinationErrorProviders()
        {
            form.DestinationLocalFolderSettingsControl.ClearErrorProvider();
            form.DestinationFtpConnectionSettingsControl.ClearErrorProvider();
            // Only the destination side has a mobile device control to clear.
            form.AndroidConnectionSettingsControl.ClearErrorProvider();
        }

        //_______________________________________________________________________________[ Helpers ]_________
        internal void UpdateProfileNameIfItIsNullOrEmpty()
        {
            // Trims the name in the form and refills it when blank.
            SetProfileNameIfItIsWhiteSpace();
        }

        private void SetProfileNameIfItIsWhiteSpace()
        {
            // The trimmed text is written back before the blank test, so "  Home  " becomes "Home"
            // even though it is not blank.
            form.ProfileName = form.ProfileName.Trim();
            if (!string.IsNullOrWhiteSpace(form.ProfileName)) {
                return;
            }

            // The default here is built from the saved profile's settings, not from the form's
            // current selections.
            string defaultProfileName = new ProfileNameCreator()
                .CreateDefaultProfileName(transferProfile.LeftFileManagerSettings, transferProfile.RightFileManagerSettings);
            bool isSameAsDefault = ProfileManager.Instance.TrimSequenceNumber(transferProfile.Name)
                .Equals(defaultProfileName);
            form.ProfileName = isSameAsDefault ? GetAutogeneratedProfileName() : transferProfile.Name;
        }

        /// <summary>
        /// Source combo indices: 0 is FTP and 1 is local folder. GetSource, ValidateSource and
        /// UpdateSourceSettings all rely on this mapping, as do the Handle* methods that
        /// set it.
        /// </summary>
        private bool IsSourceLocalFolderSelected()
        {
            return form.SourceConnectionTypeIndex == (int)SourceConnectionType.LocalFolder;
        }

        private bool IsDestinationLocalFolderSelected()
        {
            return form.DestinationConnectionTypeIndex == (int)DestinationConnectionType.LocalFolder;
        }

        private bool IsDestinationMobileDeviceSelected()
        {
            return form.DestinationConnectionTypeIndex == (int)DestinationConnectionType.MobileDevice;
        }

        private bool HasSufficientDiskSpace()
        {
            const ulong lowerLimitForSufficientDiskSpace = 104857600; // 100 MB
            // The check is made on the root of the system drive, for example "C:\", not on the
            // drive of the chosen folders. The separator makes it "/" under Mono, where
            // SystemDirectory is empty.
            ulong freeBytesAvailable = directoryValidator.GetFreeDiskSpace(Path.GetPathRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar));
            // The test is strictly greater, so exactly 104857600 free bytes counts as insufficient
            // and OK is refused.
            return freeBytesAvailable > lowerLimitForSufficientDiskSpace;
        }

        private bool ConfirmIfPreviousTransferIsInProgress(string profileGuid)
        {
            var connectionProfileSettingsValidatedEventArgs = new ConnectionProfileSettingsValidatedEventArgs(profileGuid);
            // Subscribers to this form event set IsTransferInProgrss on the same args object, and
            // the value is read back after they return.
            form.RaiseConnectionProfileSettingsValidated(connectionProfileSettingsValidatedEventArgs);
            return connectionProfileSettingsValidatedEventArgs.IsTransferInProgrss;
        }

        private void UpdateProfile()
        {
            // CreateNewProfileSettings writes the form's values into transferProfile itself, so
            // the in-memory profile changes before the manager receives it.
            profileManager.UpdateProfile(CreateNewProfileSettings(transferProfile));
            form.IsProfileEdited = true;
        }

        /// <summary>
        /// Writes into and returns the object it is given: a clone when HasModifiedProfileSettings
        /// compares, the original when UpdateProfile saves.
        /// </summary>
        private ITransferProfile CreateNewProfileSettings(ITransferProfile profileToUpdate)
        {
            profileToUpdate.Name = form.ProfileName;
            UpdateSourceSettings(profileToUpdate);
            UpdateDestinationSettings(profileToUpdate);
            return profileToUpdate;
        }

        private void UpdateDestinationSettings(ITransferProfile profileToUpdate)
        {
            // Mobile device is checked first; any index that is neither mobile device nor local
            // folder takes the FTP control's settings.
            if (IsDestinationMobileDeviceSelected())
            {
                profileToUpdate.RightFileManagerSettings = form.AndroidConnectionSettingsControl.FolderSettings;
                return;
            }
            IClientSettings destinationSettings = IsDestinationLocalFolderSelected() ?
                form.DestinationLocalFolderSettingsControl.FolderSettings :
                form.DestinationFtpConnectionSettingsControl.FolderSettings;
            profileToUpdate.RightFileManagerSettings = destinationSettings;
        }

        private void UpdateSourceSettings(ITransferProfile profileToUpdate)
        {
            // Any index other than local folder takes the FTP control's settings.
            IClientSettings sourceSettings = IsSourceLocalFolderSelected() ?
                form.SourceLocalFolderSettingsControl.FolderSettings :
                form.SourceFtpConnectionSettingsControl.FolderSettings;
            profileToUpdate.LeftFileManagerSettings = sourceSettings;
        }

        public void CancelButtonChanged(ChangeCancelButtonRequestedEventArgs cancelButtonChangedEventArgs)
        {
            // With a null CancelButton the Escape key no longer triggers the form's cancel button;
            // a true EnableCancelKey restores it.
            form.CancelButton = cancelButtonChangedEventArgs.EnableCancelKey ? form.FormCancelButton : null;
        }

        //_______________________________________________________________________________[ Validate and Display Errors ]_________
        private bool ValidateProfileName()
        {
            // The name is trimmed and refilled first so the comparisons below use its final text.
            UpdateProfileNameIfItIsNullOrEmpty();
            // Compared ignoring case, so a profile keeping its own name, as "Home" edited to
            // "home", is not treated as clashing with its own entry in the list.
            bool isProfileNameUnchanged = String.Compare(transferProfile.Name, form.ProfileName,
                System.StringComparison.InvariantCultureIgnoreCase) == 0;

            // A clash triggers a new name only when the name was changed: renaming "Work" to
            // "Home" while "Home" exists replaces it with a unique name. The loop stops at the
            // first clash.
            foreach (var profile in profileManager.TransferProfiles)
            {
                bool conflicts = profile.Name.Equals(form.ProfileName,
                    System.StringComparison.OrdinalIgnoreCase);
                if (conflicts && !isProfileNameUnchanged)
                {
                    form.ProfileName = GetNewProfileName();
                    break;
                }
            }

            // The keyword check runs on the possibly replaced name; on failure the form shows an
            // error and OK stops.
            if (ContainsReservedKeyword())
            {
                form.SetErrorProvider(Strings.PleaseEnterValidProfileName);
                return false;
            }

            return true;
        }

        private string GetNewProfileName()
        {
            string newProfileName = profileManager.GetUniqueProfileName(form.ProfileName);
            const int maxLengthOfProfileName = 221;
            if (newProfileName.Length > maxLengthOfProfileName) {
                string autogeneratedProfileName = GetAutogeneratedProfileName();
                if (!profileManager.ProfileWithSameNameAlreadyExists(autogeneratedProfileName)) {
                    return autogeneratedProfileName;
                }

                return profileManager.GetUniqueProfileName(autogeneratedProfileName);
            }
            return newProfileName;
        }

        private bool ContainsReservedKeyword()
        {
            return RegularExpressionValidator.ContainsReservedKeyword(form.ProfileName);
        }

        /// <summary>
        /// Existing profile settings are compared with new profile settings. If settings do not match
        /// then true is returned.
        /// </summary>
        private bool HasModifiedProfileSettings()
        {
            // Cloning keeps the comparison from changing the edited profile; OkClicked later calls
            // CreateNewProfileSettings again on the original to save.
            var clonedTransferProfile = (ITransferProfile)transferProfile.Clone();
            return !transferProfile.AreClientSettingsEqual(CreateNewProfileSettings(clonedTransferProfile));
        }

        private bool ValidateSource()
        {
            // Only the control matching the selected type is validated, so invalid input left in a
            // hidden control does not block OK.
            return IsSourceLocalFolderSelected() ? form.SourceLocalFolderSettingsControl.Validate() :
                form.SourceFtpConnectionSettingsControl.Validate();
        }

        private bool ValidateDestination()
        {
            if (IsDestinationMobileDeviceSelected())
            {
                return form.AndroidConnectionSettingsControl.Validate();
            }
            return IsDestinationLocalFolderSelected() ? form.DestinationLocalFolderSettingsControl.Validate() :
                form.DestinationFtpConnectionSettingsControl.Validate();
        }

        /// <summary>
        /// Public so the form can call it; it does nothing once the name is user-defined.
        /// </summary>
        public void SetDefaultProfileName()
        {
            if (isUserDefinedProfileName) {
                return;
            }

            form.ProfileName = GetAutogeneratedProfileName();
        }

        /// <summary>
        /// Uses the same selection rule as UpdateSourceSettings, so the generated name describes
        /// what would be saved; the two must change together.
        /// </summary>
        private IClientSettings GetSource()
        {
            return IsSourceLocalFolderSelected() ?
                form.SourceLocalFolderSettingsControl.FolderSettings :
                form.SourceFtpConnectionSettingsControl.FolderSettings;
        }

        /// <summary>
        /// Mirrors UpdateDestinationSettings, checking the mobile device before local folder and
        /// falling back to FTP.
        /// </summary>
        private IClientSettings GetDestination()
        {
            if (IsDestinationMobileDeviceSelected())
            {
                return form.AndroidConnectionSettingsControl.FolderSettings;
            }
            return IsDestinationLocalFolderSelected() ?
                form.DestinationLocalFolderSettingsControl.FolderSettings :
                form.DestinationFtpConnectionSettingsControl.FolderSettings;
        }

        public void SetIsUserDefinedProfileName()
        {
            isUserDefinedProfileName = IsUserDefinedProfileName();
        }
    }
}
