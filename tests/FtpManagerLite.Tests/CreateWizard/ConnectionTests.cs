using System;
using System.IO;
using System.Windows.Forms;
using FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile;
using FtpManagerLite.ConnectionProfileManager.FtpConnection;
using FtpManagerLite.Tests.FileManagers;
using FtpTransferCore.UiControls.FtpConnectionTester;
using FtpTransferCore.UiControls.FtpFolderBrowser;
using Xunit;
using static FtpManagerLite.Tests.CreateWizard.WizardJobTests;

namespace FtpManagerLite.Tests.CreateWizard
{
    /// <summary>
    /// Test connection and Browse of a PC to FTP page against the loopback FTP server that
    /// test.sh starts (tests/servers/servers.sh).
    /// </summary>
    public class ConnectionTests
    {
        /// <summary>
        /// Fills the FTP page of a new PC to FTP profile from the loopback server's variables; the
        /// password is a parameter so a test can also try a wrong one.
        /// </summary>
        private static FtpConnectionSettingsControl OpenLiveFtp(CreateConnectionProfileWizard wizard, string password)
        {
            var ftp = OpenPcToFtp(wizard);
            FillFtp(ftp, LoopbackServers.Variable("FTP_TEST_HOST"), LoopbackServers.Variable("FTP_TEST_USER"), password);
            ftp.Port = LoopbackServers.Variable("FTP_TEST_PORT");
            return ftp;
        }

        /// <summary>
        /// Lambdas cannot capture out parameters, so the dialog handler writes to locals that are
        /// copied out after the click.
        /// </summary>
        private static void TestConnection(FtpConnectionSettingsControl ftp, out bool successful, out string status)
        {
            bool result = false;
            string text = null;
            // Registered before the click that opens the dialog, so the handler is in place when
            // the form shows.
            Ui.OnDialog<TestFtpConnectionForm>(form =>
            {
                // A Continuous progress bar is taken as the end of the connection attempt; the
                // result is read only then.
                Ui.WaitFor(() => Ui.Field<ProgressBar>(form, "progressBar").Style == ProgressBarStyle.Continuous);
                result = form.IsConnectionSuccessful;
                text = Ui.Field<Label>(form, "lblStatus").Text;
                form.Close();
            });
            Ui.Click(ftp, "testFtpConnectionButton");
            successful = result;
            status = text;
        }

        [Fact]
        public void TestConnection_SucceedsOrShowsTheServersError()
        {
            using (var wizard = OpenWizard())
            {
                var ftp = OpenLiveFtp(wizard, LoopbackServers.Variable("FTP_TEST_PASSWORD"));
                bool successful;
                string succeeded, failed;
                TestConnection(ftp, out successful, out succeeded);
                // The status text is the assertion message, so a failed run shows why.
                Assert.True(successful, succeeded);
                Assert.False(ftp.IsAnonymous);

                ftp.Password = "wrong";
                TestConnection(ftp, out successful, out failed);
                Assert.False(successful);
                Assert.False(string.IsNullOrEmpty(failed));
                // A refused login must show its own text, not the success message.
                Assert.NotEqual(succeeded, failed);
            }
        }

        [Fact]
        public void Browse_ListsRemoteFolders()
        {
            string root = Path.Combine(LoopbackServers.Variable("TEST_SERVERS_DIR"), "ftp");
            // A fresh name (32 hex digits, no hyphens) keeps this folder apart from earlier runs.
            string folder = Guid.NewGuid().ToString("N");
            // Created straight on disk under the server's ftp root; "inner" is what the first
            // listing must show.
            Directory.CreateDirectory(Path.Combine(root, folder, "inner"));
            using (var wizard = OpenWizard())
            {
                var ftp = OpenLiveFtp(wizard, LoopbackServers.Variable("FTP_TEST_PASSWORD"));
                ftp.RemoteFolderPath = "/" + folder;
                Ui.OnDialog<FtpFolderBrowserForm>(form =>
                {
                    var folders = Ui.Field<ListBox>(form, "lstFolders");
                    Ui.WaitFor(() => folders.Items.Contains("inner"));
                    // Up leads to the root, whose listing holds the new folder; OK then picks "/".
                    Ui.Click(form, "btnUp");
                    Ui.WaitFor(() => folders.Items.Contains(folder));
                    Ui.Click(form, "btnOk");
                });
                Ui.Click(ftp, "browseButton");

                Assert.Equal("/", ftp.RemoteFolderPath);
            }
        }
    }
}
