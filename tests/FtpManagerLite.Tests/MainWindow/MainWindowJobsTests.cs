/*
 * Replays two main-window jobs. The first saves UI state through the settings manager's on-close
 * path, then reopens the same database with TestStore.Restart to read it back as a new start
 * would. The second adds and removes a value under the current user's Run registry key through
 * SystemUtilities. The first test relies on the ProfileManager and ApplicationSettingsManager
 * singletons, which the assembly attribute in TestStore keeps from being shared by parallel tests.
 */
using System.Drawing;
using AfmDatabaseLayer;
using DSUtilities.SystemInformation;
using Microsoft.Win32;
using Xunit;

namespace FtpManagerLite.Tests.MainWindow
{
    /// <summary>
    /// What the main window's jobs end in outside WPF, called as the window calls it.
    /// </summary>
    public class MainWindowJobsTests
    {
        [Fact]
        public void UiStateSavedOnCloseIsThereAtTheNextStart()
        {
            // A fresh database means the selected profile found after the restart can only be the
            // one added here.
            string database = TestStore.Fresh();
            var profile = new TransferProfiles.QuickConnectProfile("Office", new FtpTransferCore.ClientSettings.LocalClientSettings(), new FtpTransferCore.ClientSettings.LocalClientSettings());
            ProfileManager.Instance.AddProfile(profile);
            ProfileManager.Instance.SelectedProfileGuid = profile.ProfileGuid;

            // As SaveUiStateSettings: the live settings are changed, then saved without listeners.
            IApplicationSettings settings = ApplicationSettingsManager.Instance.ApplicationSettings;
            settings.QuickConnectProfileSequence = new System.Collections.Generic.List<string> { profile.ProfileGuid };
            settings.SelectedProfileGuid = ProfileManager.Instance.SelectedProfileGuid;
            settings.ApplicationState.MainWindowSize = new Size(800, 600);
            settings.ApplicationState.MainWindowLocation = new Point(10, 20);
            settings.ProfileExplorerControlState.Width = 152;
            settings.ProfileExplorerControlState.IsExpanded = false;
            // Counts ApplicationSettingsUpdated events. The on-close save must raise none, unlike
            // UpdateApplicationSettings, which raises one.
            int raised = 0;
            System.EventHandler handler = (s, e) => raised++;
            ApplicationSettingsManager.Instance.ApplicationSettingsUpdated += handler;
            ApplicationSettingsManager.Instance.UpdateApplicationSettingsOnApplicationClosed(settings);
            ApplicationSettingsManager.Instance.ApplicationSettingsUpdated -= handler;

            // Reinitialises the database layer and the profile manager on the same file, so the
            // settings read next come from the store and not from memory.
            TestStore.Restart(database);

            IApplicationSettings loaded = ApplicationSettingsManager.Instance.ApplicationSettings;
            Assert.Equal(0, raised);
            // The loaded settings must be a new object that is equal by value to the saved one, so
            // every field changed above came back, not only the ones checked below.
            Assert.NotSame(settings, loaded);
            Assert.Equal(settings, loaded);
            Assert.Equal("Office", ProfileManager.Instance.GetProfile(loaded.SelectedProfileGuid).Name);
            Assert.Equal(new Size(800, 600), loaded.ApplicationState.MainWindowSize);
            Assert.False(loaded.ProfileExplorerControlState.IsExpanded);
        }

        [Fact]
        public void StartWithTheSystemIsSwitchedOnAndOff()
        {
            const string name = "FtpManagerLite.Tests autostart";
            const string runKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

            SystemUtilities.EnableLaunchAppOnWindowsStartup(new LaunchParameter { ApplicationName = name, ApplicationPath = "/opt/app/FtpManagerLite.exe" });
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(runKey))
            {
                // The stored value is the path wrapped in double quotes.
                Assert.Equal("\"/opt/app/FtpManagerLite.exe\"", key.GetValue(name));
            }

            SystemUtilities.DisableLaunchAppOnWindowsStartup(name);
            // The second call finds no value to remove and must not throw, or the test fails here.
            SystemUtilities.DisableLaunchAppOnWindowsStartup(name);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(runKey))
            {
                // GetValue gives null for a missing value. The Run key itself must still open,
                // since a null key would throw here.
                Assert.Null(key.GetValue(name));
            }
        }
    }
}
