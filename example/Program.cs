/*
 * Opens the data store, loads the stored profiles into ProfileManager and then runs one action
 * chosen by the first command-line argument, mostly a Windows Forms dialog. Verbs that show a
 * dialog return 0 whatever the dialog's outcome; the usage line and an edit naming no stored
 * profile return 1. Print and Describe turn a profile into console text and are shared with the
 * new verb.
 */
using System;
using System.Linq;
using AFMUIControls.Settings;
using AfmDatabaseLayer;
using ApplicationSettingsPages;
using DSUtilities.CustomMessageBox;
using DSUtilities.Database;
using FtpManagerLite.ConnectionProfileManager.EditConnectionProfile;
using FtpManagerLite.ConnectionProfileManager.ExportProfiles;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.ImportWizard;
using FtpTransferCore.ClientSettings;
using FtpTransferCore.FtpComponentContract;
using FtpManagerLite.StringResources;
using ResourceStringLookup;
using TransferProfiles;

namespace Example
{
    /// <summary>
    /// The start: does the WPF main window's part for its Windows Forms dialogs, one verb each.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            // As the main window's constructor: the data store first, then the profiles.
            DatabaseLayer.Instance.Init(ResourceLookup.FGjawSGK0T(6256), FtpManagerLite.ProductInformation.ProductVersion.Major, ResourceLookup.FGjawSGK0T(7676));
            ProfileManager.Instance.Initialize(DatabaseLayer.Instance);

            // With no arguments the verb is the empty string, which matches no case and ends in
            // the usage line.
            string verb = args.Length > 0 ? args[0] : string.Empty;
            switch (verb)
            {
                case "list":
                    List();
                    return 0;
                case "export":
                    // As the main window's Export Profiles command: only when there is a profile to export.
                    if (ProfileManager.Instance.TransferProfiles.OfType<QuickConnectProfile>().Any())
                    {
                        // Reached only when a stored profile is a QuickConnectProfile or derives
                        // from it; otherwise no wizard opens and the verb still returns 0.
                        using (var form = new ExportWizard())
                            form.ShowDialog();
                    }
                    return 0;
                case "import":
                    // As the Import Profiles command, or the restore command when a backup file is named.
                    using (ImportWizard form = args.Length > 1 ? new ImportWizard(args[1]) : new ImportWizard())
                    {
                        // While the import dialog is open, its try link shows the same form as the
                        // try-afm verb; the handler is detached once ShowDialog returns, before
                        // the form is disposed.
                        form.TryAfmLinkClicked += ImportWizard_TryAfmLinkClicked;
                        form.ShowDialog();
                        form.TryAfmLinkClicked -= ImportWizard_TryAfmLinkClicked;
                    }
                    return 0;
                case "settings":
                    ShowApplicationSettingsForm();
                    return 0;
                case "try-afm":
                    ShowTryAfmForm();
                    return 0;
                case "new":
                    NewConnectionProfileVerb.AddNewConnectionProfile();
                    return 0;
                // The when clause sends edit without a second argument to the default case, so it
                // prints usage instead of reading a missing args[1].
                case "edit" when args.Length > 1:
                    return Edit(args[1]);
                default:
                    Console.WriteLine("usage: Example list|settings|try-afm|export|import [file]|new|edit NAME");
                    return 1;
            }
        }

        private static void ImportWizard_TryAfmLinkClicked(object sender, EventArgs e)
        {
            ShowTryAfmForm();
        }

        /// <summary>
        /// As the main window's ShowApplicationSettingsForm: OK with changed settings saves them.
        /// </summary>
        private static void ShowApplicationSettingsForm()
        {
            // Declared outside the using block so the restart notice appears only after the
            // settings form is disposed; each path that reaches that test has assigned it.
            bool generalSettingsChanged;
            using (var frm = new ConnectionSettingsForm(ApplicationSettingsTab.Application, true))
            {
                if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;

                IApplicationSettings updatedSettings = frm.GetUpdatedSettings();
                // Settings equal to the current ones end the method with nothing saved and no
                // notice.
                if (updatedSettings.Equals(ApplicationSettingsManager.Instance.ApplicationSettings))
                    return;
                // Worked out before UpdateApplicationSettings so the new language is compared with
                // the one still in force.
                generalSettingsChanged = updatedSettings.Language != ApplicationSettingsManager.Instance.ApplicationSettings.Language;
                ApplicationSettingsManager.Instance.UpdateApplicationSettings(updatedSettings);
                Console.WriteLine("settings saved");
            }

            if (generalSettingsChanged)
                new OkMsgBox(Strings.FTPManagerLiteNeedsToBeRestartedForTheLanguageChangeToTakeEffect, Strings.LanguageChanged, System.Windows.Forms.MessageBoxIcon.Information).ShowDialog();
        }

        /// <summary>
        /// As the main window's ShowTryAfmForm.
        /// </summary>
        private static void ShowTryAfmForm()
        {
            using (var form = new FtpManagerLite.TryAfmForm())
                form.ShowDialog();
        }

        private static void List()
        {
            foreach (ITransferProfile profile in ProfileManager.Instance.TransferProfiles)
            {
                Print(profile);
            }
        }

        /// <summary>
        /// As the main window's OpenConnectionProfileEditForm, for the stored profile of that name; no transfer
        /// runs here.
        /// </summary>
        private static int Edit(string name)
        {
            // String == is ordinal and case-sensitive, so names must match exactly; when several
            // profiles share a name, the first in TransferProfiles is edited.
            ITransferProfile transferProfile = ProfileManager.Instance.TransferProfiles.FirstOrDefault(p => p.Name == name);
            if (transferProfile == null)
            {
                Console.WriteLine("No profile is named {0}.", name);
                return 1;
            }

            using (var form = new EditTransferProfileForm(transferProfile))
            {
                // Every validation the form raises is answered with no transfer in progress.
                form.ConnectionProfileSettingsValidated += (sender, e) => e.IsTransferInProgrss = false;
                form.ShowDialog();
            }
            // Looked up again by Guid so the printout shows what ProfileManager holds once the
            // form has closed, not the object passed in.
            Print(ProfileManager.Instance.GetProfile(transferProfile.ProfileGuid));
            return 0;
        }

        internal static void Print(ITransferProfile profile)
        {
            Console.WriteLine("{0}\n  left:  {1}\n  right: {2}", profile.Name, Describe(profile.LeftFileManagerSettings), Describe(profile.RightFileManagerSettings));
        }

        private static string Describe(IClientSettings settings)
        {
            var local = settings as LocalClientSettings;
            if (local != null)
            {
                return "PC folder " + local.CurrentWorkingDirectory;
            }

            // Any side that is not LocalClientSettings is cast to IFtpClientSettings, so a
            // settings object of another type throws InvalidCastException here.
            var ftp = (IFtpClientSettings)settings;
            IFtpConnectionSettings connection = ftp.FtpConnectionSettings;
            var mobile = connection as MobileConnectionSettings;
            // A mobile connection gets a prefix naming its ID before the address.
            string device = mobile != null ? "device " + mobile.ID + " at " : string.Empty;
            return string.Format("{0}{1}://{2}@{3}:{4}{5}{6}", device, connection.Protocol.ToString().ToLowerInvariant(),
                connection.UseAnonymousCredential ? "anonymous" : connection.UserName, connection.Host, connection.Port,
                ftp.CurrentWorkingDirectory, connection.Protocol == FtpTransferCore.FtpComponentContract.Enums.TransferProtocol.Ftps ? " (" + connection.SslMode + ", " + connection.Mode + ")" : " (" + connection.Mode + ")");
        }
    }
}
