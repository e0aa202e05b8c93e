/*
 * Implements the wizard page for a connection profile that copies between two local folders on
 * this PC. It uses two LocalFolderSettingsControl instances that differ only in IsSource (true for
 * the source, false for the destination). PcToPcConnectionPage builds the controls and passes its
 * wizard lifecycle calls to PcToPcConnectionPageLogic. Cancel-button requests from either control
 * are relayed back through the page's RaiseChangeCancelButtonRequestedEvent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DSUtilities.Controls;
using DSUtilities.Controls.Themes;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.ConnectionProfileManager.LocalFolderSettings;
using FtpManagerLite.Properties;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public sealed class PcToPcConnectionPage : Page, IPcToPcConnectionPage
    {
        private readonly IPageNavigator _pageNavigator;
        private readonly PcToPcConnectionPageLogic _pcToPcConnectionPageLogic;
        private EventHandler<ChangeCancelButtonRequestedEventArgs> _changeCancelButtonRequested;

        /// <summary>
        /// Serializes changes to the ChangeCancelButtonRequested subscriber list and the raising of
        /// that event.
        /// </summary>
        private readonly object _eventLock;

        private IContainer components;
        private PictureBox destinationPictureBox;
        private PictureBox sourcePictureBox;
        private Label destinationLabel;
        private Label sourceLabel;
        private GroupLine groupLine;
        private LocalFolderSettingsControl destinationFolderSettingsControl;
        private LocalFolderSettingsControl sourceFolderSettingsControl;

        public PcToPcConnectionPage(IPageNavigator pageNavigator)
        {
            _eventLock = new object();
            _pageNavigator = pageNavigator;

            InitializeComponent();

            // Created after InitializeComponent, because the two folder controls it receives do
            // not exist before that call.
            _pcToPcConnectionPageLogic = new PcToPcConnectionPageLogic(this, sourceFolderSettingsControl, destinationFolderSettingsControl);
            _pcToPcConnectionPageLogic.Initialize();
        }

        public override IPageNavigator PageNavigator
        {
            get { return _pageNavigator; }
        }

        /// <summary>
        /// Clears the error markers on both folder controls when focus leaves the page.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            _pcToPcConnectionPageLogic.ClearErrorProviders();
        }

        public override bool ValidatePage()
        {
            return _pcToPcConnectionPageLogic.ValidatePage();
        }

        public override IPageData GetPageData()
        {
            return _pcToPcConnectionPageLogic.GetPageData();
        }

        protected override void OnPageShown()
        {
            _pcToPcConnectionPageLogic.PageShown();
        }

        /// <summary>
        /// Custom accessors take _eventLock so that subscribing and unsubscribing cannot overlap
        /// with a raise.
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

                // The handlers are called inside the lock, so a concurrent add or remove blocks
                // until they finish.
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
        /// Designer-style setup: both picture boxes show the same local-machine image, and the
        /// folder controls start with an empty FolderPath before ApplyResources applies the
        /// localized layout.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PcToPcConnectionPage));
            destinationLabel = new Label();
            sourceLabel = new Label();
            destinationPictureBox = new PictureBox();
            sourcePictureBox = new PictureBox();
            groupLine = new GroupLine();
            destinationFolderSettingsControl = new LocalFolderSettingsControl();
            sourceFolderSettingsControl = new LocalFolderSettingsControl();
            ((ISupportInitialize)destinationPictureBox).BeginInit();
            ((ISupportInitialize)sourcePictureBox).BeginInit();
            SuspendLayout();
            // 
            // destinationLabel
            // 
            resources.ApplyResources(destinationLabel, "destinationLabel");
            destinationLabel.Name = "destinationLabel";
            // 
            // sourceLabel
            // 
            resources.ApplyResources(sourceLabel, "sourceLabel");
            sourceLabel.Name = "sourceLabel";
            // 
            // destinationPictureBox
            // 
            destinationPictureBox.Image = Resources.LocalMachine_32x32;
            resources.ApplyResources(destinationPictureBox, "destinationPictureBox");
            destinationPictureBox.Name = "destinationPictureBox";
            destinationPictureBox.TabStop = false;
            // 
            // sourcePictureBox
            // 
            sourcePictureBox.Image = Resources.LocalMachine_32x32;
            resources.ApplyResources(sourcePictureBox, "sourcePictureBox");
            sourcePictureBox.Name = "sourcePictureBox";
            sourcePictureBox.TabStop = false;
            // 
            // groupLine
            // 
            groupLine.CustomXmlPath = null;
            resources.ApplyResources(groupLine, "groupLine");
            groupLine.LineColor = SystemColors.ControlDark;
            groupLine.Name = "groupLine";
            groupLine.SelectedTheme = default(ControlsTheme);
            // 
            // destinationFolderSettingsControl
            // 
            destinationFolderSettingsControl.BackColor = Color.Transparent;
            destinationFolderSettingsControl.FolderPath = "";
            destinationFolderSettingsControl.IsSource = false;
            resources.ApplyResources(destinationFolderSettingsControl, "destinationFolderSettingsControl");
            destinationFolderSettingsControl.Name = "destinationFolderSettingsControl";
            // 
            // sourceFolderSettingsControl
            // 
            sourceFolderSettingsControl.BackColor = Color.Transparent;
            sourceFolderSettingsControl.FolderPath = "";
            sourceFolderSettingsControl.IsSource = true;
            resources.ApplyResources(sourceFolderSettingsControl, "sourceFolderSettingsControl");
            sourceFolderSettingsControl.Name = "sourceFolderSettingsControl";
            // 
            // PcToPcConnectionPage
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(groupLine);
            Controls.Add(destinationFolderSettingsControl);
            Controls.Add(sourceFolderSettingsControl);
            Controls.Add(destinationPictureBox);
            Controls.Add(sourcePictureBox);
            Controls.Add(destinationLabel);
            Controls.Add(sourceLabel);
            Name = "PcToPcConnectionPage";
            ((ISupportInitialize)destinationPictureBox).EndInit();
            ((ISupportInitialize)sourcePictureBox).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }

    public sealed class PcToPcConnectionPageLogic
    {
        private readonly IPcToPcConnectionPage _pcToPcConnectionPage;
        private readonly ILocalFolderSettingsControl _sourceFolderSettingsControl;
        private readonly ILocalFolderSettingsControl _destinationFolderSettingsControl;


        /// <summary>
        /// Both controls are subscribed to the same handler, so a request from either one reaches
        /// the page's subscribers with its arguments unchanged, and the page becomes the sender.
        /// </summary>
        public PcToPcConnectionPageLogic(IPcToPcConnectionPage page, ILocalFolderSettingsControl sourceControl, ILocalFolderSettingsControl destinationControl)
        {
            _pcToPcConnectionPage = page;
            _sourceFolderSettingsControl = sourceControl;
            _destinationFolderSettingsControl = destinationControl;

            _sourceFolderSettingsControl.ChangeCancelButtonRequested += OnChangeCancelButtonRequested;
            _destinationFolderSettingsControl.ChangeCancelButtonRequested += OnChangeCancelButtonRequested;
        }

        public void Initialize()
        {
            _sourceFolderSettingsControl.Init();
            _destinationFolderSettingsControl.Init();
        }

        /// <summary>
        /// Old markers are cleared first. Because &amp;&amp; short-circuits, the destination is
        /// validated only when the source passes.
        /// </summary>
        public bool ValidatePage()
        {
            ClearErrorProviders();
            return _sourceFolderSettingsControl.Validate() && _destinationFolderSettingsControl.Validate();
        }

        public void PageShown()
        {
            ClearErrorProviders();
        }

        /// <summary>
        /// Builds a fresh ConnectionPageData from the current FolderSettings of both controls, with
        /// no validation of its own.
        /// </summary>
        public IPageData GetPageData()
        {
            ConnectionPageData connectionPageData = new ConnectionPageData();
            connectionPageData.SourceFolderSettings = _sourceFolderSettingsControl.FolderSettings;
            connectionPageData.DestinationFolderSettings = _destinationFolderSettingsControl.FolderSettings;

            return connectionPageData;
        }

        /// <summary>
        /// Public so the page's OnLeave can call it directly, as well as being used internally by
        /// ValidatePage and PageShown.
        /// </summary>
        public void ClearErrorProviders()
        {
            _sourceFolderSettingsControl.ClearErrorProvider();
            _destinationFolderSettingsControl.ClearErrorProvider();
        }

        private void OnChangeCancelButtonRequested(object sender, ChangeCancelButtonRequestedEventArgs e)
        {
            _pcToPcConnectionPage.RaiseChangeCancelButtonRequestedEvent(e);
        }
    }
}
