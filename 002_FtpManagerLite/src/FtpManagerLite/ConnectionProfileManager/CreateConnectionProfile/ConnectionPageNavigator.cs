/*
 * Handles wizard navigation away from the connection page. Moving forward shows the Back button,
 * activates Create and copies the source and destination settings into the profile page's data.
 * Moving back returns to the connection type selection page.
 */
using DSUtilities.Templates.Wizard;
using FtpManagerLite.StringResources;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
	public sealed class ConnectionPageNavigator : IPageNavigator
	{
		readonly ICreateConnectionProfileWizard m_Wizard;

		public ConnectionPageNavigator(ICreateConnectionProfileWizard wizard)
		{
			m_Wizard = wizard;
		}

		/// <summary>
		/// The button and instruction changes are made before the next page is fetched and given
		/// its data.
		/// </summary>
		public IPage MoveNext()
		{
			this.m_Wizard.IsBackButtonVisible = true;
			this.m_Wizard.ActivateButton(CreateConnectionProfileWizardButton.Create);
			this.m_Wizard.MainInstruction = Strings.SpecifyProfileNameAndSelectTaskToPerformNext;
			return GetCreateConnectionProfilePage();
		}

		IPage GetCreateConnectionProfilePage()
		{
			var nextPage = this.m_Wizard.GetPage(typeof(CreateConnectionProfilePage));
			SetNextPageData(nextPage);

			return nextPage;
		}

		/// <summary>
		/// This casts both page data objects to their interfaces, so a page with some other data
		/// type throws InvalidCastException. Only the two settings references are copied.
		/// </summary>
		void SetNextPageData(IPage nextPage)
		{
			var currentPageData = (IConnectionPageData)this.m_Wizard.CurrentPage.GetPageData();
			var nextPageData = (ICreateConnectionProfilePageData)nextPage.GetPageData();

			nextPageData.SourceFolderSettings = currentPageData.SourceFolderSettings;
			nextPageData.DestinationFolderSettings = currentPageData.DestinationFolderSettings;
		}

		/// <summary>
		/// Focus goes to the current page before the wizard switches back, and the Back button is
		/// hidden again.
		/// </summary>
		public IPage MoveBack()
		{
			this.m_Wizard.CurrentPage.Focus();
			this.m_Wizard.IsHelpButtonVisible = true;
			this.m_Wizard.IsBackButtonVisible = false;
			this.m_Wizard.MainInstruction = Strings.WhatTypeOfTransferWouldYouLikeToPerform;
			return this.m_Wizard.GetPage(typeof(SelectConnectionTypePage));
		}
	}
}
