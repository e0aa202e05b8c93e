using System.Windows.Forms;
using AfmDatabaseLayer;
using FtpManagerLite.ConnectionProfileManager.AndroidConnection;
using FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile;
using FtpManagerLite.ConnectionProfileManager.FtpConnection;
using FtpManagerLite.ConnectionProfileManager.LocalFolderSettings;
using FtpManagerLite.StringResources;
using FtpTransferCore.ClientSettings;
using FtpTransferCore.FtpComponentContract.Enums;
using TransferProfiles;
using Xunit;
using static FtpManagerLite.Tests.CreateWizard.WizardJobTests;

namespace FtpManagerLite.Tests.CreateWizard
{
    /// <summary>
    /// The rules the wizard's pages rest on: what stops Next, how names are made, how the FTP
    /// fields react to the protocol and to a typed URL.
    /// </summary>
    public class WizardRuleTests
    {
        private static string ErrorOn(object owner, string control)
        {
            return Ui.Field<ErrorProvider>(owner, "errorProvider").GetError(Ui.Field<Control>(owner, control));
        }

        [Fact]
        public void Next_IsRefused_WithTheFieldsMessage()
        {
            using (var wizard = OpenWizard())
            {
                var ftp = OpenPcToFtp(wizard);
                Ui.Click(wizard, "btnNext");
                Assert.IsType<PcToFtpConnectionPage>(wizard.CurrentPage);
                Assert.Equal(Strings.FtpConnectionSettingsControl_PleaseSpecifyAValidFtpAddress, ErrorOn(ftp, "ftpAddressTextBox"));

                FillFtp(ftp, "ftp.example.com", string.Empty, "secret");
                Ui.Click(wizard, "btnNext");
                Assert.IsType<PcToFtpConnectionPage>(wizard.CurrentPage);
                Assert.Equal(Strings.FtpConnectionSettingsControlLogic_PleaseSpecifyValidUserName, ErrorOn(ftp, "userNameTextbox"));

                // A cleared port stops Browse and Test connection with the port's message.
                FillFtp(ftp, "ftp.example.com", "bob", "secret");
                ftp.Port = string.Empty;
                Ui.Click(ftp, "browseButton");
                Assert.Equal(Strings.FtpConnectionSettingsControlLogic_PleaseSpecifyAValidPort, ErrorOn(ftp, "portTextbox"));
                Ui.Click(ftp, "testFtpConnectionButton");
                Assert.Equal(Strings.FtpConnectionSettingsControlLogic_PleaseSpecifyAValidPort, ErrorOn(ftp, "portTextbox"));
                ftp.Port = "21";

                // Neither user nor password: the profile becomes anonymous.
                ftp.UserName = string.Empty;
                ftp.Password = string.Empty;
                Ui.Click(wizard, "btnNext");
                Assert.IsType<CreateConnectionProfilePage>(wizard.CurrentPage);
                Assert.True(ftp.IsAnonymous);
            }

            using (var wizard = OpenWizard())
            {
                ChooseType(wizard, "pcToDeviceRadioButton");
                var page = Page<PcToAndroidConnectionPage>(wizard);
                Ui.Field<LocalFolderSettingsControl>(page, "_controlLocalFolderSettings").FolderPath = NewFolder();
                var device = Ui.Field<AndroidConnectionSettingsControl>(page, "_controlAndroidConnectionSettings");
                Ui.Field<TextBox>(device, "mobileDeviceID").Text = "AB-12";
                Ui.Field<TextBox>(device, "tbPassword").Text = "Secret";
                Ui.Click(wizard, "btnNext");
                Assert.IsType<PcToAndroidConnectionPage>(wizard.CurrentPage);
                Assert.Equal(Strings.PleaseSpecifyValidID, ErrorOn(device, "mobileDeviceID"));
            }
        }

        [Fact]
        public void ProfileName_IsGenerated_AndMadeUnique()
        {
            using (var wizard = OpenWizard())
            {
                var ftp = OpenPcToFtp(wizard);
                FillFtp(ftp, "ftp.example.com", "bob", "secret");
                Ui.Click(wizard, "btnNext");
                var createPage = Page<CreateConnectionProfilePage>(wizard);
                string generated = createPage.ProfileName;
                Assert.Contains("ftp.example.com", generated);

                ProfileManager.Instance.AddProfile(new QuickConnectProfile(generated, new LocalClientSettings(), new LocalClientSettings()));
                createPage.ProfileName = "  ";
                Ui.Click(wizard, "btnFinish");

                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                Assert.NotEqual(generated, wizard.TransferProfile.Name);
                Assert.StartsWith(generated, wizard.TransferProfile.Name);
                Assert.False(ProfileManager.Instance.ProfileWithSameNameAlreadyExists(wizard.TransferProfile.Name));
            }
        }

        [Fact]
        public void Port_FollowsProtocol_UnlessTyped()
        {
            using (var wizard = OpenWizard())
            {
                var ftp = OpenPcToFtp(wizard);
                Assert.Equal("21", ftp.Port);
                ftp.TransferProtocol = TransferProtocol.Sftp;
                Assert.Equal("22", ftp.Port);
                ftp.TransferProtocol = TransferProtocol.Ftps;
                Assert.Equal("21", ftp.Port);
                ftp.IsImplicitOptionChecked = true;
                Assert.Equal("990", ftp.Port);
                ftp.Port = "2121";
                ftp.TransferProtocol = TransferProtocol.Ftp;
                Assert.Equal("2121", ftp.Port);
            }
        }

        [Fact]
        public void TypedUrl_IsSplitIntoTheFields()
        {
            using (var wizard = OpenWizard())
            {
                var ftp = OpenPcToFtp(wizard);
                var address = Ui.Field<TextBox>(ftp, "ftpAddressTextBox");

                address.Focus();
                ftp.FtpAddress = "ftps://bob:s%40cret@files.example.com/pub";
                Ui.Field<TextBox>(ftp, "userNameTextbox").Focus();
                Application.DoEvents();

                Assert.Equal("files.example.com", ftp.FtpAddress);
                Assert.Equal(TransferProtocol.Ftps, ftp.TransferProtocol);
                Assert.Equal("21", ftp.Port);
                Assert.Equal("bob", ftp.UserName);
                Assert.Equal("s@cret", ftp.Password);

                address.Focus();
                ftp.FtpAddress = "sftp://other.example.com:2222";
                Ui.Field<TextBox>(ftp, "userNameTextbox").Focus();
                Application.DoEvents();
                Assert.Equal("other.example.com", ftp.FtpAddress);
                Assert.Equal(TransferProtocol.Sftp, ftp.TransferProtocol);
                Assert.Equal("2222", ftp.Port);

                // A plain host is kept as typed.
                address.Focus();
                ftp.FtpAddress = "plain.example.com";
                Ui.Field<TextBox>(ftp, "userNameTextbox").Focus();
                Application.DoEvents();
                Assert.Equal("plain.example.com", ftp.FtpAddress);
                Assert.Equal("2222", ftp.Port);
            }
        }
    }
}
