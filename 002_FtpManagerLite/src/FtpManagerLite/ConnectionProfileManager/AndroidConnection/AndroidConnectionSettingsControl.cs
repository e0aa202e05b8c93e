/*
 * A WinForms user control collects a mobile device ID and a password and turns them into mobile
 * FTP connection settings on port 2121. GetConnectionSettings chooses between two routes. An ID
 * that starts with a resource prefix goes through a fixed relay host with a composite user name.
 * Any other ID is decoded from base-14 letters into an IPv4 address. Validate checks the ID and
 * password before the Connect button opens a connection test dialog. The password masking follows
 * the application-wide ShowPassword setting through a subscription that Dispose removes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AfmDatabaseLayer;
using DSUtilities;
using DSUtilities.Controls;
using DSUtilities.CustomMessageBox;
using FtpManagerLite.ConnectionProfileManager.FtpConnection;
using FtpManagerLite.StringResources;
using FtpTransferCore.ClientSettings;
using FtpTransferCore.FtpComponentContract;
using FtpTransferCore.UiControls.FtpConnectionTester;
using RebexFtpComponent;
using ResourceStringLookup;

namespace FtpManagerLite.ConnectionProfileManager.AndroidConnection
{
	public class AndroidConnectionSettingsControl : UserControl
	{
		#region Fields

		IContainer components;
		LinkLabel lnkDownloadApp;
		Label lblInfo;
		Button btnConnect;
		Label lblPassword;
		TextBox tbPassword;
		Label lblMobileDeviceID;
		ErrorProviderEx errorProvider;
		MobileDeviceIdTextBox mobileDeviceID;

		#endregion

		#region Events

		public event EventHandler<EventArgs> SettingsChanged;
		void OnSettingsChanged()
		{
			var handler = SettingsChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// A new settings object is built on every read from the current text boxes, with the
		/// working directory set to the root.
		/// </summary>
		public MobileClientSettings FolderSettings
		{
			get
			{
				return new MobileClientSettings
				{
					FtpConnectionSettings = GetConnectionSettings(),
					CurrentWorkingDirectory = "/"
				};
			}
		}

		#endregion

		#region Connection Settings

		/// <summary>
		/// The ID is upper-cased here, and the user name is lower-cased when the settings are
		/// built. ID therefore keeps upper case while the login name does not.
		/// </summary>
		IFtpConnectionSettings GetConnectionSettings()
		{
			string host, userName;
			var deviceId = mobileDeviceID.Text.ToUpper();

			if (IsRelayDeviceId(deviceId))
			{
				userName = GetRelayUserName();
				host = ResourceLookup.GetString(6);
			}
			else
			{
				userName = deviceId;
				host = GetIpAddressFromDeviceId(deviceId);
			}

			var connectionSettings = new MobileConnectionSettings(host, 2121, userName.ToLower(), tbPassword.Text);
			connectionSettings.ID = deviceId;
			return connectionSettings;
		}

		static bool IsRelayDeviceId(string deviceId)
		{
			return deviceId.StartsWith(ResourceLookup.GetString(58));
		}

		/// <summary>
		/// This reads the raw control text, dropping its first character, and repeats that
		/// remainder on both sides of a resource separator. For example, "XABC" gives "ABC", then
		/// the separator, then "ABC".
		/// </summary>
		string GetRelayUserName()
		{
			return mobileDeviceID.Text.Substring(1) + ResourceLookup.GetString(64) + mobileDeviceID.Text.Substring(1);
		}

		static string GetIpAddressFromDeviceId(string deviceId)
		{
			var address = DecodeDeviceId(deviceId);
			return ToIpAddress(address);
		}

		/// <summary>
		/// Each letter is a base-14 digit where 'A' is 0. For example, "BC" gives 1*14+2 = 16, and
		/// ToIpAddress turns that into octets 0, 0, 0, 16. The int accumulator is unchecked, so a
		/// long ID wraps silently.
		/// </summary>
		static int DecodeDeviceId(string deviceId)
		{
			if (string.IsNullOrEmpty(deviceId))
			{
				return 0;
			}

			var result = 0;
			for (var i = 0; i < deviceId.Length; i++)
			{
				result *= 14;
				result += deviceId[i] - 'A';
			}
			return result;
		}

		/// <summary>
		/// This takes the four bytes from high to low, joined by a resource separator string.
		/// Masking with 255 keeps each octet in 0-255, even for a sign-extended negative value.
		/// </summary>
		static string ToIpAddress(long address)
		{
			return string.Concat(new object[]
			{
				(address >> 24) & 255L, ResourceLookup.GetString(70),
				(address >> 16) & 255L, ResourceLookup.GetString(70),
				(address >> 8) & 255L, ResourceLookup.GetString(70),
				address & 255L
			});
		}

		#endregion

		#region Construction

		public AndroidConnectionSettingsControl()
		{
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// The checkbox logic is inverted, so ShowPassword true means the characters are shown in
		/// plain text.
		/// </summary>
		void SetSystemPasswordSetting()
		{
			var appSettings = AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings;
			tbPassword.UseSystemPasswordChar = !appSettings.ShowPassword;
		}


		void OnAppSettingsChanged(object sender, EventArgs e)
		{
			 SetSystemPasswordSetting();
		}

		public void ClearErrorProvider()
		{
			errorProvider.Clear();
		}

		/// <summary>
		/// This empties both fields and reapplies the current masking setting, then subscribes to
		/// further application settings updates.
		/// </summary>
		public void Init()
		{
			this.mobileDeviceID.Text = string.Empty;
			tbPassword.Text = string.Empty;

			ResetPasswordMaskingSetting();
		}

		void ResetPasswordMaskingSetting()
		{
			SetSystemPasswordSetting();
			ApplicationSettingsManager.Instance.ApplicationSettingsUpdated +=OnAppSettingsChanged;
		}

		#region Event Handlers

		void OnConnectButtonClicked(object sender, EventArgs e)
		{
			if (!Validate())
			{
				return;
			}

			var connectionSettings = GetConnectionSettings();
			TestFtpConnection(connectionSettings);
		}

		/// <summary>
		/// Stale errors are cleared first. The device ID is checked before the password, so only
		/// the first failing field gets an error icon and focus. A blank password fails even when
		/// the ID is valid.
		/// </summary>
		public bool Validate()
		{
			ClearErrorProvider();

			if (!RegularExpressionValidator.IsMobileIdValid(mobileDeviceID.Text) || IsConnectionAlreadyExist())
			{
				SetFocusOnControlWithError(this.mobileDeviceID,Strings.PleaseSpecifyValidID);
				return false;
			}

			if (string.IsNullOrEmpty(tbPassword.Text))
			{
				SetFocusOnControlWithError(this.tbPassword, Strings.PleaseSpecifyValidPassword);
				return false;
			}

			return true;
}

		bool IsConnectionAlreadyExist()
		{
			var connSetting = GetConnectionSettings();
			return connSetting.Host.Equals("mobile-relay.example");
		}

		void SetFocusOnControlWithError(Control control, string errorMsg)
		{
			errorProvider.SetError(control, errorMsg);
			control.Focus();
		}

		/// <summary>
		/// The call blocks until the modal tester dialog closes. The outcome and any settings the
		/// dialog changed are then copied out before the dialog is disposed.
		/// </summary>
		static TestFtpConnectionResult TestFtpConnection(IFtpConnectionSettings ftpConnectionSettings)
		{
			var result = new TestFtpConnectionResult();

			using (var tester = new TestFtpConnectionForm(ftpConnectionSettings, ComponentFactory.Instance))
			{
				tester.ShowDialog();

				result.IsConnectionSucessful = tester.IsConnectionSuccessful;
				result.NewFtpConnectionSettings = tester.NewConnectionSettings;
			}
			return result;
		}

		/// <summary>
		/// This throws InvalidCastException if the client settings do not hold
		/// MobileConnectionSettings. The stored ID is placed back into the device ID field
		/// unchanged.
		/// </summary>
		public void Initialize(MobileClientSettings clientSettings)
		{
			var connectionSettings = (MobileConnectionSettings)clientSettings.FtpConnectionSettings;
			this.mobileDeviceID.Text = connectionSettings.ID;
			tbPassword.Text = connectionSettings.Password;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// A Win32Exception from starting the link is reported in a message box instead of being
		/// thrown out of the click handler.
		/// </summary>
		void OnUrlLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("https://play.google.com/store/apps/developer?id=ExampleDeveloper");
			}
			catch (System.ComponentModel.Win32Exception)
			{
				ShowFailedToGoToWebpageDueToBrowserProblemsErrorMessage();
			}
		}

		private static void ShowFailedToGoToWebpageDueToBrowserProblemsErrorMessage()
		{
			var message = string.Format("{0}{1}{1}{2}",
										Strings.UnableToOpenLinkInWebBrowser,
										Environment.NewLine,
										Strings.MakeSureBrowserIsInstalledProperly);

			var msgBox = new OkMsgBox(message, Strings.UnableToOpenWebBrowser, MessageBoxIcon.Information);
			msgBox.ShowDialog();
		}

		void OnControlValueChanged(object sender, EventArgs e)
		{
			ClearErrorMessage(sender as Control);
		}

		void ClearErrorMessage(Control control)
		{
			this.errorProvider.RemoveError(control);
		}

		void OnMobileDeviceIdTextChanged(object sender, EventArgs e)
		{
			this.ClearErrorMessage(sender as Control);
		}

		/// <summary>
		/// Leaving the device ID field is the only place that raises SettingsChanged.
		/// </summary>
		void OnMobileDeviceIDLeave(object sender, EventArgs e)
		{
			OnSettingsChanged();
		}

		#endregion

		#region Disposal

		/// <summary>
		/// The settings-update handler is removed whether or not disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			ApplicationSettingsManager.Instance.ApplicationSettingsUpdated -= OnAppSettingsChanged;
			base.Dispose(disposing);
		}

		#endregion

		#region Component Initialization

		/// <summary>
		/// Layout is suspended and the error provider is kept in BeginInit while resources, names
		/// and event handlers are applied. EndInit and ResumeLayout then run once every child has
		/// been added.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new Container();
			var resources = new ComponentResourceManager(typeof(AndroidConnectionSettingsControl));
			this.lnkDownloadApp = new LinkLabel();
			this.lblInfo = new Label();
			this.btnConnect = new Button();
			this.lblPassword = new Label();
			this.tbPassword = new TextBox();
			this.lblMobileDeviceID = new Label();
			this.errorProvider = new ErrorProviderEx(this.components);
			this.mobileDeviceID = new MobileDeviceIdTextBox();
			((ISupportInitialize)this.errorProvider).BeginInit();
			this.SuspendLayout();

			resources.ApplyResources(this.lnkDownloadApp, ResourceLookup.GetString(276));
			this.lnkDownloadApp.LinkBehavior = LinkBehavior.HoverUnderline;
			this.lnkDownloadApp.Name = ResourceLookup.GetString(276);
			this.lnkDownloadApp.TabStop = true;
			this.lnkDownloadApp.LinkClicked += OnUrlLinkClicked;

			resources.ApplyResources(this.lblInfo, ResourceLookup.GetString(310));
			this.lblInfo.Name = ResourceLookup.GetString(310);

			resources.ApplyResources(this.btnConnect, ResourceLookup.GetString(348));
			this.btnConnect.Name = ResourceLookup.GetString(348);
			this.btnConnect.UseVisualStyleBackColor = true;
			this.btnConnect.Click += OnConnectButtonClicked;

			resources.ApplyResources(this.lblPassword, ResourceLookup.GetString(386));
			this.lblPassword.Name = ResourceLookup.GetString(386);

			resources.ApplyResources(this.tbPassword, ResourceLookup.GetString(408));
			this.tbPassword.Name = ResourceLookup.GetString(408);
			this.tbPassword.UseSystemPasswordChar = true;
			this.tbPassword.TextChanged += OnControlValueChanged;

			resources.ApplyResources(this.lblMobileDeviceID, ResourceLookup.GetString(434));
			this.lblMobileDeviceID.Name = ResourceLookup.GetString(434);

			this.errorProvider.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
			this.errorProvider.ContainerControl = this;

			this.mobileDeviceID.CharacterCasing = CharacterCasing.Upper;
			resources.ApplyResources(this.mobileDeviceID, ResourceLookup.GetString(460));
			this.mobileDeviceID.Name = ResourceLookup.GetString(460);
			this.mobileDeviceID.TextChanged += OnMobileDeviceIdTextChanged;
			this.mobileDeviceID.Leave += OnMobileDeviceIDLeave;

			resources.ApplyResources(this, ResourceLookup.GetString(474));
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.mobileDeviceID);
			this.Controls.Add(this.lnkDownloadApp);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.btnConnect);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.tbPassword);
			this.Controls.Add(this.lblMobileDeviceID);
			this.Name = ResourceLookup.GetString(488);
			((ISupportInitialize)this.errorProvider).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
