using System;
using System.Collections.Generic;
using System.Drawing;
using DSUtilities.Templates.Wizard;
using TransferProfiles;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileRetriever
{
    /// <summary>
    /// Page that lists the profiles found in a backup file and lets the user tick the ones to
    /// import.
    /// </summary>
    public interface IProfilesRetrieverPage : IPage
    {
        /// <summary>
        /// Shows the "Automated profiles are not suppported." message in this page
        /// </summary>
        bool IsAutomatedProfilesNotSupportedMessageVisible { get; set; }
        
        /// <summary>
        /// When zero, the presenter should show the list error and keep Next disabled.
        /// </summary>
        int CheckedProfilesCount { get; }

        /// <summary>
        /// Only meaningful when at least one profile is listed.
        /// </summary>
        bool IsRemoveAddedProfilesCheckboxEnabled { get; set; }

        int ProfilesCount { get; }

        bool IsRemoveAddedProfilesCheckboxChecked { get; }

        /// <summary>
        /// Clears the error provider on this page
        /// </summary>
        void ClearErrorProvider();

        /// <summary>
        /// Raises status changed event manually
        /// </summary>
        /// <param name="newStatus"></param>
        void RaisePageStatusChangedEvent(PageStatus newStatus);

        /// <summary>
        /// Shows the message in the banner at top.
        /// </summary>
        /// <param name="message">Message to be shown on banner</param>
        void ShowBannerMessage(string message);
        void ShowBannerMessage(string message, Color color);
        void ShowBannerMessage(string message, string link, Color color);

        void SetErrorProviderToProfilesListView(string message);

        void ClearAllProfiles();

        /// <summary>
        /// Gets the checked profiles
        /// </summary>
        /// <returns></returns>
        List<ITransferProfile> GetCheckedProfiles();

        /// <summary>
        /// The profile object is kept with its row so GetCheckedProfiles can return it unchanged.
        /// </summary>
        void AddProfile(string name, string transferType, ITransferProfile profile);
        /// <summary>
        /// After loading, every profile is checked and the first is selected, so Next works at
        /// once.
        /// </summary>
        void CheckAllProfiles();
        void SelectFirstProfile();

        event EventHandler TryAfmLinkClicked;

        void RaiseTryAfmLinkClickedEvent();
    }
}
