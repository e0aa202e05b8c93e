/*
 * Registers two settings pages, general then proxy, in the order the base form calls AddPages.
 */
using AFMUIControls.Settings;

namespace ApplicationSettingsPages
{
	internal class ConnectionSettingsForm : ApplicationSettingsForm
	{
		public ConnectionSettingsForm(ApplicationSettingsTab settingsTabs, bool showHideDataTransferOptions) : base(settingsTabs, showHideDataTransferOptions)
		{

		}

		/// <summary>
		/// Both pages are added in this order through initializers inherited from the base settings
		/// form.
		/// </summary>
		protected override void AddPages()
		{
			InitializeGeneralSettingsPage();
			InitializeProxySettingsPage();
		}
	}
}
