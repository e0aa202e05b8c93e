using System;
using System.IO;
using System.Windows.Forms;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.AndroidConnection;
using FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile;
using FtpManagerLite.ConnectionProfileManager.FtpConnection;
using FtpManagerLite.ConnectionProfileManager.LocalFolderSettings;
using FtpTransferCore.ClientSettings;
using FtpTransferCore.FtpComponentContract.Enums;
using TransferProfiles;
using Xunit;

namespace FtpManagerLite.Tests.CreateWizard
{
    /// <summary>
    /// One profile of each connection type, made through the wizard as the main window opens it:
    /// pick the type, fill the page, Next, keep the generated name, Create.
    /// </summary>
    public class WizardJobTests
    {
        internal static CreateConnectionProfileWizard OpenWizard()
        {
            TestStore.Fresh();
            var wizard = new CreateConnectionProfileWizard();
            wizard.Show();
            Application.DoEvents();
            return wizard;
        }

        internal static T Page<T>(CreateConnectionProfileWizard wizard) where T : class
        {
            return (T)(object)wizard.GetPage(typeof(T));
        }

        internal static void ChooseType(CreateConnectionProfileWizard wizard, string radioButton)
        {
            Ui.Field<RadioButton>(Page<SelectConnectionTypePage>(wizard), radioButton).Checked = true;
            Ui.Click(wizard, "btnNext");
        }

        internal static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        private static ITransferProfile Create(CreateConnectionProfileWizard wizard)
        {
            Ui.Click(wizard, "btnNext");
            Assert.IsType<CreateConnectionProfilePage>(wizard.CurrentPage);
            Ui.Click(wizard, "btnFinish");
            Assert.Equal(DialogResult.OK, wizard.DialogResult);
            return wizard.TransferProfile;
        }

        internal static FtpConnectionSettingsControl OpenPcToFtp(CreateConnectionProfileWizard wizard)
        {
            ChooseType(wizard, "pcToFtpRadioButton");
            var page = Page<PcToFtpConnectionPage>(wizard);
            Ui.Field<LocalFolderSettingsControl>(page, "localFolderSettingsControl").FolderPath = NewFolder();
            return Ui.Field<FtpConnectionSettingsControl>(page, "ftpConnectionSettingsControl");
        }

        internal static void FillFtp(FtpConnectionSettingsControl control, string host, string user, string password)
        {
            control.FtpAddress = host;
            control.UserName = user;
            control.Password = password;
        }

        [Fact]
        public void HelpPrintsTheHelpGuideAddressAndTheWizardStaysOpen()
        {
            using (var wizard = OpenWizard())
            {
                var output = new StringWriter();
                TextWriter console = Console.Out;
                Console.SetOut(output);
                try
                {
                    Ui.Click(wizard, "helpButton");
                }
                finally
                {
                    Console.SetOut(console);
                }

                Assert.Contains(DSUtilities.ProductWebSite.GetHelpGuidePage("pagCreateConnectionProfile.htm"), output.ToString());
                Assert.True(wizard.Visible);
            }
        }

        [Fact]
        public void PcToPc()
        {
            using (var wizard = OpenWizard())
            {
                ChooseType(wizard, "pcToPcRadioButton");
                var page = Page<PcToPcConnectionPage>(wizard);
                string source = NewFolder(), destination = NewFolder();
                Ui.Field<LocalFolderSettingsControl>(page, "sourceFolderSettingsControl").FolderPath = source;
                Ui.Field<LocalFolderSettingsControl>(page, "destinationFolderSettingsControl").FolderPath = destination;

                ITransferProfile profile = Create(wizard);

                Assert.IsType<QuickConnectProfile>(profile);
                Assert.Equal(source, ((LocalClientSettings)profile.LeftFileManagerSettings).CurrentWorkingDirectory);
                Assert.Equal(destination, ((LocalClientSettings)profile.RightFileManagerSettings).CurrentWorkingDirectory);
                Assert.False(string.IsNullOrEmpty(profile.Name));
            }
        }

