/*
 * Acts as a WinForms wizard page implementing IProfilesRetrieverPage, a thin view over a profile
 * list, a remove-previous-profiles checkbox, an unsupported-profiles link label and an error
 * provider. The constructor builds a ProfilesRetrieverPageLogic from a new worker, a
 * ProfilesRetriever and the application's ProfileManager instance. The page's shown, validate,
 * check and link-click events are forwarded to that logic, which calls back into the members here
 * to change what is displayed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DSUtilities.Controls.DSListView;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileRetriever;
using ProfileImportWorkers;
using TransferProfiles;

namespace ImportProfilesUi
{
    internal  sealed partial class ImportProfilesPage : Page, IProfilesRetrieverPage
    {
        private readonly IPageNavigator _pageNavigator;
        private readonly ProfilesRetrieverPageLogic _profilesRetrieverPageLogic;

        public ImportProfilesPage(IPageNavigator navigator)
        {
            // The controls must exist before the logic is created, because every later callback
            // from the logic reads or changes them.
            InitializeComponent();
            _pageNavigator = navigator;
            var backgroundWorker = new ImportProfileWorker
                                    {
                                        WorkerReportsProgress = true,
                                        WorkerSupportsCancellation = true
                                    };
            _profilesRetrieverPageLogic = new ProfilesRetrieverPageLogic(this, backgroundWorker, new ProfilesRetriever(), AfmDatabaseLayer.ProfileManager.Instance);
        }

        public override IPageNavigator PageNavigator
        {
            get { return _pageNavigator; }
        }

        public bool IsAutomatedProfilesNotSupportedMessageVisible
        {
            get { return _automatedProfilesNotSupportedLinkLabel.Visible; }
            set { _automatedProfilesNotSupportedLinkLabel.Visible = value; }
        }

        public int CheckedProfilesCount
        {
            get { return _profilesListView.CheckedItems.Count; }
        }

        public bool IsRemoveAddedProfilesCheckboxEnabled
        {
            get { return _removeAddedProfilesCheckBox.Enabled; }
            set { _removeAddedProfilesCheckBox.Enabled = value; }
        }

        public int ProfilesCount
        {
            get { return _profilesListView.Items.Count; }
        }

        public bool IsRemoveAddedProfilesCheckboxChecked
        {
            get { return _removeAddedProfilesCheckBox.Checked; }
        }

        public void AddProfile(string name, string subitems, ITransferProfile profile)
        {
            // A new item starts with one empty subitem as its own text, so the first column holds
            // only the checkbox. The name lands in the second column and the description in the
            // third; Tag keeps the profile for GetCheckedProfiles.
            var item = new ListViewItem();
            item.SubItems.Add(name);
            item.SubItems.Add(subitems);
            item.Tag = profile;
            _profilesListView.Items.Add(item);
            ResizeListViewColumns();
        }

        private void ResizeListViewColumns()
        {
            // Splits the width left after the name column and 4 more pixels evenly between the
            // other two columns. For example, a 500-pixel list with a 60-pixel name column gives
            // (500 - 4 - 60) / 2 = 218 for each; integer division drops any odd pixel.
            var columnsWidth = (_profilesListView.Width - 4 - nameColumnHeader.Width) / 2;
            connectionColumnHeader.Width = fromToMachinesColumnHeader.Width = columnsWidth;
        }

        public void CheckAllProfiles()
        {
            foreach (ListViewItem item in _profilesListView.Items)
            {
                item.Checked = true;
            }
        }

        public void SelectFirstProfile()
        {
            // Throws when the list is empty, so the logic calls it only after finding at least one
            // profile.
            _profilesListView.Items[0].Selected = true;
        }

        public void ClearErrorProvider()
        {
            profilesErrorProvider.Clear();
        }

        public void RaisePageStatusChangedEvent(PageStatus status)
        {
            // Exposes the base page's raise method through the interface, so the logic can drive
            // navigation.
            base.RaisePageStatusChangedEvent(status);
        }

        public void ShowBannerMessage(string bannerMessage)
        {
            // Sets the link banner to empty text before setting the plain message, so a linked
            // banner left from a previous run is cleared.
            ClearBannerMessageLinkIfExistsOnProfilesList();
            _profilesListView.BannerMessage = bannerMessage;
        }

        private void ClearBannerMessageLinkIfExistsOnProfilesList()
        {
            _profilesListView.BannerMessageWithLink = new BannerMessageWithLink(string.Empty, string.Empty);
        }

        public void ShowBannerMessage(string message, string link, Color messageColor)
        {
            _profilesListView.BannerMessageWithLink = new BannerMessageWithLink(message, link, LinkBehavior.HoverUnderline, messageColor);
        }

        public void ShowBannerMessage(string message, Color color)
        {
            _profilesListView.BannerMessageWithLink = new BannerMessageWithLink(message, string.Empty, LinkBehavior.HoverUnderline, color);
        }

        public void ClearAllProfiles()
        {
            _profilesListView.Items.Clear();
        }

        public void SetErrorProviderToProfilesListView(string errorMessage)
        {
            // Attaches the error to profilesLabel rather than to the list, and moves focus to the
            // list so a profile can be ticked straight away.
            profilesErrorProvider.SetError(profilesLabel, errorMessage);
            _profilesListView.Focus();
        }

        public System.Collections.Generic.List<ITransferProfile> GetCheckedProfiles()
        {
            // Reads back the Tag values that AddProfile set, in the order of the list's checked
            // items.
            return _profilesListView.CheckedItems.Cast<ListViewItem>().Select(item => item.Tag).Cast<ITransferProfile>().ToList();
        }

        protected override void OnPageShown()
        {
            _profilesRetrieverPageLogic.OnPageShown();
        }

        protected override void OnLeave(System.EventArgs e)
        {
            ClearErrorProvider();
        }

        public override bool ValidatePage()
        {
            return _profilesRetrieverPageLogic.ValidatePage();
        }

        public event EventHandler TryAfmLinkClicked;

        public void RaiseTryAfmLinkClickedEvent()
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null reference.
            var handler = TryAfmLinkClicked;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #region UI events handling

        private void AutomatedProfilesNotSupportedLinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _profilesRetrieverPageLogic.OnTryAutoFtpManagerLinkClicked();
        }

        private void ProfilesListViewItemChecked(object sender, ItemCheckedEventArgs e)
        {
            _profilesRetrieverPageLogic.OnProfileChecked();
        }

        private void BannerMessageLinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The inline link label and the banner link both end in the same logic call, so either
            // one raises TryAfmLinkClicked.
            _profilesRetrieverPageLogic.OnTryAutoFtpManagerLinkClicked();
        }
        #endregion
    }
}
