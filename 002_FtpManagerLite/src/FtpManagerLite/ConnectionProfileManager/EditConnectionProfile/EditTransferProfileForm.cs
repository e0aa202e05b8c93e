/*
 * A Windows Forms dialog for editing a transfer profile: a name plus a source and a destination,
 * each chosen from a drop-down menu and filled in through FTP, local-folder or Android settings
 * controls. The form holds almost no rules of its own. It exposes its controls through
 * IEditConnectionProfileForm properties and forwards each user action to an
 * EditConnectionProfileLogic built in the constructor. That logic reads and writes the form back
 * through the same properties and reports results by calling
 * RaiseConnectionProfileSettingsValidated. Control creation must finish before the logic is built,
 * because the logic is handed this form and immediately drives its controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DSUtilities;
using AfmDatabaseLayer;
using DSUtilities.Controls;
using DSUtilities.Controls.Themes;
using DSUtilities.Templates;
using FtpTransferCore.FtpComponentContract.Enums;
using TransferProfiles;
using FtpManagerLite.ConnectionProfileManager.FtpConnection;
using FtpManagerLite.ConnectionProfileManager.LocalFolderSettings;
using FtpManagerLite.StringResources;
using FtpManagerLite.ConnectionProfileManager.AndroidConnection;
using DSUtilities.IO;

namespace FtpManagerLite.ConnectionProfileManager.EditConnectionProfile
{
	public sealed class EditTransferProfileForm : ThemedFormTemplate, IEditConnectionProfileForm
    {
        #region Object database

        /// <summary>
        /// Holds the editing rules for this form; every event handler below only checks a guard and
        /// delegates here.
        /// </summary>
        readonly EditConnectionProfileLogic editConnectionProfileLogic;

        #endregion
        #region Class Constructor


        [DebuggerStepThrough]
        public EditTransferProfileForm(ITransferProfile transferProfile)
        {
            // Must run before the logic is created: the logic receives this form and Initialize
            // reaches controls such as txtProfileName through the properties, which would still be
            // null otherwise.
            InitializeComponent();
            editConnectionProfileLogic = new EditConnectionProfileLogic(
                this,
                transferProfile,
                ProfileManager.Instance,
                IOFactory.Instance.CreateDirectoryValidator(),
                new MessageBox()
                );
            editConnectionProfileLogic.Initialize();
        }

        #endregion

        public string ProfileName
        {
            [DebuggerStepThrough]
            get { return txtProfileName.Text; }
            [DebuggerStepThrough]
            set { txtProfileName.Text = value; }
        }

        public string MainHeading
        {
            [DebuggerStepThrough]
            get { return lblHeading.Text; }
            [DebuggerStepThrough]
            set { lblHeading.Text = value; }
        }

        public string SourceConnectionTypeText
        {
            [DebuggerStepThrough]
            get { return cmbSourceConnType.Text; }
            [DebuggerStepThrough]
            set { cmbSourceConnType.Text = value; }
        }

        public string DestinationConnectionTypeText
        {
            [DebuggerStepThrough]
            get { return cmbDestConnType.Text; }
            [DebuggerStepThrough]
            set { cmbDestConnType.Text = value; }
        }

        public ILocalFolderSettingsControl SourceLocalFolderSettingsControl
        {
            [DebuggerStepThrough]
            get { return localForSource; }
        }

        public ILocalFolderSettingsControl DestinationLocalFolderSettingsControl
        {
            [DebuggerStepThrough]
            get { return localForDestination; }
        }

        public IFtpConnectionSettingsControl SourceFtpConnectionSettingsControl
        {
            [DebuggerStepThrough]
            get { return ftpForSource; }
        }

        public IFtpConnectionSettingsControl DestinationFtpConnectionSettingsControl
        {
            [DebuggerStepThrough]
            get { return ftpForDestination; }
        }

        /// <summary>
        /// Returned as the concrete control type rather than an interface, and there is one such
        /// control, used when the destination is a mobile device.
        /// </summary>
        public AndroidConnectionSettingsControl AndroidConnectionSettingsControl
        {
            [DebuggerStepThrough]
            get { return androidConnectionSettingsControl; }
        }

        /// <summary>
        /// miDestinationDevice_Click assigns this from a cast SourceConnectionType value, so the
        /// source combo's item order must match that enum's order.
        /// </summary>
        public int SourceConnectionTypeIndex
        {
            [DebuggerStepThrough]
            get { return cmbSourceConnType.SelectedIndex; }
            [DebuggerStepThrough]
            set { cmbSourceConnType.SelectedIndex = value; }
        }

        public int DestinationConnectionTypeIndex
        {
            [DebuggerStepThrough]
            get { return cmbDestConnType.SelectedIndex; }
            [DebuggerStepThrough]
            set { cmbDestConnType.SelectedIndex = value; }
        }

        /// <summary>
        /// Backs IsProfileOnlyRenamed; the form itself never reads or sets it, so its meaning is
        /// whatever the logic assigns.
        /// </summary>
        bool isEditProfileNameModified = false;

        public bool IsProfileOnlyRenamed
        {
            [DebuggerStepThrough]
            get { return isEditProfileNameModified; }
            [DebuggerStepThrough]
            set { isEditProfileNameModified = value; }
        }

        /// <summary>
        /// Like the flag above, it is only stored here; the logic sets it and callers read it after
        /// the dialog closes.
        /// </summary>
        bool isProfileEdited = false;

        public bool IsProfileEdited
        {
            [DebuggerStepThrough]
            get { return isProfileEdited; }
            [DebuggerStepThrough]
            set { isProfileEdited = value; }
        }

        /// <summary>
        /// Exposed so the logic can act on the cancel button when a local folder control raises
        /// ChangeCancelButtonRequested.
        /// </summary>
        public Button FormCancelButton
        {
            [DebuggerStepThrough]
            get { return btnCancel; }
        }

        /// <summary>
        /// Read straight from the FTP control whether or not the destination is currently FTP, so
        /// the value only matters when that control is in use.
        /// </summary>
        public TransferProtocol DestinationTransferProtocol
        {
            [DebuggerStepThrough]
            get { return ftpForDestination.TransferProtocol; }
        }

        public TransferProtocol SourceTransferProtocol
        {
            [DebuggerStepThrough]
            get { return ftpForSource.TransferProtocol; }
        }

        #region Public Methods

        [DebuggerStepThrough]
        public void SelectProfileName()
        {
            txtProfileName.SelectAll();
        }

        [DebuggerStepThrough]
        public void SetErrorProvider(string message)
        {
            erpProfileNameProvider.SetError(txtProfileName, message);
            txtProfileName.Focus();
        }

        [DebuggerStepThrough]
        public void ClearErrorProvider()
        {
            erpProfileNameProvider.Clear();
        }

        #endregion

        #region Event Definition

        /// <summary>
        /// The delegate is invoked while the lock is held, so an add or remove on another thread
        /// waits until every handler returns; a handler on the same thread can still subscribe,
        /// since Monitor locks are reentrant.
        /// </summary>
        [DebuggerStepThrough]
        public void RaiseConnectionProfileSettingsValidated(ConnectionProfileSettingsValidatedEventArgs eventArgs)
        {
            lock (connectionProfileSettingsValidatedEventHandlerLock)
            {
                if (connectionProfileSettingsValidated != null)
                    connectionProfileSettingsValidated(this, eventArgs);
            }
        }

        /// <summary>
        /// Guards the delegate field below across add, remove and raise.
        /// </summary>
        readonly object connectionProfileSettingsValidatedEventHandlerLock = new object();
        EventHandler<ConnectionProfileSettingsValidatedEventArgs> connectionProfileSettingsValidated;

        public event EventHandler<ConnectionProfileSettingsValidatedEventArgs> ConnectionProfileSettingsValidated
        {
            add
            {
                lock (connectionProfileSettingsValidatedEventHandlerLock)
                {
                    connectionProfileSettingsValidated += value;
                }
            }
            remove
            {
                lock (connectionProfileSettingsValidatedEventHandlerLock)
                {
                    connectionProfileSettingsValidated -= value;
                }
            }
        }

        #endregion

        /// <summary>
        /// IsSelectedIndexChanged keeps a re-pick of the already selected item from doing anything.
        /// Choosing FTP for the destination re-enables the source's server item, which the device
        /// choice disables, and passes FolderType.Destination to the logic.
        /// </summary>
        void destinationMenuItemFtpFolder_Click(object sender, EventArgs e)
        {
            if (cmbDestConnType.IsSelectedIndexChanged)
            {
                EnableAllCmnuItemsForSourceFolder();
                editConnectionProfileLogic.DestinationChanged(FolderType.Destination);
            }
        }

        /// <summary>
        /// Items[0] is mnuItemServer because of the AddRange order in InitializeComponent;
        /// reordering the menu would change which item this toggles.
        /// </summary>
        void EnableAllCmnuItemsForSourceFolder()
        {
            sourceContextMenuStrip.Items[0].Enabled = true;
        }

        /// <summary>
        /// The local-folder destination also re-enables the source server item, and passes
        /// FolderType.Source to the logic.
        /// </summary>
        void destinationMenuItemLocalFolder_Click(object sender, EventArgs e)
        {
            if (cmbDestConnType.IsSelectedIndexChanged)
            {
                EnableAllCmnuItemsForSourceFolder();
                editConnectionProfileLogic.DestinationChanged(FolderType.Source);
            }
        }

        /// <summary>
        /// Source choices use the same mapping as the destination ones: the server item passes
        /// FolderType.Destination, the local item passes FolderType.Source.
        /// </summary>
        private void mnuItemServer_Click(object sender, EventArgs e)
        {
            if (cmbSourceConnType.IsSelectedIndexChanged)
            {
                editConnectionProfileLogic.SourceChanged(FolderType.Destination);
            }
        }

        private void mnuItemLocalComputer_Click(object sender, EventArgs e)
        {
            if (cmbSourceConnType.IsSelectedIndexChanged)
            {
                editConnectionProfileLogic.SourceChanged(FolderType.Source);
            }
        }

        /// <summary>
        /// A device destination disables the source's server item. If the source FTP control is
        /// currently enabled, the source is first switched to a local folder and the logic is told.
        /// The order matters: the logic has already handled the source change when it processes the
        /// device destination.
        /// </summary>
        private void miDestinationDevice_Click(object sender, EventArgs e)
        {
            if (cmbDestConnType.IsSelectedIndexChanged)
            {
                DisableFtpCmnuItemForSourceFolder();
                if (SourceFtpConnectionSettingsControl.Enabled)
                {
                    SourceConnectionTypeIndex = (int)SourceConnectionType.LocalFolder;
                    editConnectionProfileLogic.SourceChanged(FolderType.Source);
                }
                editConnectionProfileLogic.DestinationChanged(FolderType.MobileDevice);
            }
        }

        /// <summary>
        /// Public so the logic can apply the same restriction when it loads an existing profile.
        /// </summary>
        public void DisableFtpCmnuItemForSourceFolder()
        {
            sourceContextMenuStrip.Items[0].Enabled = false;
        }

        #region Button Click Event Handler

        /// <summary>
        /// Moving focus to the OK button first makes the profile name box raise Leave, which runs
        /// UpdateProfileNameIfItIsNullOrEmpty before OkClicked reads the result.
        /// </summary>
        void btnOk_Click(object sender, EventArgs e)
        {
            btnOk.Focus();
            editConnectionProfileLogic.OkClicked();
        }

        #endregion

        #region Check Changes Event Handler

        void profileSettings_ClearErrorProvidersRequested(object sender, EventArgs e)
        {
            editConnectionProfileLogic.ClearErrorProvidersRequested();
        }

        #endregion

        #region InputString TextBox Event Handler

        /// <summary>
        /// A blank name gets a default as soon as focus leaves the box, which is also what the OK
        /// handler depends on.
        /// </summary>
        void txtProfileName_Leave(object sender, EventArgs e)
        {
            editConnectionProfileLogic.UpdateProfileNameIfItIsNullOrEmpty();
        }

        #endregion

        /// <summary>
        /// TextChanged also fires when the logic assigns ProfileName in code, so
        /// SetIsUserDefinedProfileName runs for those changes too. Any edit clears a previous name
        /// error.
        /// </summary>
        void txtProfileName_TextChanged(object sender, EventArgs e)
        {
            editConnectionProfileLogic.SetIsUserDefinedProfileName();
            ClearErrorProvider();
        }

        void sourceAndDestFolderSettings_ChangeCancelButtonRequested(object sender, ChangeCancelButtonRequestedEventArgs e)
        {
            editConnectionProfileLogic.CancelButtonChanged(e);
        }

        /// <summary>
        /// Raised by both FTP controls and the Android control. The local folder controls do not
        /// raise it, so only those settings lead the logic to regenerate a default name.
        /// </summary>
        private void profileSettingsChanged(object sender, EventArgs e)
        {
            editConnectionProfileLogic.SetDefaultProfileName();
        }

        #region Form Designer

        IContainer components;
        Label lblConnections;
        GroupLine grpLineConnections;
        Label lblProfileName;
        PathTextBox txtProfileName;
        GroupLine grpLineProfileName;
        ImageComboBox cmbSourceConnType;
        ImageComboBox cmbDestConnType;
        Button btnOk;
        Button btnCancel;
        FtpConnectionSettingsControl ftpForSource;
        FtpConnectionSettingsControl ftpForDestination;
        LocalFolderSettingsControl localForDestination;
        LocalFolderSettingsControl localForSource;
        ContextMenuStrip sourceContextMenuStrip;
        ToolStripMenuItem mnuItemLocalComputer;
        ToolStripMenuItem mnuItemServer;
        ContextMenuStrip destinationContextMenuStrip;
        ToolStripMenuItem destinationMenuItemLocalFolder;
        ToolStripMenuItem destinationMenuItemFtpFolder;
        ErrorProviderEx erpProfileNameProvider;
        ToolStripMenuItem miDestinationDevice;
        AndroidConnectionSettingsControl androidConnectionSettingsControl;

        /// <summary>
        /// components owns the context menus and the error provider; the child controls are
        /// disposed through the base form's Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Control names and resource keys come from ResourceStringLookup by number. Each
        /// SetChildIndex(x, 0) call brings x to the front, so the last call ends up topmost in
        /// z-order. OK and Cancel become the form's AcceptButton and CancelButton, and Cancel's
        /// DialogResult closes the dialog without any logic call.
        /// </summary>
        void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditTransferProfileForm));
            lblConnections = new Label();
            grpLineConnections = new GroupLine();
            lblProfileName = new Label();
            txtProfileName = new PathTextBox();
            grpLineProfileName = new GroupLine();
            btnOk = new Button();
            btnCancel = new Button();
            sourceContextMenuStrip = new ContextMenuStrip(components);
            mnuItemServer = new ToolStripMenuItem();
            mnuItemLocalComputer = new ToolStripMenuItem();
            destinationContextMenuStrip = new ContextMenuStrip(components);
            destinationMenuItemFtpFolder = new ToolStripMenuItem();
            miDestinationDevice = new ToolStripMenuItem();
            destinationMenuItemLocalFolder = new ToolStripMenuItem();
            erpProfileNameProvider = new ErrorProviderEx(components);
            androidConnectionSettingsControl = new AndroidConnectionSettingsControl();
            cmbSourceConnType = new ImageComboBox();
            cmbDestConnType = new ImageComboBox();
            ftpForSource = new FtpConnectionSettingsControl();
            localForSource = new LocalFolderSettingsControl();
            localForDestination = new LocalFolderSettingsControl();
            ftpForDestination = new FtpConnectionSettingsControl();
            pnlCommandArea.SuspendLayout();
            pnlControlArea.SuspendLayout();
            sourceContextMenuStrip.SuspendLayout();
            destinationContextMenuStrip.SuspendLayout();
            ((ISupportInitialize)erpProfileNameProvider).BeginInit();
            SuspendLayout();
            // 
            // lblHeading
            // 
            resources.ApplyResources(lblHeading, ResourceStringLookup.ResourceLookup.GetString(2872));
            // 
            // pnlCommandArea
            // 
            pnlCommandArea.Controls.Add(btnCancel);
            pnlCommandArea.Controls.Add(btnOk);
            resources.ApplyResources(pnlCommandArea, ResourceStringLookup.ResourceLookup.GetString(2896));
            // 
            // pnlControlArea
            // 
            pnlControlArea.Controls.Add(androidConnectionSettingsControl);
            pnlControlArea.Controls.Add(lblConnections);
            pnlControlArea.Controls.Add(grpLineConnections);
            pnlControlArea.Controls.Add(lblProfileName);
            pnlControlArea.Controls.Add(txtProfileName);
            pnlControlArea.Controls.Add(grpLineProfileName);
            pnlControlArea.Controls.Add(cmbSourceConnType);
            pnlControlArea.Controls.Add(cmbDestConnType);
            pnlControlArea.Controls.Add(ftpForSource);
            pnlControlArea.Controls.Add(localForSource);
            pnlControlArea.Controls.Add(localForDestination);
            pnlControlArea.Controls.Add(ftpForDestination);
            resources.ApplyResources(pnlControlArea, ResourceStringLookup.ResourceLookup.GetString(2928));
            pnlControlArea.Controls.SetChildIndex(ftpForDestination, 0);
            pnlControlArea.Controls.SetChildIndex(localForDestination, 0);
            pnlControlArea.Controls.SetChildIndex(localForSource, 0);
            pnlControlArea.Controls.SetChildIndex(ftpForSource, 0);
            pnlControlArea.Controls.SetChildIndex(cmbDestConnType, 0);
            pnlControlArea.Controls.SetChildIndex(cmbSourceConnType, 0);
            pnlControlArea.Controls.SetChildIndex(grpLineProfileName, 0);
            pnlControlArea.Controls.SetChildIndex(txtProfileName, 0);
            pnlControlArea.Controls.SetChildIndex(lblProfileName, 0);
            pnlControlArea.Controls.SetChildIndex(grpLineConnections, 0);
            pnlControlArea.Controls.SetChildIndex(lblConnections, 0);
            pnlControlArea.Controls.SetChildIndex(androidConnectionSettingsControl, 0);
            pnlControlArea.Controls.SetChildIndex(lblHeading, 0);
            // 
            // lblConnections
            // 
            resources.ApplyResources(lblConnections, ResourceStringLookup.ResourceLookup.GetString(2960));
            lblConnections.Name = ResourceStringLookup.ResourceLookup.GetString(2960);
            // 
            // grpLineConnections
            // 
            grpLineConnections.CustomXmlPath = null;
            grpLineConnections.LineColor = SystemColors.ControlDark;
            resources.ApplyResources(grpLineConnections, ResourceStringLookup.ResourceLookup.GetString(3030));
            grpLineConnections.Name = ResourceStringLookup.ResourceLookup.GetString(3030);
            grpLineConnections.SelectedTheme = default(ControlsTheme);
            // 
            // lblProfileName
            // 
            resources.ApplyResources(lblProfileName, ResourceStringLookup.ResourceLookup.GetString(556));
            lblProfileName.Name = ResourceStringLookup.ResourceLookup.GetString(556);
            // 
            // txtProfileName
            // 
            resources.ApplyResources(txtProfileName, ResourceStringLookup.ResourceLookup.GetString(814));
            txtProfileName.Name = ResourceStringLookup.ResourceLookup.GetString(814);
            txtProfileName.TextChanged += new EventHandler(txtProfileName_TextChanged);
            txtProfileName.Leave += new EventHandler(txtProfileName_Leave);
            // 
            // grpLineProfileName
            // 
            grpLineProfileName.CustomXmlPath = null;
            grpLineProfileName.LineColor = SystemColors.ControlDark;
            resources.ApplyResources(grpLineProfileName, ResourceStringLookup.ResourceLookup.GetString(1666));
            grpLineProfileName.Name = ResourceStringLookup.ResourceLookup.GetString(1666);
            grpLineProfileName.SelectedTheme = default(ControlsTheme);
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, ResourceStringLookup.ResourceLookup.GetString(3054));
            btnOk.Name = ResourceStringLookup.ResourceLookup.GetString(3054);
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new EventHandler(btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, ResourceStringLookup.ResourceLookup.GetString(1020));
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = ResourceStringLookup.ResourceLookup.GetString(1020);
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // sourceContextMenuStrip
            // 
            sourceContextMenuStrip.Items.AddRange(new ToolStripItem[] { mnuItemServer, mnuItemLocalComputer });
            sourceContextMenuStrip.Name = ResourceStringLookup.ResourceLookup.GetString(3068);
            resources.ApplyResources(sourceContextMenuStrip, ResourceStringLookup.ResourceLookup.GetString(3098));
            // 
            // mnuItemServer
            // 
            resources.ApplyResources(mnuItemServer, ResourceStringLookup.ResourceLookup.GetString(3130));
            mnuItemServer.Image = Properties.Resources.FTPServerMachine_24x24;
            mnuItemServer.Name = ResourceStringLookup.ResourceLookup.GetString(3130);
            mnuItemServer.Tag = ResourceStringLookup.ResourceLookup.GetString(3178);
            mnuItemServer.Click += new EventHandler(mnuItemServer_Click);
            // 
            // mnuItemLocalComputer
            // 
            resources.ApplyResources(mnuItemLocalComputer, ResourceStringLookup.ResourceLookup.GetString(3188));
            mnuItemLocalComputer.Image = Properties.Resources.LocalMachine_24x24;
            mnuItemLocalComputer.Name = ResourceStringLookup.ResourceLookup.GetString(3188);
            mnuItemLocalComputer.Tag = ResourceStringLookup.ResourceLookup.GetString(2332);
            mnuItemLocalComputer.Click += new EventHandler(mnuItemLocalComputer_Click);
            // 
            // destinationContextMenuStrip
            // 
            destinationContextMenuStrip.Items.AddRange(new ToolStripItem[] { destinationMenuItemFtpFolder, miDestinationDevice, destinationMenuItemLocalFolder });
            destinationContextMenuStrip.Name = ResourceStringLookup.ResourceLookup.GetString(3234);
            resources.ApplyResources(destinationContextMenuStrip, ResourceStringLookup.ResourceLookup.GetString(3266));
            // 
            // destinationMenuItemFtpFolder
            // 
            resources.ApplyResources(destinationMenuItemFtpFolder, ResourceStringLookup.ResourceLookup.GetString(3300));
            destinationMenuItemFtpFolder.Image = Properties.Resources.FTPServerMachine_24x24;
            destinationMenuItemFtpFolder.Name = ResourceStringLookup.ResourceLookup.GetString(3300);
            destinationMenuItemFtpFolder.Tag = ResourceStringLookup.ResourceLookup.GetString(3178);
            destinationMenuItemFtpFolder.Click += new EventHandler(destinationMenuItemFtpFolder_Click);
            // 
            // miDestinationDevice
            // 
            resources.ApplyResources(miDestinationDevice, ResourceStringLookup.ResourceLookup.GetString(3350));
            miDestinationDevice.Image = Properties.Resources.MobileDevice_24x24;
            miDestinationDevice.Name = ResourceStringLookup.ResourceLookup.GetString(3350);
            miDestinationDevice.Click += new EventHandler(miDestinationDevice_Click);
            // 
            // destinationMenuItemLocalFolder
            // 
            resources.ApplyResources(destinationMenuItemLocalFolder, ResourceStringLookup.ResourceLookup.GetString(3390));
            destinationMenuItemLocalFolder.Image = Properties.Resources.LocalMachine_24x24;
            destinationMenuItemLocalFolder.Name = ResourceStringLookup.ResourceLookup.GetString(3390);
            destinationMenuItemLocalFolder.Tag = ResourceStringLookup.ResourceLookup.GetString(2332);
            destinationMenuItemLocalFolder.Click += new EventHandler(destinationMenuItemLocalFolder_Click);
            // 
            // erpProfileNameProvider
            // 
            erpProfileNameProvider.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
            erpProfileNameProvider.ContainerControl = this;
            // 
            // androidConnectionSettingsControl
            // 
            androidConnectionSettingsControl.BackColor = Color.Transparent;
            resources.ApplyResources(androidConnectionSettingsControl, ResourceStringLookup.ResourceLookup.GetString(1840));
            androidConnectionSettingsControl.Name = ResourceStringLookup.ResourceLookup.GetString(1840);
            androidConnectionSettingsControl.SettingsChanged += new EventHandler<EventArgs>(profileSettingsChanged);
            // 
            // cmbSourceConnType
            // 
            cmbSourceConnType.DropDownMenu = sourceContextMenuStrip;
            resources.ApplyResources(cmbSourceConnType, ResourceStringLookup.ResourceLookup.GetString(3438));
            cmbSourceConnType.Image = Properties.Resources.LocalMachine_24x24;
            cmbSourceConnType.Name = ResourceStringLookup.ResourceLookup.GetString(3438);
            cmbSourceConnType.UseVisualStyleBackColor = true;
            // 
            // cmbDestConnType
            // 
            cmbDestConnType.DropDownMenu = destinationContextMenuStrip;
            resources.ApplyResources(cmbDestConnType, ResourceStringLookup.ResourceLookup.GetString(3478));
            cmbDestConnType.Image = Properties.Resources.FTPServerMachine_24x24;
            cmbDestConnType.Name = ResourceStringLookup.ResourceLookup.GetString(3478);
            cmbDestConnType.UseVisualStyleBackColor = true;
            // 
            // ftpForSource
            // 
            ftpForSource.BackColor = Color.Transparent;
            ftpForSource.BrowseButtonText = Strings.Browse3;
            ftpForSource.FtpAddress = "";
            ftpForSource.FtpAddressLabelText = Strings.FTPAddress;
            ftpForSource.FtpProtocolSelectedIndex = 0;
            ftpForSource.IsAnonymous = false;
            ftpForSource.IsExplicitOptionChecked = true;
            ftpForSource.IsExplicitOptionVisible = false;
            ftpForSource.IsImplicitOptionChecked = false;
            ftpForSource.IsImplicitOptionVisible = false;
            ftpForSource.IsPassiveMode = true;
            ftpForSource.IsPasswordFieldEnabled = true;
            ftpForSource.IsUserNameFieldEnabled = true;
            resources.ApplyResources(ftpForSource, ResourceStringLookup.ResourceLookup.GetString(3528));
            ftpForSource.Name = ResourceStringLookup.ResourceLookup.GetString(3528);
            ftpForSource.Password = "";
            ftpForSource.PasswordLabelText = Strings.Password;
            ftpForSource.Port = ResourceStringLookup.ResourceLookup.GetString(1544);
            ftpForSource.PortLabelText = Strings.Port;
            ftpForSource.RemoteFolderPath = "";
            ftpForSource.SftpSettingsButtonText = Strings.SFTPSettings;
            ftpForSource.TestFtpConnectionButtonText = Strings.TestConnection;
            ftpForSource.TransferProtocol = default(TransferProtocol);
            ftpForSource.UsePassiveModeCheckboxText = Strings.UsePassiveMode;
            ftpForSource.UserName = "";
            ftpForSource.UserNameLabelText = Strings.UserName;
            ftpForSource.UseSystemPasswordFormat = false;
            ftpForSource.ClearErrorProvidersRequested += new EventHandler<EventArgs>(profileSettings_ClearErrorProvidersRequested);
            ftpForSource.SettingsChanged += new EventHandler<EventArgs>(profileSettingsChanged);
            // 
            // localForSource
            // 
            localForSource.BackColor = Color.Transparent;
            localForSource.FolderPath = "";
            localForSource.IsSource = true;
            resources.ApplyResources(localForSource, ResourceStringLookup.ResourceLookup.GetString(2220));
            localForSource.Name = ResourceStringLookup.ResourceLookup.GetString(2220);
            localForSource.ChangeCancelButtonRequested += new EventHandler<ChangeCancelButtonRequestedEventArgs>(sourceAndDestFolderSettings_ChangeCancelButtonRequested);
            // 
            // localForDestination
            // 
            localForDestination.BackColor = Color.Transparent;
            localForDestination.BrowseButtonText = Strings.Browse2;
            localForDestination.FolderPath = "";
            localForDestination.IsSource = false;
            resources.ApplyResources(localForDestination, ResourceStringLookup.ResourceLookup.GetString(2142));
            localForDestination.Name = ResourceStringLookup.ResourceLookup.GetString(2142);
            localForDestination.ChangeCancelButtonRequested += new EventHandler<ChangeCancelButtonRequestedEventArgs>(sourceAndDestFolderSettings_ChangeCancelButtonRequested);
            // 
            // ftpForDestination
            // 
            ftpForDestination.BackColor = Color.Transparent;
            ftpForDestination.BrowseButtonText = Strings.Browse2;
            ftpForDestination.FtpAddress = "";
            ftpForDestination.FtpProtocolSelectedIndex = 0;
            ftpForDestination.IsAnonymous = false;
            ftpForDestination.IsExplicitOptionChecked = true;
            ftpForDestination.IsExplicitOptionVisible = false;
            ftpForDestination.IsImplicitOptionChecked = false;
            ftpForDestination.IsImplicitOptionVisible = false;
            ftpForDestination.IsPassiveMode = true;
            ftpForDestination.IsPasswordFieldEnabled = true;
            ftpForDestination.IsUserNameFieldEnabled = true;
            resources.ApplyResources(ftpForDestination, ResourceStringLookup.ResourceLookup.GetString(3600));
            ftpForDestination.Name = ResourceStringLookup.ResourceLookup.GetString(3600);
            ftpForDestination.Password = "";
            ftpForDestination.Port = ResourceStringLookup.ResourceLookup.GetString(1544);
            ftpForDestination.RemoteFolderPath = "";
            ftpForDestination.TransferProtocol = default(TransferProtocol);
            ftpForDestination.UserName = "";
            ftpForDestination.UseSystemPasswordFormat = false;
            ftpForDestination.ClearErrorProvidersRequested += new EventHandler<EventArgs>(profileSettings_ClearErrorProvidersRequested);
            ftpForDestination.SettingsChanged += new EventHandler<EventArgs>(profileSettingsChanged);
            // 
            // EditTransferProfileForm
            // 
            AcceptButton = btnOk;
            resources.ApplyResources(this, ResourceStringLookup.ResourceLookup.GetString(474));
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            Name = ResourceStringLookup.ResourceLookup.GetString(3682);
            Controls.SetChildIndex(pnlCommandArea, 0);
            Controls.SetChildIndex(pnlControlArea, 0);
            pnlCommandArea.ResumeLayout(false);
            pnlControlArea.ResumeLayout(false);
            pnlControlArea.PerformLayout();
            sourceContextMenuStrip.ResumeLayout(false);
            destinationContextMenuStrip.ResumeLayout(false);
            ((ISupportInitialize)erpProfileNameProvider).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
