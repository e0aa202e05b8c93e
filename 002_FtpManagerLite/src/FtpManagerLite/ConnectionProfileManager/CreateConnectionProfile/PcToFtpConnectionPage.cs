/*
 * Implements the wizard page for a connection profile that copies from a local folder on this PC
 * to an FTP server: a local folder settings control is the source, and an FTP connection settings
 * control is the destination. PcToFtpConnectionPage is the Windows Forms view. It builds both
 * controls and then passes its wizard lifecycle calls (validate, shown, leave, get data) to
 * PcToFtpConnectionPageLogic, which reaches the controls only through their interfaces.
 * Cancel-button change requests from the source control travel from the logic back into the page's
 * RaiseChangeCancelButtonRequestedEvent, which fires the page's own ChangeCancelButtonRequested
 * event for its subscribers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DSUtilities.Controls;
using DSUtilities.Controls.Themes;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.FtpConnection;
using FtpManagerLite.ConnectionProfileManager.LocalFolderSettings;
using FtpManagerLite.Properties;
using FtpManagerLite.StringResources;
using FtpTransferCore.FtpComponentContract.Enums;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public sealed class PcToFtpConnectionPage : Page, IPcToFtpConnectionPage
    {
        private readonly IPageNavigator _pageNavigator;
        private readonly PcToFtpConnectionPageLogic _pcToFtpConnectionPageLogic;
        private EventHandler<ChangeCancelButtonRequestedEventArgs> _changeCancelButtonRequested;
        /// <summary>
        /// Guards both the subscription list of ChangeCancelButtonRequested and the raising of it.
        /// </summary>
        private readonly object _eventLock;

        private IContainer components;
        private PictureBox sourcePictureBox;
        private Label sourceLabel;
        private LocalFolderSettingsControl localFolderSettingsControl;
        private Label destinationLabel;
        private PictureBox destinationPictureBox;
        private FtpConnectionSettingsControl ftpConnectionSettingsControl;
        private GroupLine groupLine;

        public PcToFtpConnectionPage(IPageNavigator pageNavigator)
        {
            _eventLock = new object();
            _pageNavigator = pageNavigator;

            // Must run before the logic is built, because the two settings controls passed to it
            // are only created here.
            InitializeComponent();

            _pcToFtpConnectionPageLogic = new PcToFtpConnectionPageLogic(this, localFolderSettingsControl, ftpConnectionSettingsControl);
            // Calls Init on the source control and then on the destination control.
            _pcToFtpConnectionPageLogic.Initialize();
        }

        public override IPageNavigator PageNavigator
        {
            get { return _pageNavigator; }
        }

        protected override void OnLeave(EventArgs e)
        {
            // If the focus leaves this page and the error providers for custom fields are still on the screen, they should be cleared
            _pcToFtpConnectionPageLogic.ClearErrorProviderRequested();
        }

        public override bool ValidatePage()
        {
            return _pcToFtpConnectionPageLogic.ValidatePage();
        }

        protected override void OnPageShown()
        {
            _pcToFtpConnectionPageLogic.PageShown();
        }

        public override IPageData GetPageData()
        {
            return _pcToFtpConnectionPageLogic.GetPageData();
        }

        /// <summary>
        /// Wired in InitializeComponent to the FTP control's ClearErrorProvidersRequested event, so
        /// a request from that control clears the markers on both controls.
        /// </summary>
        private void ClearErrorProvidersRequestedHandler(object sender, EventArgs e)
        {
            _pcToFtpConnectionPageLogic.ClearErrorProviderRequested();
        }

        /// <summary>
        /// Explicit accessors so that adding and removing handlers is serialized on _eventLock.
        /// </summary>
        public event EventHandler<ChangeCancelButtonRequestedEventArgs> ChangeCancelButtonRequested
        {
            add
            {
                lock (_eventLock)
                {
                    _changeCancelButtonRequested += value;
                }
            }
            remove
            {
                lock (_eventLock)
                {
                    _changeCancelButtonRequested -= value;
                }
            }
        }

        /// <summary>
        /// Raises ChangeCancelButtonRequested event.
        /// </summary>
        public void RaiseChangeCancelButtonRequestedEvent(ChangeCancelButtonRequestedEventArgs args)
        {
            EventHandler<ChangeCancelButtonRequestedEventArgs> handler;

            lock (_eventLock)
            {
                handler = _changeCancelButtonRequested;

                // The handlers run while the lock is held, so an add or remove from another thread
                // waits until every handler has returned.
                if (handler != null)
                {
                    handler(this, args);
                }
            }
        }

        #region Disposing
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Designer-style setup: the FTP control starts on port "21" in passive mode, with the
        /// explicit option checked but hidden. ApplyResources then sets the localized layout and
        /// text for each control.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PcToFtpConnectionPage));
            sourceLabel = new Label();
            sourcePictureBox = new PictureBox();
            destinationLabel = new Label();
            destinationPictureBox = new PictureBox();
            groupLine = new GroupLine();
            localFolderSettingsControl = new LocalFolderSettingsControl();
            ftpConnectionSettingsControl = new FtpConnectionSettingsControl();
            ((ISupportInitialize)sourcePictureBox).BeginInit();
            ((ISupportInitialize)destinationPictureBox).BeginInit();
            SuspendLayout();
            // 
            // sourceLabel
            // 
            resources.ApplyResources(sourceLabel, "sourceLabel");
            sourceLabel.Name = "sourceLabel";
            // 
            // sourcePictureBox
            // 
            sourcePictureBox.Image = Resources.LocalMachine_32x32;
            resources.ApplyResources(sourcePictureBox, "sourcePictureBox");
            sourcePictureBox.Name = "sourcePictureBox";
            sourcePictureBox.TabStop = false;
            // 
            // destinationLabel
            // 
            resources.ApplyResources(destinationLabel, "destinationLabel");
            destinationLabel.Name = "destinationLabel";
            // 
            // destinationPictureBox
            // 
            destinationPictureBox.Image = Resources.FTPServerMachine_32x32;
            resources.ApplyResources(destinationPictureBox, "destinationPictureBox");
            destinationPictureBox.Name = "destinationPictureBox";
            destinationPictureBox.TabStop = false;
            // 
            // groupLine
            // 
            groupLine.CustomXmlPath = null;
            resources.ApplyResources(groupLine, "groupLine");
            groupLine.LineColor = SystemColors.ControlDark;
            groupLine.Name = "groupLine";
            groupLine.SelectedTheme = default(ControlsTheme);
            // 
            // localFolderSettingsControl
            // 
            localFolderSettingsControl.BackColor = Color.Transparent;
            localFolderSettingsControl.FolderPath = "";
            localFolderSettingsControl.IsSource = true;
            resources.ApplyResources(localFolderSettingsControl, "localFolderSettingsControl");
            localFolderSettingsControl.Name = "localFolderSettingsControl";
            // 
            // ftpConnectionSettingsControl
            // 
            ftpConnectionSettingsControl.BackColor = Color.Transparent;
            ftpConnectionSettingsControl.BrowseButtonText = Strings.Browse2;
            ftpConnectionSettingsControl.FtpAddress = "";
            ftpConnectionSettingsControl.FtpProtocolSelectedIndex = 0;
            ftpConnectionSettingsControl.IsAnonymous = false;
            ftpConnectionSettingsControl.IsExplicitOptionChecked = true;
            ftpConnectionSettingsControl.IsExplicitOptionVisible = false;
            ftpConnectionSettingsControl.IsImplicitOptionChecked = false;
            ftpConnectionSettingsControl.IsImplicitOptionVisible = false;
            ftpConnectionSettingsControl.IsPassiveMode = true;
            ftpConnectionSettingsControl.IsPasswordFieldEnabled = true;
            ftpConnectionSettingsControl.IsUserNameFieldEnabled = true;
            resources.ApplyResources(ftpConnectionSettingsControl, "ftpConnectionSettingsControl");
            ftpConnectionSettingsControl.Name = "ftpConnectionSettingsControl";
            ftpConnectionSettingsControl.Password = "";
            ftpConnectionSettingsControl.Port = "21";
            ftpConnectionSettingsControl.RemoteFolderPath = "";
            ftpConnectionSettingsControl.TransferProtocol = default(TransferProtocol);
            ftpConnectionSettingsControl.UserName = "";
            ftpConnectionSettingsControl.UseSystemPasswordFormat = false;
            ftpConnectionSettingsControl.ClearErrorProvidersRequested += ClearErrorProvidersRequestedHandler;
            // 
            // PcToFtpConnectionPage
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(groupLine);
            Controls.Add(localFolderSettingsControl);
            Controls.Add(ftpConnectionSettingsControl);
            Controls.Add(destinationPictureBox);
            Controls.Add(sourcePictureBox);
            Controls.Add(destinationLabel);
            Controls.Add(sourceLabel);
            Name = "PcToFtpConnectionPage";
            ((ISupportInitialize)sourcePictureBox).EndInit();
            ((ISupportInitialize)destinationPictureBox).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// Holds the page's behaviour behind the IPcToFtpConnectionPage, ILocalFolderSettingsControl
    /// and IFtpConnectionSettingsControl interfaces, so it can run without real Windows Forms
    /// controls.
    /// </summary>
    public sealed class PcToFtpConnectionPageLogic
    {
        private readonly IPcToFtpConnectionPage _pcToFtpConnectionPage;
        private readonly ILocalFolderSettingsControl _sourceControl;
        private readonly IFtpConnectionSettingsControl _destinationControl;

        public PcToFtpConnectionPageLogic(IPcToFtpConnectionPage pcToFtpConnectionPage, ILocalFolderSettingsControl sourceControl, IFtpConnectionSettingsControl destinationControl)
        {
            _pcToFtpConnectionPage = pcToFtpConnectionPage;
            _sourceControl = sourceControl;
            _destinationControl = destinationControl;
            // Only the source control is subscribed; the FTP destination control's cancel-button
            // requests are not relayed from here.
            _sourceControl.ChangeCancelButtonRequested += OnChangeCancelButtonRequested;
        }

        private void OnChangeCancelButtonRequested(object sender, ChangeCancelButtonRequestedEventArgs e)
        {
            _pcToFtpConnectionPage.RaiseChangeCancelButtonRequestedEvent(e);
        }

        public void Initialize()
        {
            _sourceControl.Init();
            _destinationControl.Init();
        }

        public bool ValidatePage()
        {
            // Clearing first removes markers left by an earlier attempt. Because &&
            // short-circuits, a failing source means the destination is not validated, so only the
            // source's errors are shown.
            ClearErrorProviderRequested();
            return _sourceControl.Validate() && _destinationControl.Validate();
        }

        /// <summary>
        /// Public entry point used by the page's OnLeave and its clear-request handler; it clears
        /// the markers on both controls.
        /// </summary>
        public void ClearErrorProviderRequested()
        {
            ClearErrorProviders();
        }

        public IPageData GetPageData()
        {
            // A new ConnectionPageData is built on each call, with FolderSettings read from the
            // two controls at that moment; nothing is validated here.
            ConnectionPageData connectionPageData = new ConnectionPageData();
            connectionPageData.SourceFolderSettings = _sourceControl.FolderSettings;
            connectionPageData.DestinationFolderSettings = _destinationControl.FolderSettings;

            return connectionPageData;
        }

        public void PageShown()
        {
            ClearErrorProviders();
        }

        private void ClearErrorProviders()
        {
            _sourceControl.ClearErrorProvider();
            _destinationControl.ClearErrorProvider();
        }
    }

}
