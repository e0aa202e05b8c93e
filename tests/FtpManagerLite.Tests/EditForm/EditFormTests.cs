/*
 * Exercises the profile edit dialog against profiles stored in a fresh test database. Store writes
 * a profile through ProfileManager, Edit opens the dialog modally and runs a test's actions once
 * it is shown, and Reloaded restarts the store to read back what was persisted. Choose picks a
 * connection type the way a mouse click on the type menu does, raising the menu's item-clicked
 * event before the item's own click. The tests cover how stored source and destination pairs fill
 * the controls, what OK and Cancel save, renames, name clashes and input the dialog refuses.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AfmDatabaseLayer;
using FtpManagerLite.ConnectionProfileManager;
using FtpManagerLite.ConnectionProfileManager.EditConnectionProfile;
using FtpManagerLite.StringResources;
using FtpTransferCore.ClientSettings;
using FtpTransferCore.FtpComponentContract;
using FtpTransferCore.FtpComponentContract.Enums;
using TransferProfiles;
using Xunit;

namespace FtpManagerLite.Tests.EditForm
{
    /// <summary>
    /// The edit dialog as the main window opens it for a stored profile, driven through its own controls.
    /// Controls are found by the names InitializeComponent gives them (hidden-string tokens).
    /// </summary>
    public class EditFormTests
    {
        /// <summary>
        /// Names passed to Ui.Find for the source and destination type combos and for the OK and
        /// Cancel buttons.
        /// </summary>
        private const string SourceType = "3438", DestinationType = "3478", OkButton = "3054", CancelButton = "1020";
        /// <summary>
        /// Two different folders on the machine, used as the left and right local folder paths.
        /// </summary>
        private static readonly string Folder1 = Path.GetTempPath(), Folder2 = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

        private static LocalClientSettings Pc(string path)
        {
            return new LocalClientSettings { CurrentWorkingDirectory = path };
        }

        private static FtpClientSettings Ftp(string host, string user)
        {
            // Port, passive mode, password and working folder are fixed, so two calls with the
            // same host and user give settings that compare equal, which the save checks depend
            // on.
            var connection = new FtpConnectionSettings(host, 21, user, "secret") { Mode = FtpMode.Passive };
            return new FtpClientSettings { FtpConnectionSettings = connection, CurrentWorkingDirectory = "/in" };
        }

        private static MobileClientSettings Mobile(string id)
        {
            // The connection's user name is the lower-cased ID, while ID itself is set separately;
            // the mobile test checks ID after the dialog loads.
            return new MobileClientSettings { FtpConnectionSettings = new MobileConnectionSettings("0.0.0.1", 2121, id.ToLower(), "pin") { ID = id }, CurrentWorkingDirectory = "/" };
        }

        private static ITransferProfile Store(string name, IClientSettings source, IClientSettings destination)
        {
            var profile = new QuickConnectProfile(name, source, destination);
            // Adding the profile to ProfileManager lets the dialog and Reloaded find it later by
            // its ProfileGuid.
            ProfileManager.Instance.AddProfile(profile);
            return profile;
        }

        private static void Choose(Form form, string comboName, int index)
        {
            // Types are picked through the combo's drop-down menu items by position, with the
            // index meanings laid out in Pairs.
            ContextMenuStrip menu = Ui.Find<ImageComboBox>(form, comboName).DropDownMenu;
            ToolStripItem item = menu.Items[index];
            // As a mouse click on the item: the menu's ItemClicked first, then the item's Click.
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(item) });
            // OnItemClicked is protected on ToolStrip, hence the reflection above; PerformClick
            // then raises only the item's own Click.
            item.PerformClick();
        }

        /// <summary>
        /// Shows the dialog modally as the main window does, runs <paramref name="act"/> once it is up and
        /// closes it if the act left it open. Returns the dialog's result at the end of the act.
        /// </summary>
        private static DialogResult Edit(ITransferProfile profile, Action<EditTransferProfileForm> act)
        {
            // Stays None unless the Shown handler runs; once it does, it holds the dialog's result
            // as act left it.
            DialogResult result = DialogResult.None;
            using (var form = new EditTransferProfileForm(profile))
            {
                // Every validation request is answered with IsTransferInProgrss set to false, so
                // the dialog never sees a running transfer.
                form.ConnectionProfileSettingsValidated += (s, e) => e.IsTransferInProgrss = false;
                form.Shown += (s, e) =>
                {
                    act(form);
                    // The result is read before any close: an OK the dialog refused leaves None
                    // here, which the invalid-input test checks, whereas Close on a modal form
                    // sets Cancel.
                    result = form.DialogResult;
                    if (result == DialogResult.None)
                    {
                        // Without this close ShowDialog would not return, because act left the
                        // dialog open.
                        form.Close();
                    }
                };
                form.ShowDialog();
            }
            return result;
        }

        private static ITransferProfile Reloaded(string database, ITransferProfile profile)
        {
            // Restarting drops in-memory profiles and reloads them from the same database, so the
            // returned profile is the stored one.
            TestStore.Restart(database);
            return ProfileManager.Instance.GetProfile(profile.ProfileGuid);
        }

        /// <summary>
        /// Index meanings differ per side: for the source 0 is FTP and 1 is a PC folder; for the
        /// destination 0 is FTP, 1 is a mobile device and 2 is a PC folder.
        /// </summary>
        public static TheoryData<string, int, int, string, string> Pairs = new TheoryData<string, int, int, string, string>
        {
            { "pc-pc", 1, 2, "PC Folder 1", "PC Folder 2" },
            { "pc-ftp", 1, 0, "PC Folder", "FTP Connection" },
            { "ftp-pc", 0, 2, "FTP Connection", "PC Folder" },
            { "ftp-ftp", 0, 0, "FTP Connection 1", "FTP Connection 2" },
            { "pc-mobile", 1, 1, "PC Folder", "Mobile Device" },
        };

        [Theory]
        [MemberData(nameof(Pairs))]
        public void StoredPairOpensWithItsControlsAndValues(string pair, int sourceIndex, int destinationIndex, string sourceText, string destinationText)
        {
            TestStore.Fresh();
            // A source is a PC folder for pairs starting with "pc" and FTP otherwise; a
            // destination is a PC folder for "-pc", a mobile device for "mobile" and FTP
            // otherwise.
            IClientSettings source = pair.StartsWith("pc") ? (IClientSettings)Pc(Folder1) : Ftp("src.example", "alice");
            IClientSettings destination = pair.EndsWith("-pc") ? Pc(Folder2) : pair.EndsWith("mobile") ? (IClientSettings)Mobile("BCDE") : Ftp("dst.example", "bob");
            ITransferProfile profile = Store("Office", source, destination);

            Edit(profile, form =>
            {
                Assert.Equal("Office", form.ProfileName);
                Assert.Equal(sourceIndex, form.SourceConnectionTypeIndex);
                Assert.Equal(destinationIndex, form.DestinationConnectionTypeIndex);
                Assert.Equal(sourceText, form.SourceConnectionTypeText);
                Assert.Equal(destinationText, form.DestinationConnectionTypeText);
                // On each side only the settings control for the stored type is enabled.
                Assert.Equal(sourceIndex == 1, form.SourceLocalFolderSettingsControl.Enabled);
                Assert.Equal(sourceIndex == 0, form.SourceFtpConnectionSettingsControl.Enabled);
                Assert.Equal(destinationIndex == 2, form.DestinationLocalFolderSettingsControl.Enabled);
                Assert.Equal(destinationIndex == 0, form.DestinationFtpConnectionSettingsControl.Enabled);
                Assert.Equal(destinationIndex == 1, form.AndroidConnectionSettingsControl.Enabled);
                // A device destination leaves no FTP source to pick.
                Assert.Equal(destinationIndex != 1, Ui.Find<ImageComboBox>(form, SourceType).DropDownMenu.Items[0].Enabled);
                // The source control is chosen by which one is enabled, and its settings must
                // equal the stored source.
                Assert.Equal(source, form.SourceLocalFolderSettingsControl.Enabled ? form.SourceLocalFolderSettingsControl.FolderSettings : form.SourceFtpConnectionSettingsControl.FolderSettings);
                if (destinationIndex == 1)
                {
                    // For a mobile destination only the device ID is compared.
                    Assert.Equal("BCDE", ((MobileConnectionSettings)form.AndroidConnectionSettingsControl.FolderSettings.FtpConnectionSettings).ID);
                }
                else
                {
                    Assert.Equal(destination, destinationIndex == 2 ? form.DestinationLocalFolderSettingsControl.FolderSettings : form.DestinationFtpConnectionSettingsControl.FolderSettings);
                }
            });
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ChangedSideIsSavedByOkAndNotByCancel(bool ok)
        {
            string database = TestStore.Fresh();
            // Both sides start as local folders, so choosing FTP for the destination is a real
            // change of type.
            ITransferProfile profile = Store("Office", Pc(Folder1), Pc(Folder2));

            DialogResult result = Edit(profile, form =>
            {
                // Destination index 0 switches the right side to FTP before its fields are filled
                // in.
                Choose(form, DestinationType, 0);
                form.DestinationFtpConnectionSettingsControl.FtpAddress = "ftp.example.org";
                form.DestinationFtpConnectionSettingsControl.UserName = "bob";
                form.DestinationFtpConnectionSettingsControl.Password = "secret";
                form.DestinationFtpConnectionSettingsControl.RemoteFolderPath = "/up";
                Ui.Find<Button>(form, ok ? OkButton : CancelButton).PerformClick();
            });

            // The profile is reloaded in both cases, so OK and Cancel are each judged by what was
            // persisted.
            ITransferProfile saved = Reloaded(database, profile);
            Assert.Equal(ok ? DialogResult.OK : DialogResult.Cancel, result);
            if (ok)
            {
                // The destination is stored as RightFileManagerSettings; after OK it must be FTP
                // with the typed host, user and folder.
                var right = (FtpClientSettings)saved.RightFileManagerSettings;
                Assert.Equal("ftp.example.org", right.FtpConnectionSettings.Host);
                Assert.Equal("bob", right.FtpConnectionSettings.UserName);
                Assert.Equal("/up", right.CurrentWorkingDirectory);
            }
            else
            {
                // After Cancel the destination must still be the original local folder.
                Assert.Equal(Pc(Folder2), saved.RightFileManagerSettings);
            }
            Assert.Equal("Office", saved.Name);
            // The untouched source and the name must survive either way.
            Assert.Equal(Pc(Folder1), saved.LeftFileManagerSettings);
        }

        [Fact]
        public void MobileDestinationLeavesNoFtpSource()
        {
            TestStore.Fresh();
            ITransferProfile profile = Store("Office", Pc(Folder1), Pc(Folder2));

            Edit(profile, form =>
            {
                // Choosing the mobile destination disables the FTP source entry and changes the
                // heading; choosing FTP again enables that entry once more.
                Choose(form, DestinationType, 1);
                Assert.False(Ui.Find<ImageComboBox>(form, SourceType).DropDownMenu.Items[0].Enabled);
                Assert.Equal(Strings.TransferFilesBetweenPcToMobileDevice, form.MainHeading);
                Choose(form, DestinationType, 0);
                Assert.True(Ui.Find<ImageComboBox>(form, SourceType).DropDownMenu.Items[0].Enabled);
            });
        }

        [Fact]
        public void TypeChosenAfterTheButtonWasHiddenAndShownTakesEffect()
        {
            TestStore.Fresh();
            ITransferProfile profile = Store("Office", Pc(Folder1), Pc(Folder2));

            Edit(profile, form =>
            {
                ImageComboBox destinationType = Ui.Find<ImageComboBox>(form, DestinationType);
                destinationType.Visible = false;
                // Hiding and showing the combo again must not stop a later choice from taking
                // effect.
                destinationType.Visible = true;
                Choose(form, DestinationType, 0);
                Assert.True(form.DestinationFtpConnectionSettingsControl.Enabled);
            });
        }

        [Fact]
        public void TypeChosenWithTheFtpPortClearedKeepsTheDefaultName()
        {
            TestStore.Fresh();
            IClientSettings source = Ftp("src.example", "alice");
            // The stored name is the default ProfileNameCreator builds for this pair, which holds
            // the source host.
            ITransferProfile profile = Store(new ProfileNameCreator().CreateDefaultProfileName(source, Pc(Folder2)), source, Pc(Folder2));

            Edit(profile, form =>
            {
                // The source FTP port is left empty while the destination type changes, and the
                // name must still contain the source host.
                form.SourceFtpConnectionSettingsControl.Port = string.Empty;
                Choose(form, DestinationType, 0);
                Assert.True(form.DestinationFtpConnectionSettingsControl.Enabled);
                Assert.Contains("src.example", form.ProfileName);
            });
        }

        [Fact]
        public void RenameOnlyIsSaved()
        {
            string database = TestStore.Fresh();
            ITransferProfile profile = Store("Office", Pc(Folder1), Ftp("dst.example", "bob"));
            bool onlyRenamed = false;

            Edit(profile, form =>
            {
                form.ProfileName = "Home";
                Ui.Find<Button>(form, OkButton).PerformClick();
                // Both flags are read inside the act, while the form is still alive, because the
                // form is disposed when Edit returns.
                onlyRenamed = form.IsProfileOnlyRenamed && form.IsProfileEdited;
            });

            ITransferProfile saved = Reloaded(database, profile);
            Assert.True(onlyRenamed);
            Assert.Equal("Home", saved.Name);
            // A rename alone must leave the FTP destination as stored.
            Assert.Equal(Ftp("dst.example", "bob"), saved.RightFileManagerSettings);
        }

        [Fact]
        public void NameOfAnotherProfileIsMadeUnique()
        {
            string database = TestStore.Fresh();
            Store("Home", Pc(Folder2), Pc(Folder1));
            ITransferProfile profile = Store("Office", Pc(Folder1), Pc(Folder2));

            DialogResult result = Edit(profile, form =>
            {
                // "home" differs from the existing "Home" only in case, yet still clashes, so the
                // saved name gets " - 1" appended: "home - 1".
                form.ProfileName = "home";
                Ui.Find<Button>(form, OkButton).PerformClick();
            });

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("home - 1", Reloaded(database, profile).Name);
        }

        /// <summary>
        /// Three refused inputs: the name CON, an empty FTP address and an empty port; a null
        /// ftpAddress leaves the stored address as it is.
        /// </summary>
        [Theory]
        [InlineData("CON", null, "21")]
        [InlineData("Office", "", "21")]
        [InlineData("Office", null, "")]
        public void InvalidInputKeepsTheFormOpenAndSavesNothing(string name, string ftpAddress, string port)
        {
            string database = TestStore.Fresh();
            ITransferProfile profile = Store("Office", Pc(Folder1), Ftp("dst.example", "bob"));

            DialogResult result = Edit(profile, form =>
            {
                form.ProfileName = name;
                if (ftpAddress != null)
                {
                    form.DestinationFtpConnectionSettingsControl.FtpAddress = ftpAddress;
                }
                form.DestinationFtpConnectionSettingsControl.Port = port;
                Ui.Find<Button>(form, OkButton).PerformClick();
            });

            ITransferProfile saved = Reloaded(database, profile);
            // None shows that OK was refused and the dialog stayed open until Edit closed it.
            Assert.Equal(DialogResult.None, result);
            Assert.Equal("Office", saved.Name);
            // Nothing of the edit may reach the store: the name and FTP destination stay as
            // stored.
            Assert.Equal(Ftp("dst.example", "bob"), saved.RightFileManagerSettings);
        }
    }
}