        [Fact]
        public void PcToFtp()
        {
            using (var wizard = OpenWizard())
            {
                ChooseType(wizard, "pcToFtpRadioButton");
                var page = Page<PcToFtpConnectionPage>(wizard);
                string source = NewFolder();
                Ui.Field<LocalFolderSettingsControl>(page, "localFolderSettingsControl").FolderPath = source;
                var ftp = Ui.Field<FtpConnectionSettingsControl>(page, "ftpConnectionSettingsControl");
                FillFtp(ftp, "ftp.example.com", "bob", "secret");
                ftp.RemoteFolderPath = "/pub";

                ITransferProfile profile = Create(wizard);

                Assert.Equal(source, ((LocalClientSettings)profile.LeftFileManagerSettings).CurrentWorkingDirectory);
                var right = (FtpClientSettings)profile.RightFileManagerSettings;
                Assert.Equal("/pub", right.CurrentWorkingDirectory);
                Assert.Equal("ftp.example.com", right.FtpConnectionSettings.Host);
                Assert.Equal(21, right.FtpConnectionSettings.Port);
                Assert.Equal("bob", right.FtpConnectionSettings.UserName);
                Assert.Equal("secret", right.FtpConnectionSettings.Password);
                Assert.Equal(TransferProtocol.Ftp, right.FtpConnectionSettings.Protocol);
                Assert.Equal(FtpMode.Passive, right.FtpConnectionSettings.Mode);
                Assert.Contains("ftp.example.com", profile.Name);
            }
        }

        [Fact]
        public void FtpToFtp_SourceIsLeft()
        {
            using (var wizard = OpenWizard())
            {
                ChooseType(wizard, "ftpToFtpRadioButton");
                var page = Page<FtpToFtpConnectionPage>(wizard);
                var source = Ui.Field<FtpConnectionSettingsControl>(page, "_sourceControl");
                var destination = Ui.Field<FtpConnectionSettingsControl>(page, "_destinationControl");
                FillFtp(source, "source.example.com", "alice", "a");
                source.TransferProtocol = TransferProtocol.Sftp;
                FillFtp(destination, "destination.example.com", "bob", "b");

                ITransferProfile profile = Create(wizard);

                var left = ((IFtpClientSettings)profile.LeftFileManagerSettings).FtpConnectionSettings;
                var right = ((IFtpClientSettings)profile.RightFileManagerSettings).FtpConnectionSettings;
                Assert.Equal("source.example.com", left.Host);
                Assert.Equal(TransferProtocol.Sftp, left.Protocol);
                Assert.Equal(22, left.Port);
                Assert.Equal("destination.example.com", right.Host);
                Assert.Equal(21, right.Port);
            }
        }

        [Fact]
        public void PcToAndroid()
        {
            using (var wizard = OpenWizard())
            {
                ChooseType(wizard, "pcToDeviceRadioButton");
                var page = Page<PcToAndroidConnectionPage>(wizard);
                string source = NewFolder();
                Ui.Field<LocalFolderSettingsControl>(page, "_controlLocalFolderSettings").FolderPath = source;
                var device = Ui.Field<AndroidConnectionSettingsControl>(page, "_controlAndroidConnectionSettings");
                Ui.Field<TextBox>(device, "mobileDeviceID").Text = ValidDeviceId;
                Ui.Field<TextBox>(device, "tbPassword").Text = "Secret";

                ITransferProfile profile = Create(wizard);

                Assert.IsType<MobileQuickConnectProfile>(profile);
                Assert.Equal(source, ((LocalClientSettings)profile.LeftFileManagerSettings).CurrentWorkingDirectory);
                var right = (MobileClientSettings)profile.RightFileManagerSettings;
                var connection = (MobileConnectionSettings)right.FtpConnectionSettings;
                Assert.Equal(ValidDeviceId, connection.ID);
                Assert.Equal(2121, connection.Port);
                Assert.Equal(ValidDeviceId.ToLower(), connection.UserName);
                Assert.Equal("Secret", connection.Password);
                Assert.Equal("/", right.CurrentWorkingDirectory);
            }
        }

        internal const string ValidDeviceId = "BCDEFGHIJ";
    }
}
