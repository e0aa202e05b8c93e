/*
 * A wizard form that imports connection profiles from a backup file in three pages: backup file
 * selection, profile selection and import. Each constructor builds a page navigator and an
 * ImportWizardLogic, both bound to this form. It then creates the three pages, disables the last
 * two and hands them to the logic, which registers them and subscribes to their events. The form
 * exposes button, caption and instruction-text properties that the logic switches as pages change.
 * Next and Back clicks and form closing are forwarded to the logic. The second constructor
 * preselects a given backup file and uses its folder as the backup location.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.BackupFileRetriever;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileImporter;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileRetriever;
using FtpManagerLite.StringResources;
using AfmDatabaseLayer;
using System.IO;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.ImportWizard
{
    public sealed class ImportWizard : WizardTemplate, IImportWizard
    {
        private ImportWizardLogic logic;
        private EventHandler tryAfmLinkClicked;
        private IContainer components;

        // Constructors
        // ************

        /// <summary>
        /// Initializes a new instance of the ImportWizard class
        /// </summary>
        public ImportWizard()
        {
            InitializeComponent();

            // The navigator and the logic both hold this form, so they must be created after
            // InitializeComponent has set up the inherited buttons.
            ImportWizardPageNavigator navigator = new ImportWizardPageNavigator(this);
            logic = new ImportWizardLogic(this);

            BackupFileSelection.BackupFileSelectionPage backupFilesRetrieverPage =
                new BackupFileSelection.BackupFileSelectionPage(navigator,
                                             ApplicationSettingsManager.Instance.ApplicationSettings
                                                .BackupFolderLocation);

            ImportProfilesUi.ImportProfilesPage profilesRetrieverPage = new ImportProfilesUi.ImportProfilesPage(navigator);
            // The later pages start disabled; only the backup selection page is usable when the
            // wizard opens.
            profilesRetrieverPage.Enabled = false;

            ProfileImportWizard.ProfileImportPage profilesImporterPage = new ProfileImportWizard.ProfileImportPage(navigator);
            profilesImporterPage.Enabled = false;

            logic.Initialize(backupFilesRetrieverPage, profilesRetrieverPage, profilesImporterPage);
        }

        /// <summary>
        /// Initializes a new instance of the ImportWizard class with specific FileSystemBackup archive
        /// </summary>
        /// <param name="backupFileFullName">Full path to FileSystemBackup archive</param>
        public ImportWizard(string backupFileFullName)
        {
            InitializeComponent();

            ImportWizardPageNavigator navigator = new ImportWizardPageNavigator(this);
            logic = new ImportWizardLogic(this);

            // The folder part of the given path becomes the browsed location, and the full path is
            // passed so that file can be preselected.
            BackupFileSelection.BackupFileSelectionPage backupFilesRetrieverPage =
                new BackupFileSelection.BackupFileSelectionPage(navigator,
                                             Path.GetDirectoryName(backupFileFullName),
                                             backupFileFullName);

            ImportProfilesUi.ImportProfilesPage profilesRetrieverPage = new ImportProfilesUi.ImportProfilesPage(navigator);
            profilesRetrieverPage.Enabled = false;

            ProfileImportWizard.ProfileImportPage profilesImporterPage = new ProfileImportWizard.ProfileImportPage(navigator);
            profilesImporterPage.Enabled = false;

            logic.Initialize(backupFilesRetrieverPage, profilesRetrieverPage, profilesImporterPage);
        }

        /// <summary>
        /// Flag indicating whether the Next button is visible
        /// </summary>
        public bool IsNextButtonVisible
        {
            get { return btnNext.Visible; }
            set { btnNext.Visible = value; }
        }

        /// <summary>
        /// Text used in Cancel button
        /// </summary>
        public string CancelButtonText
        {
            get { return btnCancel.Text; }
            set { btnCancel.Text = value; }
        }

        /// <summary>
        /// Flag indicating whether the Back button is visible
        /// </summary>
        public bool IsBackButtonVisible
        {
            get { return btnBack.Visible; }
            set { btnBack.Visible = value; }
        }

        /// <summary>
        /// Flag indicating whether the Next button is enabled
        /// </summary>
        public bool IsNextButtonEnabled
        {
            get { return btnNext.Enabled; }
            set { btnNext.Enabled = value; }
        }

        /// <summary>
        /// Flag indicating whether the "Accept" button is enabled
        /// </summary>
        public bool IsAcceptButtonEnabled
        {
            // Reads true only while Enter activates Next; after SetAcceptButtonAsClose it reads
            // false because AcceptButton is then btnCancel.
            get { return AcceptButton == btnNext; }
            // Setting false clears AcceptButton, so pressing Enter no longer triggers Next.
            set { AcceptButton = value ? btnNext : null; }
        }

        /// <summary>
        /// Flag indicating whether the "Cancel" button is enabled
        /// </summary>
        public bool IsCancelButtonEnabled
        {
            get { return CancelButton == btnCancel; }
            // Setting false clears CancelButton, so pressing Escape no longer triggers Cancel.
            set { CancelButton = value ? btnCancel : null; }
        }

        /// <summary>
        /// Flag indicating whether the Back button is enabled
        /// </summary>
        public bool IsBackButtonEnabled
        {
            get { return btnBack.Enabled; }
            set { btnBack.Enabled = value; }
        }

        public void SetAcceptButtonAsClose()
        {
            // Enter then activates the Cancel button, which the logic relabels Close once the
            // import completes.
            AcceptButton = btnCancel;
        }

        /// <summary>
        /// Text used in main instruction label
        /// </summary>
        public string MainInstructionText
        {
            get { return lblMainInstruction.Text; }
            set { lblMainInstruction.Text = value; }
        }

        protected override void btnNext_Click(object sender, EventArgs e)
        {
            logic.NextButtonClick();
        }

        protected override void btnBack_Click(object sender, EventArgs e)
        {
            logic.BackButtonClick();
        }

        public event EventHandler TryAfmLinkClicked
        {
            // Lock-free subscription: the handler is combined with a snapshot of the field and
            // stored only if the field still equals that snapshot. Otherwise the loop retries with
            // the value another thread wrote, so no concurrent subscription is lost.
            add
            {
                EventHandler original;
                EventHandler comparand;

                original = this.tryAfmLinkClicked;

                do
                {
                    comparand = original;
                    var desired = (EventHandler)Delegate.Combine(comparand, value);
                    original = System.Threading.Interlocked.CompareExchange(ref this.tryAfmLinkClicked, desired, comparand);
                } while (original != comparand);
            }

            // Same compare-and-swap loop as add, using Delegate.Remove, so concurrent
            // unsubscriptions do not overwrite each other.
            remove
            {
                EventHandler original;
                EventHandler comparand;

                original = this.tryAfmLinkClicked;

                do
                {
                    comparand = original;
                    var desired = (EventHandler)Delegate.Remove(comparand, value);
                    original = System.Threading.Interlocked.CompareExchange(ref this.tryAfmLinkClicked, desired, comparand);
                } while (original != comparand);
            }
        }

        public void RaiseTryAfmLinkClickedEvent()
        {
            // Copying the field to a local means a concurrent removal cannot turn it null between
            // the check and the call.
            EventHandler handler = tryAfmLinkClicked;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs on every close, including Escape, Cancel and closing after completion, and lets the
        /// logic cancel any running import.
        /// </summary>
        private void ImportWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            logic.OnFormClosing();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies localized resources to the inherited template controls and makes Next the
        /// default Enter button until the logic changes it. It also wires FormClosing to the logic.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ImportWizard));
            this.pnlBottomButtons.SuspendLayout();
            this.SuspendLayout();
            //
            // lblMainInstruction
            //
            componentResourceManager.ApplyResources(this.lblMainInstruction, "lblMainInstruction");
            //
            // pnlBottomButtons
            //
            componentResourceManager.ApplyResources(this.pnlBottomButtons, "pnlBottomButtons");
            //
            // btnCancel
            //
            componentResourceManager.ApplyResources(this.btnCancel, "btnCancel");
            //
            // pnlBase
            //
            this.pnlBase.BorderStyle = System.Windows.Forms.BorderStyle.None;
            componentResourceManager.ApplyResources(this.pnlBase, "pnlBase");
            //
            // btnBack
            //
            componentResourceManager.ApplyResources(this.btnBack, "btnBack");
            //
            // btnNext
            //
            componentResourceManager.ApplyResources(this.btnNext, "btnNext");
            //
            // btnFinish
            //
            componentResourceManager.ApplyResources(this.btnFinish, "btnFinish");
            //
            // AcceptButton
            //
            this.AcceptButton = this.btnNext;
            //
            // ImportWizard
            //
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ImportWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportWizard_FormClosing);
            this.pnlBottomButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Explicit implementation so the logic can close the form through IImportWizard.
        /// Form.Close raises FormClosing, which reaches OnFormClosing in the logic.
        /// </summary>
        void IImportWizard.Close()
        {
            base.Close();
        }
    }
}
