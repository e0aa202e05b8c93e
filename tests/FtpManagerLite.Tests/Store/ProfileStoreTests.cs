/*
 * Tests the profile and application-settings store. Profiles and settings saved through
 * ProfileManager and ApplicationSettingsManager must come back after TestStore.Restart reopens the
 * same database. Unique names take sequence numbers, add and remove raise events, and clones are
 * deep copies that compare by value. Each store test begins with TestStore.Fresh, so it sees only
 * what it adds itself. The clone test touches no store.
 */
using System.Collections.Generic;
using System.Linq;
using AfmDatabaseLayer;
using FtpTransferCore.ClientSettings;
using FtpTransferCore.FtpComponentContract;
using FtpTransferCore.FtpComponentContract.Enums;
using SettingsContract;
using TransferProfiles;
using Xunit;

namespace FtpManagerLite.Tests.Store
{
    public class ProfileStoreTests
    {
        /// <summary>
        /// Builds the same local side and implicit-FTPS server side for any name, so a second call
        /// serves as the expected value for the settings.
        /// </summary>
        private static QuickConnectProfile PcToFtp(string name)
        {
            var connection = new FtpConnectionSettings("ftp.example.test", 2121, "user", "secret") { Protocol = TransferProtocol.Ftps, SslMode = SslMode.Implicit };
            return new QuickConnectProfile(name, new LocalClientSettings { CurrentWorkingDirectory = "/home/user" },
                new FtpClientSettings { FtpConnectionSettings = connection, CurrentWorkingDirectory = "/pub" });
        }

        [Fact]
        public void ProfilesAndSettingsSurviveARestartOfTheStore()
        {
            string database = TestStore.Fresh();
            ProfileManager.Instance.AddProfile(PcToFtp("Office"));
            // A mobile profile checks that a second profile type keeps its concrete settings types
            // and its ID.
            var mobileSide = new MobileClientSettings { FtpConnectionSettings = new MobileConnectionSettings("10.0.0.2", 2121, "id", "pw") { ID = "ID" } };
            ProfileManager.Instance.AddProfile(new MobileQuickConnectProfile("Phone", new LocalClientSettings(), mobileSide));
            // This is set on the live instance. The clone taken next carries it, so it reaches the
            // store through UpdateApplicationSettings.
            ApplicationSettingsManager.Instance.ApplicationSettings.BackupFolderLocation = "/backups";
            var settings = (IApplicationSettings)ApplicationSettingsManager.Instance.ApplicationSettings.Clone();
            settings.ProxySettings.ConnectionType = ProxyConnectionType.Socks5;
            ApplicationSettingsManager.Instance.UpdateApplicationSettings(settings);

            TestStore.Restart(database);

            var profiles = ProfileManager.Instance.TransferProfiles.ToList();
            // The profiles come back in the order they were added.
            Assert.Equal(new[] { "Office", "Phone" }, profiles.Select(p => p.Name));
            // The names differ ("Office" against "x"), so only the right-hand settings are
            // compared, by value.
            Assert.Equal(PcToFtp("x").RightFileManagerSettings, profiles[0].RightFileManagerSettings);
            // The count of 2 holds only if the mobile profile is also a QuickConnectProfile, since
            // OfType includes derived types.
            Assert.Equal(2, ProfileManager.Instance.TransferProfiles.OfType<QuickConnectProfile>().Count());
            Assert.Equal("ID", ((MobileConnectionSettings)((MobileClientSettings)profiles[1].RightFileManagerSettings).FtpConnectionSettings).ID);
            Assert.Equal(ProxyConnectionType.Socks5, ApplicationSettingsManager.Instance.ApplicationSettings.ProxySettings.ConnectionType);
            Assert.Equal("/backups", ApplicationSettingsManager.Instance.ApplicationSettings.BackupFolderLocation);
        }

