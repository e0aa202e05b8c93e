/*
 * Drives the application settings dialog through its own controls and checks what reaches the
 * settings store. The private helper opens ConnectionSettingsForm modally, runs the test's actions
 * once it is shown, and on OK saves the dialog's settings only when they differ from the current
 * ones. Each test starts on a fresh store from TestStore, and the saving test restarts on that
 * same database before reading back, so its asserts see persisted values rather than the in-memory
 * instance.
 */
using System.Windows.Forms;
using AFMUIControls.Settings;
using AfmDatabaseLayer;
using ApplicationSettingsPages;
using DSUtilities.Controls.Themes;
using SettingsContract;
using Xunit;
using static FtpManagerLite.Tests.Dialogs.DialogRunner;

namespace FtpManagerLite.Tests.Dialogs
{
    public class SettingsDialogTests
    {
        /// <summary>
        /// As the main window's ShowApplicationSettingsForm: OK with changed settings saves them.
        /// </summary>
        private static void ShowApplicationSettingsForm(ApplicationSettingsTab tab, System.Action<Form> userActions)
        {
            using (var frm = new ConnectionSettingsForm(tab, true))
            {
                // ShowDialog returns only after the user actions have closed the form, and any
                // result other than OK, such as Cancel, returns before anything is saved.
                if (ShowDialog(frm, () => userActions(frm)) != DialogResult.OK)
                    return;

                IApplicationSettings updatedSettings = frm.GetUpdatedSettings();
                // Settings equal to the current ones are not written, so an OK with nothing
                // changed leaves the store untouched.
                if (updatedSettings.Equals(ApplicationSettingsManager.Instance.ApplicationSettings))
                    return;
                ApplicationSettingsManager.Instance.UpdateApplicationSettings(updatedSettings);
            }
        }

        [Fact]
        public void ChangesMadeInTheDialogAreSavedByOk()
        {
            // The database returned here is kept so the store can be restarted on it once the
            // dialog has closed.
            string database = TestStore.Fresh();

            ShowApplicationSettingsForm(ApplicationSettingsTab.Application, form =>
            {
                // Each combo index is cast from its enum, and the asserts compare enum values, so
                // the test relies on every combo listing its items in enum order.
                Ui.Find<ComboBox>(form, "cmbLanguage").SelectedIndex = (int)ApplicationLanguage.German;
                Ui.Find<CheckBox>(form, "chkLaunchOnWindowsStart").Checked = true;
                Ui.Find<CheckBox>(form, "chkMinimizeOnLaunch").Checked = true;
                Ui.Find<CheckBox>(form, "chkMinimizeOnClose").Checked = true;
                Ui.Find<CheckBox>(form, "chkShowPassword").Checked = true;
                Ui.Find<ComboBox>(form, "cmbTheme").SelectedIndex = (int)ControlsTheme.Office2010Silver;
                Ui.Find<NumericUpDown>(form, "nudServerResponseTimeout").Value = 75;
                Ui.Find<ComboBox>(form, "cmbProxyType").SelectedIndex = (int)ProxyConnectionType.Socks5;
                Ui.Find<TextBox>(form, "txtProxyHost").Text = "proxy.example.test";
                Ui.Find<TextBox>(form, "txtProxyPort").Text = "1080";
                Ui.Find<CheckBox>(form, "chkProxyAuthentication").Checked = true;
                Ui.Find<TextBox>(form, "txtProxyUserName").Text = "proxyuser";
                Ui.Find<TextBox>(form, "txtProxyPassword").Text = "proxypass";
                // OK is clicked last so the dialog closes with OK and the helper goes on to save.
                Click(form, "btnOk");
            });

            // Restarting reloads settings from the database, so the asserts check stored values
            // rather than the object the dialog updated.
            TestStore.Restart(database);
            IApplicationSettings saved = ApplicationSettingsManager.Instance.ApplicationSettings;
            Assert.Equal(ApplicationLanguage.German, saved.Language);
            Assert.True(saved.LaunchOnWindowsStart && saved.OnLaunchMinimizeAppInSysTray && saved.OnCloseMinimizeAppInSysTray && saved.ShowPassword);
            Assert.Equal(ControlsTheme.Office2010Silver, saved.ApplicationTheme);
            Assert.Equal(75, saved.GeneralConnectionSettings.ServerResponseTimeout);
            // The whole proxy record is checked with one equality, so all six proxy fields typed
            // into the dialog must round-trip.
            Assert.Equal(new ProxySettings { ConnectionType = ProxyConnectionType.Socks5, Host = "proxy.example.test", Port = 1080, AuthenticationRequired = true, UserName = "proxyuser", Password = "proxypass" },
                saved.ProxySettings);
        }

        [Fact]
        public void ADialogClosedWithoutChangesChangesNothing()
        {
            TestStore.Fresh();
            // The clone gives a baseline that is a separate object from the live settings compared
            // against it at the end.
            IApplicationSettings before = (IApplicationSettings)ApplicationSettingsManager.Instance.ApplicationSettings.Clone();
            IApplicationSettings updated = null;

            using (var frm = new ConnectionSettingsForm(ApplicationSettingsTab.ProxySettings, true))
            {
                // An untouched dialog closed with OK must still report OK; the settings it yields
                // are compared with the baseline afterwards.
                Assert.Equal(DialogResult.OK, ShowDialog(frm, () => Click(frm, "btnOk")));
                updated = frm.GetUpdatedSettings();
            }
            ShowApplicationSettingsForm(ApplicationSettingsTab.Application, form =>
            {
                Ui.Find<CheckBox>(form, "chkShowPassword").Checked = true;
                Ui.Find<ComboBox>(form, "cmbProxyType").SelectedIndex = (int)ProxyConnectionType.Http;
                // Cancel after edits makes the helper return before saving, so neither edit may
                // reach the store.
                Click(form, "btnCancel");
            });

            Assert.Equal(before, updated);
            Assert.Equal(before, ApplicationSettingsManager.Instance.ApplicationSettings);
        }
    }
}
