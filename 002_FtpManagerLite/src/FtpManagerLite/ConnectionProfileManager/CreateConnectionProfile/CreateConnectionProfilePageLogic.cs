/*
 * Decides the profile name and follow-up action for the create-profile step and checks the page
 * before the wizard moves on. It proposes a default name built from the source and destination
 * folder settings, but stops regenerating it once the user has a different name in the box, which
 * _isUserModifiedText tracks. Validation trims the name, replaces an empty one with the default,
 * swaps a taken name for a unique one and rejects reserved words. It then requires enough free
 * space on the system drive.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AfmDatabaseLayer;
using DSUtilities;
using DSUtilities.IO;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.EditConnectionProfile;
using FtpTransferCore.ClientSettings;

using Strings = FtpManagerLite.StringResources.Strings;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public sealed class CreateConnectionProfilePageLogic
    {
        #region Instance Variable
        
        private readonly ICreateConnectionProfilePage _page;
        private readonly IProfileManager _profileManager;
        private readonly IMessageBox _messageBox;
        private readonly IDirectoryValidator _folderValidator;
        private readonly IProfileNameCreator _profileNameCreator;
        private readonly CreateConnectionProfilePageData _pageData;

        /// <summary>
        /// True once the box holds a name of the user's own; while false, PageShown replaces the
        /// text with a fresh default.
        /// </summary>
        private bool _isUserModifiedText;
        #endregion

        #region Constructor

        public CreateConnectionProfilePageLogic(ICreateConnectionProfilePage page, IProfileManager profileManager, IMessageBox messageBox, IDirectoryValidator folderValidator, IProfileNameCreator profileNameCreator)
        {
            _page = page;
            _profileManager = profileManager;
            _messageBox = messageBox;
            _folderValidator = folderValidator;
            _profileNameCreator = profileNameCreator;
            _pageData = new CreateConnectionProfilePageData();
        }
        #endregion

        #region Public Methods

        public void PageShown()
        {
            _page.ClearErrorProvider();
            if (_isUserModifiedText)
                return;

            _page.ProfileName = CreateDefaultProfileName();
            // Assigning the name can raise TextChanged, which sets the flag to true; resetting it
            // keeps the generated name replaceable on the next showing.
            _isUserModifiedText = false;
        }

        private string CreateDefaultProfileName()
        {
            // Goes through the page's GetPageData, which also copies the current box text into the
            // page data before the folder settings are read.
            var currentPageData = (ICreateConnectionProfilePageData)_page.GetPageData();
            return _profileNameCreator.CreateDefaultProfileName(currentPageData.SourceFolderSettings, currentPageData.DestinationFolderSettings);
        }

        public IPageData GetPageData()
        {
            _pageData.ProfileName = _page.ProfileName;
            _pageData.CreateConnectionProfileAction = ReadSelectedCreateConnectionProfileAction();
            return _pageData;
        }

        private CreateConnectionProfileAction ReadSelectedCreateConnectionProfileAction()
        {
            // The checks run in this order, so if neither of the first two buttons is checked the
            // result is DisplayProfileProperties.
            if (_page.IsOpenConnectionSelected)
            {
                return CreateConnectionProfileAction.OpenConnection;
            }
            else if (_page.IsCreateAnotherProfileSelected)
            {
                return CreateConnectionProfileAction.CreateAnotherProfile;
            }
            else
            {
                return CreateConnectionProfileAction.DisplayProfileProperties;
            }
        }

        public bool ValidatePage()
        {
            _page.ClearErrorProvider();

            // Short-circuits: the disk check and its message box run only after the name passes.
            return ValidateProfileName()
                && ValidateDiskSpace();
        }

        private bool ValidateProfileName()
        {
            // The trimmed, defaulted or uniquified name is written back to the box so the user
            // sees what will be saved; each write can also mark the text as user modified.
            _page.ProfileName = _page.ProfileName.Trim();

            if (string.IsNullOrWhiteSpace(_page.ProfileName))
                _page.ProfileName = CreateDefaultProfileName();

            if (_profileManager.ProfileWithSameNameAlreadyExists(_page.ProfileName))
                _page.ProfileName = GetUniqueProfileName();

            if (ProfileNameContainsReservedWord(_page.ProfileName))
            {
                _page.SetErrorProvider(Strings.PleaseEnterValidProfileName);
                return false;
            }

            return true;
        }

        private string GetUniqueProfileName()
        {
            var newProfileName = _profileManager.GetUniqueProfileName(_page.ProfileName);
            // A unique variant longer than 221 characters is discarded in favour of the default
            // name, for example when a taken 230-character name is made unique. That default is
            // used as is when free; otherwise the profile manager makes it unique.
            if (newProfileName.Length <= 221)
                return newProfileName;

            var profileNameFromSettings = CreateDefaultProfileName();
            if (!_profileManager.ProfileWithSameNameAlreadyExists(profileNameFromSettings))
                return profileNameFromSettings;

            return _profileManager.GetUniqueProfileName(profileNameFromSettings);
        }

        private static bool ProfileNameContainsReservedWord(string profileName)
        {
            return RegularExpressionValidator.ContainsReservedKeyword(profileName);
        }

        private bool ValidateDiskSpace()
        {
            // 100 × 1024 × 1024 = 104,857,600 bytes; less free space than this blocks the page
            // with an error message naming the drive root.
            const ulong minFreeSpaceOnSystemDriveInBytes = 1024 * 1024 * 100;
            // Checks the drive holding the Windows system folder, for example "C:\", not the
            // transfer folders.
            // Under Mono the system folder is "", which GetPathRoot refuses; with a separator added
            // it gives the same drive root on Windows and the file system's root elsewhere.
            var systemDriveRoot = Path.GetPathRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar);
            var freeSpaceOnSystemDriveInBytes = _folderValidator.GetFreeDiskSpace(systemDriveRoot);

            if (freeSpaceOnSystemDriveInBytes < minFreeSpaceOnSystemDriveInBytes)
            {
                _messageBox.Show(string.Format(Strings.LowDiskSpaceMessageOnOSDrive, systemDriveRoot), Strings.LowDiskSpaceMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        public void ProfileNameLostFocus()
        {
            // Computed before the empty check so it can also be compared with the final text
            // below.
            var autoGeneratedProfileName = CreateDefaultProfileName();

            if (string.IsNullOrWhiteSpace(_page.ProfileName))
            {
                _page.ProfileName = autoGeneratedProfileName;
            }

            // Example: leaving the box with "Backup" sets the flag, so PageShown keeps that name.
            // Clearing the box refills the default and resets the flag, so the default is rebuilt
            // from the current settings on the next showing.
            _isUserModifiedText = !autoGeneratedProfileName.Equals(_page.ProfileName); //if same text then assume to not to regenerate.
        }

        public void ProfileNameTextChanged()
        {
            // Marks the name as user modified and clears any shown error; PageShown and
            // ProfileNameLostFocus are where the flag is set back.
            _isUserModifiedText = true;
            _page.ClearErrorProvider();
        }
        #endregion
    }
}
