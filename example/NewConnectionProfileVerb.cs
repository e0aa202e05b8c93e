/*
 * Runs the connection profile wizard and, only when it closes with OK, stores the new profile,
 * prints it with the chosen follow-up action and then acts on that action.
 */
using System;
using System.Windows.Forms;
using AfmDatabaseLayer;
using FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile;

namespace Example
{
    /// <summary>
    /// Verb "new": what the main window's AddNewConnectionProfile does, outside WPF.
    /// </summary>
    internal static class NewConnectionProfileVerb
    {
        internal static void AddNewConnectionProfile()
        {
            using (CreateConnectionProfileWizard form = new CreateConnectionProfileWizard())
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                ProfileManager.Instance.AddProfile(form.TransferProfile);
                Program.Print(form.TransferProfile);
                Console.WriteLine("  action: {0}", form.CreateConnectionProfileAction);

                switch (form.CreateConnectionProfileAction)
                {
                    case CreateConnectionProfileAction.OpenConnection:
                        // The transfer tabs are the main window's; the example selects the profile.
                        ProfileManager.Instance.SelectedProfileGuid = form.TransferProfile.ProfileGuid;
                        break;

                    case CreateConnectionProfileAction.CreateAnotherProfile:
                        // Another profile is made by calling this method again inside the using
                        // block, so each finished wizard is disposed only after every later one
                        // has closed; cancelling any wizard ends the chain.
                        AddNewConnectionProfile();
                        break;
                }
            }
        }
    }
}