        [Fact]
        public void UniqueNamesTakeTheFirstFreeSequenceNumberThatTrimSequenceNumberRemoves()
        {
            TestStore.Fresh();
            var manager = ProfileManager.Instance;
            // No profile exists yet, so the name is returned unchanged.
            Assert.Equal("Institute", manager.GetUniqueProfileName("Institute"));
            manager.AddProfile(PcToFtp("Institute"));
            manager.AddProfile(PcToFtp("Institute - 1"));

            // The name check ignores case.
            Assert.True(manager.ProfileWithSameNameAlreadyExists("INSTITUTE"));
            Assert.Equal("Institute - 2", manager.GetUniqueProfileName("Institute"));
            // "Institute" and "Institute - 1" are taken, so 2 is the first free number. Starting
            // from "Institute - 1" gives the same result because its suffix is trimmed first.
            Assert.Equal("Institute - 2", manager.GetUniqueProfileName("Institute - 1"));
            Assert.Equal("Institute", manager.TrimSequenceNumber("Institute - 12"));
            // " - B" is not a number, so nothing is trimmed.
            Assert.Equal("A - B", manager.TrimSequenceNumber("A - B"));
        }

        [Fact]
        public void AddUpdateAndRemoveReachTheStoreAndAddAndRemoveTellTheirListeners()
        {
            string database = TestStore.Fresh();
            var manager = ProfileManager.Instance;
            var events = new List<string>();
            System.EventHandler<ProfileEventArgs> added = (s, e) => events.Add("added " + manager.GetProfile(e.ProfileGuid).Name);
            // Records whether the profile is already gone when the event fires. "True" means the
            // removal happens before listeners are told.
            System.EventHandler<ProfileEventArgs> deleted = (s, e) => events.Add("deleted " + (manager.GetProfile(e.ProfileGuid) == null));
            manager.ProfileAdded += added;
            manager.ProfileDeleted += deleted;
            try
            {
                var kept = PcToFtp("Kept");
                var removed = PcToFtp("Removed");
                manager.AddProfile(kept);
                manager.AddProfile(removed);
                // The same object is renamed and then saved. The expected events show that
                // UpdateProfile raises neither ProfileAdded nor ProfileDeleted.
                kept.Name = "Renamed";
                manager.UpdateProfile(kept);
                manager.RemoveProfile(removed.ProfileGuid);
            }
            finally
            {
                // The handlers are detached in finally because the manager is a singleton that
                // outlives this test.
                manager.ProfileAdded -= added;
                manager.ProfileDeleted -= deleted;
            }

            Assert.Equal(new[] { "added Kept", "added Removed", "deleted True" }, events);
            TestStore.Restart(database);
            // Only "Renamed" remains after the restart, so both the rename and the removal reached
            // the store.
            Assert.Equal("Renamed", Assert.Single(manager.TransferProfiles).Name);
        }

        [Fact]
        public void ACloneHasItsOwnGuidAndItsOwnSettings()
        {
            var profile = PcToFtp("Office");
            var clone = (ITransferProfile)profile.Clone();

            Assert.NotEqual(profile.ProfileGuid, clone.ProfileGuid);
            // The comparison covers client settings, not the GUID, so the clone starts out equal.
            Assert.True(profile.AreClientSettingsEqual(clone));
            ((FtpConnectionSettings)((FtpClientSettings)clone.RightFileManagerSettings).FtpConnectionSettings).Port = 21;
            // Changing the port on the clone makes the two unequal, so the clone's connection
            // settings are a separate object.
            Assert.False(profile.AreClientSettingsEqual(clone));
        }

        [Fact]
        public void SettingsUpdatesTellTheirListenersAndClonesAreDeepAndEqualByValue()
        {
            TestStore.Fresh();
            var manager = ApplicationSettingsManager.Instance;
            var live = manager.ApplicationSettings;
            // Each read returns the same live instance.
            Assert.Same(live, manager.ApplicationSettings);
            var updated = (IApplicationSettings)live.Clone();
            Assert.Equal(live, updated);
            updated.ProxySettings.ConnectionType = ProxyConnectionType.BypassProxy;
            updated.GeneralConnectionSettings.ServerResponseTimeout = 99;
            // Changing the clone's proxy leaves the live settings as they were, which shows the
            // clone is deep.
            Assert.NotEqual(ProxyConnectionType.BypassProxy, live.ProxySettings.ConnectionType);
            Assert.NotEqual(live, updated);

            int raised = 0;
            System.EventHandler handler = (s, e) => raised++;
            manager.ApplicationSettingsUpdated += handler;
            manager.UpdateApplicationSettings(updated);
            manager.ApplicationSettingsUpdated -= handler;

            // Exactly one event for one update, and afterwards the manager holds the new values.
            Assert.Equal(1, raised);
            Assert.Equal(99, manager.ApplicationSettings.GeneralConnectionSettings.ServerResponseTimeout);
        }
    }
}
