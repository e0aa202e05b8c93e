using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AfmDatabaseLayer;
using BackupFileSelection;
using DSUtilities.Controls.DSListView;
using FtpManagerLite.ConnectionProfileManager.ExportProfiles;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.ImportWizard;
using FtpManagerLite.StringResources;
using FtpTransferCore.ClientSettings;
using FtpTransferCore.FtpComponentContract;
using FtpTransferCore.FtpComponentContract.Enums;
using ImportProfilesUi;
using ProfileExport;
using ProfileExportPages;
using TransferProfiles;
using Xunit;

namespace FtpManagerLite.Tests.ImportExport
{
    /// <summary>
    /// Backup and restore through the real export and import wizards, driven as a user would.
    /// </summary>
    public class ImportExportTests : IDisposable
    {
        /// <summary>
        /// A folder of its own per test, deleted with its content in Dispose.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public ImportExportTests()
        {
            TestStore.Fresh();
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static QuickConnectProfile PcToFtp(string name)
        {
            // FTPS with implicit SSL, which is not the default, so the import has to carry SslMode
            // back (checked at the end).
            var connection = new FtpConnectionSettings("ftp.example.test", 2121, "user", "secret") { Protocol = TransferProtocol.Ftps, SslMode = SslMode.Implicit };
            return new QuickConnectProfile(name, new LocalClientSettings { CurrentWorkingDirectory = "/home/user" },
                new FtpClientSettings { FtpConnectionSettings = connection, CurrentWorkingDirectory = "/pub" });
        }

        private static QuickConnectProfile FtpToPc(string name)
        {
            return new QuickConnectProfile(name, new FtpClientSettings { FtpConnectionSettings = new FtpConnectionSettings("files.example.test", 21, "anna", "pw") },
                new LocalClientSettings { CurrentWorkingDirectory = "/srv" });
        }

        private string Backup(string fileName, params ITransferProfile[] profiles)
        {
            string path = Path.Combine(_folder, fileName);
            // Writes the backup directly through ProfileExporter, without the wizard.
            Assert.True(ProfileExporter.SaveProfiles(path, profiles.ToList()));
            return path;
        }

        private static List<string> StoredNames()
        {
            return ProfileManager.Instance.TransferProfiles.Select(p => p.Name).OrderBy(n => n).ToList();
        }

        /// <summary>
        /// The export wizard, shown, with this test's folder and the file name "Profiles", after Next.
        /// </summary>
        private ExportWizard StartExport()
        {
            var wizard = new ExportWizard();
            wizard.Show();
            // Lets the shown wizard handle its pending messages before its fields are set.
            Application.DoEvents();
            var page = (ExportFolderPage)wizard.CurrentPage;
            Ui.Field<TextBox>(page, "_txtBackupFolderPath").Text = _folder;
            Ui.Field<TextBox>(page, "_txtExportFileName").Text = "Profiles";
            Ui.Field<Button>(wizard, "nextButton").PerformClick();
            return wizard;
        }

        private static ImportWizard ShowImportWizard(string backupFile)
        {
            ImportWizard wizard = backupFile == null ? new ImportWizard() : new ImportWizard(backupFile);
            wizard.Show();
            Application.DoEvents();
            return wizard;
        }

        /// <summary>
        /// Next on the first page, then waits for the profile list to load.
        /// </summary>
        private static ImportProfilesPage OpenProfileList(ImportWizard wizard)
        {
            Ui.Field<Button>(wizard, "btnNext").PerformClick();
            var page = (ImportProfilesPage)wizard.CurrentPage;
            // The Back button is enabled only once loading has finished.
            Ui.WaitFor(() => Ui.Field<Button>(wizard, "btnBack").Enabled);
            return page;
        }

        private static void Import(string backupFile, bool removeExisting)
        {
            using (ImportWizard wizard = ShowImportWizard(backupFile))
            {
                ImportProfilesPage page = OpenProfileList(wizard);
                // Next is enabled only when the file loaded as a valid backup.
                Assert.True(Ui.Field<Button>(wizard, "btnNext").Enabled);
                Ui.Field<CheckBox>(page, "_removeAddedProfilesCheckBox").Checked = removeExisting;
                Ui.Field<Button>(wizard, "btnNext").PerformClick();
                // The Cancel button turns into Close when the import is done.
                Ui.WaitFor(() => Ui.Field<Button>(wizard, "btnCancel").Text == Strings.Close);
            }
        }

        [Fact]
        public void ExportedProfilesComeBackIntoAnEmptiedStore()
        {
            ProfileManager.Instance.AddProfile(PcToFtp("Office"));
            ProfileManager.Instance.AddProfile(FtpToPc("Server"));
            // Copied before removal so the stored settings can be compared after the round trip.
            List<ITransferProfile> exported = ProfileManager.Instance.TransferProfiles.ToList();

            using (ExportWizard wizard = StartExport())
            {
                Ui.WaitFor(() => Ui.Field<Button>(wizard, "cancelButton").Text == Strings.Close_Button_Text);
                Assert.Equal(Strings.Export_Wizard_Page_2_Main_Heading_For_Complete, Ui.Field<Label>(wizard, "headingLabel").Text);
            }
            // The export writes exactly one backup file.
            Assert.Single(Directory.GetFiles(_folder));
            foreach (ITransferProfile profile in exported)
            {
                ProfileManager.Instance.RemoveProfile(profile.ProfileGuid);
            }

            // The import wizard opens on the folder the export remembered.
            Import(null, false);

            List<ITransferProfile> imported = ProfileManager.Instance.TransferProfiles.OrderBy(p => p.Name).ToList();
            Assert.Equal(new[] { "Office", "Server" }, imported.Select(p => p.Name));
            // Pairs by index: both lists hold "Office" then "Server", exported in the order added
            // and imported sorted by name.
            for (int i = 0; i < exported.Count; i++)
            {
                Assert.Equal(exported[i].LeftFileManagerSettings, imported[i].LeftFileManagerSettings);
                Assert.Equal(exported[i].RightFileManagerSettings, imported[i].RightFileManagerSettings);
            }
            // imported[0] is "Office", whose right side holds the FTPS settings.
            Assert.Equal(SslMode.Implicit, ((FtpClientSettings)imported[0].RightFileManagerSettings).FtpConnectionSettings.SslMode);
        }

        [Fact]
        public void ClosingTheExportWizardAsTheExportStartsWritesNoFile()
        {
            ProfileManager.Instance.AddProfile(PcToFtp("Office"));

            using (ExportWizard wizard = StartExport())
            {
                // Closed before the export's first step, which waits for this thread, has run.
                wizard.Close();
            }
            // Gives the UI about a second to run any pending export step before the folder is
            // checked.
            for (int i = 0; i < 100; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }

            Assert.Empty(Directory.GetFiles(_folder));
        }

        [Fact]
        public void ImportWithRemoveExistingProfilesReplacesTheStoredOnes()
        {
            string backup = Backup("replace.afmp", PcToFtp("Office"), FtpToPc("Server"));
            ProfileManager.Instance.AddProfile(PcToFtp("Old"));
            ProfileManager.Instance.AddProfile(PcToFtp("Office"));

            Import(backup, true);

            // The stored "Old" and the stored "Office" are gone, and the backup's "Office" goes in
            // without a suffix.
            Assert.Equal(new[] { "Office", "Server" }, StoredNames());
        }

        [Fact]
        public void AnImportedProfileWhoseNameIsTakenGetsAUniqueName()
        {
            string backup = Backup("clash.afmp", PcToFtp("Office"));
            ProfileManager.Instance.AddProfile(FtpToPc("Office"));

            Import(backup, false);

            // A clashing name gets " - 1" appended, and the stored profile keeps its name.
            Assert.Equal(new[] { "Office", "Office - 1" }, StoredNames());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ACorruptedOrRemovedBackupFileShowsTheErrorBannerAndAllowsOnlyBack(bool removedWhenLoadingStarts)
        {
            string backup = Path.Combine(_folder, "broken.afmp");
            File.WriteAllText(backup, "not a backup");
            ProfileManager.Instance.AddProfile(PcToFtp("Office"));

            using (ImportWizard wizard = ShowImportWizard(backup))
            {
                if (removedWhenLoadingStarts)
                {
                    // Gone after the first page checked it, as the profile list starts loading.
                    ((Control)wizard.GetPage(typeof(ImportProfilesPage))).VisibleChanged += (s, e) => File.Delete(backup);
                }
                ImportProfilesPage page = OpenProfileList(wizard);

                BannerMessageWithLink banner = Ui.Field<DSListView>(page, "_profilesListView").BannerMessageWithLink;
                // A removed file and a corrupted one show the same red banner.
                Assert.Equal(string.Format(Strings.FileCorruptedBannerMessage, Environment.NewLine), banner.Message);
                Assert.Equal(Color.Red, banner.MessageColor);
                Assert.False(Ui.Field<Button>(wizard, "btnNext").Enabled);
                Assert.False(Ui.Field<CheckBox>(page, "_removeAddedProfilesCheckBox").Enabled);

                Ui.Field<Button>(wizard, "btnBack").PerformClick();
                Assert.IsType<BackupFileSelectionPage>(wizard.CurrentPage);
            }
            // A failed load changes nothing in the store.
            Assert.Equal(new[] { "Office" }, StoredNames());
        }

        [Fact]
        public void RestoreOpensTheNamedBackupFileSelected()
        {
            Backup("a.afmp", PcToFtp("First"));
            string second = Backup("b.afmp", FtpToPc("Second"));

            using (ImportWizard wizard = ShowImportWizard(second))
            {
                // Opened with the second file, the wizard selects it and not the first in the
                // folder.
                Assert.Equal(second, ((BackupFileSelectionPage)wizard.CurrentPage).SelectedBackupFileFullName);
            }
            Import(second, false);

            Assert.Equal(new[] { "Second" }, StoredNames());
        }

        [Fact]
        public void AFolderLeftUnchangedKeepsTheListAndTheChosenFile()
        {
            string first = Backup("a.afmp", PcToFtp("First"));
            Backup("b.afmp", FtpToPc("Second"));

            using (ImportWizard wizard = ShowImportWizard(first))
            {
                var page = (BackupFileSelectionPage)wizard.CurrentPage;
                DSListView files = Ui.Field<DSListView>(page, "lvwBackupFileList");
                // Selects a file other than the one the wizard opened with.
                files.Items[1].Selected = true;
                string chosen = page.SelectedBackupFileFullName;

                // Change..., then Cancel in the folder dialog.
                Ui.OnDialog<Form>(dialog => dialog.DialogResult = DialogResult.Cancel);
                Ui.Click(page, "btnChange");
                Assert.Equal(chosen, page.SelectedBackupFileFullName);

                // Focus passes through the folder box with no edit.
                Ui.Field<TextBox>(page, "txtBackupDirectory").Focus();
                files.Focus();
                Application.DoEvents();
                Assert.Equal(chosen, page.SelectedBackupFileFullName);
            }
        }

        [Fact]
        public void AFolderThatDoesNotExistShowsTheErrorBannerAndBlocksNext()
        {
            Backup("a.afmp", PcToFtp("First"));

            using (ImportWizard wizard = ShowImportWizard(Path.Combine(_folder, "a.afmp")))
            {
                var page = (BackupFileSelectionPage)wizard.CurrentPage;
                TextBox folderBox = Ui.Field<TextBox>(page, "txtBackupDirectory");
                folderBox.Text = Path.Combine(_folder, "missing");
                // Enter in the folder box is simulated by calling the page's private key handler.
                page.GetType().GetMethod("HandleKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { folderBox, new KeyEventArgs(Keys.Enter) });

                DSListView files = Ui.Field<DSListView>(page, "lvwBackupFileList");
                // A missing folder leaves the file list empty and shows a red banner.
                Assert.Empty(files.Items);
                Assert.Equal(string.Format(Strings.FolderDoesNotExistsBannerMessage, Environment.NewLine), files.BannerMessageWithLink.Message);
                Assert.Equal(Color.Red, files.BannerMessageWithLink.MessageColor);
                Assert.False(Ui.Field<Button>(wizard, "btnNext").Enabled);
            }
        }
    }
}
