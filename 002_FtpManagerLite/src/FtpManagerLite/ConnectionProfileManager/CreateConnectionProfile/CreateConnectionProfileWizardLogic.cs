/*
 * Controller behind the connection-profile wizard, holding the wizard form and its pages, all but
 * the Android page by interface. Load registers the pages, shows the connection-type page and lets
 * two pages toggle the Escape key. Next and Back are passed straight back to the wizard. Create
 * validates the current page, builds a QuickConnectProfile or MobileQuickConnectProfile from its
 * data and closes the dialog with OK. ActivateButton keeps Next and Create mutually exclusive.
 */
using System.Windows.Forms;

using DSUtilities;
using DSUtilities.Templates.Wizard;

using FtpManagerLite.ConnectionProfileManager.LocalFolderSettings;

using FtpManagerLite.StringResources;

using TransferProfiles;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
	public sealed class CreateConnectionProfileWizardLogic
	{
		private readonly ICreateConnectionProfileWizard wizard;
		private readonly ISelectConnectionTypePage selectConnectionTypePage;
		private readonly IPcToPcConnectionPage pcToPcConnectionPage;
		private readonly IPcToFtpConnectionPage pcToFtpConnectionPage;
		private readonly IFtpToFtpConnectionPage ftpToFtpConnectionPage;
		private readonly PcToAndroidConnectionPage pcToAndroidConnectionPage;
		private readonly ICreateConnectionProfilePage createConnectionProfilePage;

		#region Constructor.

		/// <summary>
		/// Only stores the arguments; nothing is registered or subscribed until Load.
		/// </summary>
		public CreateConnectionProfileWizardLogic(ICreateConnectionProfileWizard createConnectionProfileWizard,
			ISelectConnectionTypePage selectConnectionTypePage,
			IPcToPcConnectionPage pcToPcConnectionPage,
			IPcToFtpConnectionPage pcToFtpConnectionPage,
			IFtpToFtpConnectionPage ftpToFtpConnectionPage,
			PcToAndroidConnectionPage pcToAndroidConnectionPage,
			ICreateConnectionProfilePage createConnectionProfilePage)
		{
			wizard = createConnectionProfileWizard;

			this.selectConnectionTypePage = selectConnectionTypePage;
			this.pcToPcConnectionPage = pcToPcConnectionPage;
			this.pcToFtpConnectionPage = pcToFtpConnectionPage;
			this.ftpToFtpConnectionPage = ftpToFtpConnectionPage;
			this.createConnectionProfilePage = createConnectionProfilePage;
			this.pcToAndroidConnectionPage = pcToAndroidConnectionPage;
		}

		#endregion

		#region Members.

		/// <summary>
		/// Pages are added before ShowPage receives the first of them. Only the PC-to-PC and
		/// PC-to-FTP pages get the cancel-key handler.
		/// </summary>
		public void Load()
		{
			wizard.IsHelpButtonVisible = true;
			wizard.IsBackButtonVisible = false;
			wizard.MainInstruction = Strings.WhatTypeOfTransferWouldYouLikeToPerform;
			AddPages();

			wizard.ShowPage(selectConnectionTypePage);

			pcToPcConnectionPage.ChangeCancelButtonRequested += new System.EventHandler<ChangeCancelButtonRequestedEventArgs>(ConnectionPageChangeCancelButtonRequested);
			pcToFtpConnectionPage.ChangeCancelButtonRequested += new System.EventHandler<ChangeCancelButtonRequestedEventArgs>(ConnectionPageChangeCancelButtonRequested);
		}

		public void NextClick()
		{
			wizard.MoveNext();
		}

		public void BackClick()
		{
			wizard.MoveBack();
		}

		/// <summary>
		/// A page that fails ValidatePage leaves the dialog open. If the page data is not
		/// ICreateConnectionProfilePageData, the dialog still closes with OK, and TransferProfile
		/// and the action keep their earlier values.
		/// </summary>
		public void CreateClick()
		{
			if (!wizard.CurrentPage.ValidatePage())
			{
				return;
			}

			var createPageData = wizard.CurrentPage.GetPageData() as ICreateConnectionProfilePageData;

			if (createPageData != null)
			{
				wizard.TransferProfile = CreateTransferProfile(createPageData);
				wizard.CreateConnectionProfileAction = createPageData.CreateConnectionProfileAction;
			}

			wizard.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// MobileClientSettings as destination yields a MobileQuickConnectProfile; anything else,
		/// including null, yields a QuickConnectProfile. Both get the same name, source and
		/// destination.
		/// </summary>
		private static ITransferProfile CreateTransferProfile(ICreateConnectionProfilePageData createPageData)
		{
			return !(createPageData.DestinationFolderSettings is FtpTransferCore.ClientSettings.MobileClientSettings)
				? (ITransferProfile)CreateQuickConnectProfile(createPageData)
				: CreateMobileQuickConnectProfile(createPageData);
		}

		private static MobileQuickConnectProfile CreateMobileQuickConnectProfile(ICreateConnectionProfilePageData createPageData)
		{
			return new MobileQuickConnectProfile(
							createPageData.ProfileName,
							createPageData.SourceFolderSettings,
							createPageData.DestinationFolderSettings);
		}

		private static QuickConnectProfile CreateQuickConnectProfile(ICreateConnectionProfilePageData createPageData)
		{
			return new QuickConnectProfile(
							createPageData.ProfileName,
							createPageData.SourceFolderSettings,
							createPageData.DestinationFolderSettings);
		}

		/// <summary>
		/// Any value other than Next is treated as Create. Next shows and enables Next, hides and
		/// disables Create, and makes Enter press Next.
		/// </summary>
		public void ActivateButton(CreateConnectionProfileWizardButton button)
		{
			if (button == CreateConnectionProfileWizardButton.Next)
			{
				wizard.IsNextButtonVisible = wizard.IsNextButtonEnabled = true;
				wizard.IsCreateButtonVisible = wizard.IsCreateButtonEnabled = false;

				wizard.SetNextButtonAsAcceptButton();
			}
			else
			{
				wizard.IsNextButtonVisible = wizard.IsNextButtonEnabled = false;
				wizard.IsCreateButtonVisible = wizard.IsCreateButtonEnabled = true;

				wizard.SetCreateButtonAsAcceptButton();
			}
		}
		#endregion

		#region Helpers.

		/// <summary>
		/// The Android page is added last, after the create page.
		/// </summary>
		private void AddPages()
		{
			wizard.AddPage(selectConnectionTypePage);
			wizard.AddPage(pcToPcConnectionPage);
			wizard.AddPage(pcToFtpConnectionPage);
			wizard.AddPage(ftpToFtpConnectionPage);
			wizard.AddPage(createConnectionProfilePage);
			wizard.AddPage(pcToAndroidConnectionPage);
		}

		/// <summary>
		/// True restores btnCancel as the form's CancelButton; false clears it, so Escape no longer
		/// cancels.
		/// </summary>
		private void ConnectionPageChangeCancelButtonRequested(object sender, ChangeCancelButtonRequestedEventArgs e)
		{
			wizard.IsCancelButtonEnabled = e.EnableCancelKey;
		}

		/// <summary>
		/// The topic name is fixed, so the same help page opens from any wizard page.
		/// </summary>
		public void OnbtnHelpClick()
		{
			ProductServices.Instance.ShowHelpGuide("pagCreateConnectionProfile.htm");
		}
		#endregion
	}
}
