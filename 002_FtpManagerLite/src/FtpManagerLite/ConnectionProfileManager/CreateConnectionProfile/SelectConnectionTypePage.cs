/*
 * Lets the user pick one of four file-transfer layouts in a profile-creation wizard and routes the
 * wizard to the matching setup page. The page's radio-button handlers only change the preview text
 * and images. When the navigator's MoveNext runs, it calls the current page's GetPageData. That
 * call goes to the logic class, which reads the radio states back through
 * ISelectConnectionTypePage and writes a ConnectionType into one shared data object. The navigator
 * then switches on that value to set the instruction text and fetch the next page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DSUtilities;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.StringResources;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    /// <summary>
    /// Exposes the radio-button states through ISelectConnectionTypePage, so the logic class reads
    /// them without touching WinForms controls.
    /// </summary>
    public sealed class SelectConnectionTypePage : Page , ISelectConnectionTypePage
    {
        private readonly IPageNavigator pageNavigator;
        private readonly SelectConnectionTypePageLogic selectConnectionTypePageLogic;

        public SelectConnectionTypePage(IPageNavigator pageNavigator)
        {
            this.pageNavigator = pageNavigator;
            // The logic only stores this reference here and reads the radio buttons later in
            // GetPageData, so building it before InitializeComponent is fine.
            selectConnectionTypePageLogic = new SelectConnectionTypePageLogic(this, ProductServices.Instance, new SelectConnectionTypePageData());
            InitializeComponent();
        }

        public override IPageNavigator PageNavigator
        {
            get { return pageNavigator; }
        }

        /// <summary>
        /// Each call overwrites ConnectionType on the same data instance, so every caller gets one
        /// shared object reflecting the latest selection.
        /// </summary>
        public override IPageData GetPageData()
        {
            return selectConnectionTypePageLogic.GetPageData();
        }

        public bool IsPcToPcChecked
        {
            get { return pcToPcRadioButton.Checked; }
            set { pcToPcRadioButton.Checked = value; }
        }

        public bool IsPcToFtpChecked
        {
            get { return pcToFtpRadioButton.Checked; }
            set { pcToFtpRadioButton.Checked = value; }
        }

        public bool IsFtpToFtpChecked
        {
            get { return ftpToFtpRadioButton.Checked; }
            set { ftpToFtpRadioButton.Checked = value; }
        }

        /// <summary>
        /// Uses the scroll minimum width rather than the control's current Width.
        /// </summary>
        public int PageWidth
        {
            get { return AutoScrollMinSize.Width; }
        }

        /// <summary>
        /// This handler does not test Checked, so it runs both when this button is checked and when
        /// it is unchecked.
        /// </summary>
        void PcToFtpRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            lblTransferTypeDescription.Text = Strings.PC + " - " + Strings.PC;
            lblTransferTypeHelp.Text = "PC " + Strings.Server;
            pcPictureBox.Image = Properties.Resources.LocalMachine_80x80;
            serverPictureBox.Image = Properties.Resources.FTPServerMachine_80x80;
        }

        void FtpToFtpRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The chained assignment puts the same text in both labels and the same image in both
            // picture boxes.
            lblTransferTypeDescription.Text = lblTransferTypeHelp.Text = "PC " + Strings.Server;
            serverPictureBox.Image = pcPictureBox.Image = Properties.Resources.FTPServerMachine_80x80;
        }

        void PcToPcRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            lblTransferTypeDescription.Text = lblTransferTypeHelp.Text = Strings.PC + " - " + Strings.PC;
            serverPictureBox.Image = pcPictureBox.Image = Properties.Resources.LocalMachine_80x80;
        }

        /// <summary>
        /// The device button has no property on the interface; GetPageData reaches the device type
        /// only through its final else branch.
        /// </summary>
        void PcToDeviceRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            lblTransferTypeDescription.Text = Strings.PC + " - " + Strings.PC;
            lblTransferTypeHelp.Text = Strings.PC + " - " + Strings.MobileDevice;
            pcPictureBox.Image = Properties.Resources.LocalMachine_80x80;
            serverPictureBox.Image = Properties.Resources.MobileDevice_32x57;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        /// <summary>
        /// pcToFtpRadioButton.Checked is set before its CheckedChanged handler is attached, so no
        /// handler runs at start-up and the initial label text and images come from the resources.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectConnectionTypePage));
            pageTitlePanel = new Panel();
            rightSidePanel = new Panel();
            lblTransferTypeHelp = new Label();
            lblTransferTypeDescription = new Label();
            line2 = new DSUtilities.Controls.Line();
            serverPictureBox = new PictureBox();
            pcPictureBox = new PictureBox();
            pcToPcRadioButton = new RadioButton();
            ftpToFtpRadioButton = new RadioButton();
            pcToFtpRadioButton = new RadioButton();
            pcToDeviceRadioButton = new RadioButton();
            pageTitlePanel.SuspendLayout();
            rightSidePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serverPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pageTitlePanel
            // 
            resources.ApplyResources(this.pageTitlePanel, "pageTitlePanel");
            this.pageTitlePanel.Controls.Add(this.rightSidePanel);
            this.pageTitlePanel.Controls.Add(this.pcToDeviceRadioButton);
            this.pageTitlePanel.Controls.Add(this.pcToPcRadioButton);
            this.pageTitlePanel.Controls.Add(this.ftpToFtpRadioButton);
            this.pageTitlePanel.Controls.Add(this.pcToFtpRadioButton);
            this.pageTitlePanel.Name = "pageTitlePanel";
            // 
            // rightSidePanel
            // 
            resources.ApplyResources(this.rightSidePanel, "rightSidePanel");
            this.rightSidePanel.Controls.Add(this.lblTransferTypeHelp);
            this.rightSidePanel.Controls.Add(this.lblTransferTypeDescription);
            this.rightSidePanel.Controls.Add(this.line2);
            this.rightSidePanel.Controls.Add(this.serverPictureBox);
            this.rightSidePanel.Controls.Add(this.pcPictureBox);
            this.rightSidePanel.Name = "rightSidePanel";
            // 
            // lblTransferTypeHelp
            // 
            resources.ApplyResources(this.lblTransferTypeHelp, "lblTransferTypeHelp");
            this.lblTransferTypeHelp.Name = "lblTransferTypeHelp";
            // 
            // lblTransferTypeDescription
            // 
            resources.ApplyResources(this.lblTransferTypeDescription, "lblTransferTypeDescription");
            this.lblTransferTypeDescription.Name = "lblTransferTypeDescription";
            // 
            // line2
            // 
            this.line2.BorderColor = Color.FromArgb(245, 245, 245);
            this.line2.Color = Color.LightBlue;
            resources.ApplyResources(this.line2, "line2");
            this.line2.Name = "line2";
            // 
            // serverPictureBox
            // 
            resources.ApplyResources(this.serverPictureBox, "serverPictureBox");
            this.serverPictureBox.Name = "serverPictureBox";
            this.serverPictureBox.TabStop = false;
            // 
            // pcPictureBox
            // 
            resources.ApplyResources(this.pcPictureBox, "pcPictureBox");
            this.pcPictureBox.Name = "pcPictureBox";
            this.pcPictureBox.TabStop = false;
            // 
            // pcToPcRadioButton
            // 
            resources.ApplyResources(this.pcToPcRadioButton, "pcToPcRadioButton");
            this.pcToPcRadioButton.Name = "pcToPcRadioButton";
            this.pcToPcRadioButton.UseVisualStyleBackColor = true;
            this.pcToPcRadioButton.CheckedChanged += new System.EventHandler(this.PcToPcRadioButton_CheckedChanged);
            // 
            // ftpToFtpRadioButton
            // 
            resources.ApplyResources(this.ftpToFtpRadioButton, "ftpToFtpRadioButton");
            this.ftpToFtpRadioButton.Name = "ftpToFtpRadioButton";
            this.ftpToFtpRadioButton.UseVisualStyleBackColor = true;
            this.ftpToFtpRadioButton.CheckedChanged += new System.EventHandler(this.FtpToFtpRadioButton_CheckedChanged);
            // 
            // pcToFtpRadioButton
            // 
            resources.ApplyResources(this.pcToFtpRadioButton, "pcToFtpRadioButton");
            this.pcToFtpRadioButton.Checked = true;
            this.pcToFtpRadioButton.Name = "pcToFtpRadioButton";
            this.pcToFtpRadioButton.TabStop = true;
            this.pcToFtpRadioButton.UseVisualStyleBackColor = true;
            this.pcToFtpRadioButton.CheckedChanged += new System.EventHandler(this.PcToFtpRadioButton_CheckedChanged);
            // 
            // pcToDeviceRadioButton
            // 
            resources.ApplyResources(this.pcToDeviceRadioButton, "pcToDeviceRadioButton");
            this.pcToDeviceRadioButton.Name = "pcToDeviceRadioButton";
            this.pcToDeviceRadioButton.UseVisualStyleBackColor = true;
            this.pcToDeviceRadioButton.CheckedChanged += new System.EventHandler(this.PcToDeviceRadioButton_CheckedChanged);
            // 
            // SelectConnectionTypePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.pageTitlePanel);
            this.Name = "SelectConnectionTypePage";
            this.pageTitlePanel.ResumeLayout(false);
            this.pageTitlePanel.PerformLayout();
            this.rightSidePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.serverPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcPictureBox)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        IContainer components;
        Panel pageTitlePanel;
        Panel rightSidePanel;
        Label lblTransferTypeHelp;
        Label lblTransferTypeDescription;
        DSUtilities.Controls.Line line2;
        PictureBox serverPictureBox;
        PictureBox pcPictureBox;
        RadioButton pcToPcRadioButton;
        RadioButton ftpToFtpRadioButton;
        RadioButton pcToFtpRadioButton;
        RadioButton pcToDeviceRadioButton;

    }

    /// <summary>
    /// Holds the value the navigator switches on; GetPageData fills it on every call.
    /// </summary>
    public class SelectConnectionTypePageData : ISelectConnectionTypePageData
    {
        public ConnectionType ConnectionType { get; set; }
    }

    public sealed class SelectConnectionTypePageLogic
    {
        private readonly ISelectConnectionTypePage selectConnectionTypePage;
        /// <summary>
        /// Despite its name, this field is used only to open the help guide.
        /// </summary>
        private readonly IProductServices helpMenuManager;
        private readonly ISelectConnectionTypePageData selectConnectionTypePageData;

        public SelectConnectionTypePageLogic(ISelectConnectionTypePage selectConnectionTypePage, IProductServices helpMenuManager, ISelectConnectionTypePageData selectConnectionTypePageData)
        {
            this.selectConnectionTypePage = selectConnectionTypePage;
           this.helpMenuManager = helpMenuManager;
            this.selectConnectionTypePageData = selectConnectionTypePageData;
        }

        /// <summary>
        /// The checks run in priority order: PcToPc, then PcToFtp, then FtpToFtp. Example: with the
        /// device button selected, all three are false, so ConnectionType becomes
        /// PcToAndroidDevice.
        /// </summary>
        public IPageData GetPageData()
        {
            if(selectConnectionTypePage.IsPcToPcChecked)
                this.selectConnectionTypePageData.ConnectionType = ConnectionType.PcToPc;

            else if (selectConnectionTypePage.IsPcToFtpChecked)
                this.selectConnectionTypePageData.ConnectionType = ConnectionType.PcToFtp;

            else if( selectConnectionTypePage.IsFtpToFtpChecked )
                this.selectConnectionTypePageData.ConnectionType = ConnectionType.FtpToFtp;            

            else
                this.selectConnectionTypePageData.ConnectionType = ConnectionType.PcToAndroidDevice;

            return selectConnectionTypePageData;
        }

        public void HelpLinkClicked()
        {
            helpMenuManager.ShowHelpGuide("connection_profile_to_server.html");
        }
    }

    public sealed partial class SelectConnectionTypePageNavigator : IPageNavigator
    {
        private readonly ICreateConnectionProfileWizard wizard;

        public SelectConnectionTypePageNavigator(ICreateConnectionProfileWizard wizard)
        {
            this.wizard = wizard;
        }

        /// <summary>
        /// Runs when moving forward from this page. The Back and Help button visibility is changed
        /// before any checks, so it still changes when the method returns null.
        /// </summary>
        public IPage MoveNext()
        {
            wizard.IsBackButtonVisible = true;
            wizard.IsHelpButtonVisible = false;

            // The as cast yields null when another page is current, which skips straight to the
            // null return.
            ISelectConnectionTypePage selectConnectionTypePage = wizard.CurrentPage as ISelectConnectionTypePage;

            if(selectConnectionTypePage != null)
            {
                ISelectConnectionTypePageData selectConnectionTypePageData = selectConnectionTypePage.GetPageData() as ISelectConnectionTypePageData;

                if(selectConnectionTypePageData != null)
                {
                    // Each case sets MainInstruction before asking the wizard for the page, so the
                    // new page appears with its matching instruction.
                    switch(selectConnectionTypePageData.ConnectionType)
                    {
                        case ConnectionType.PcToPc:
                            wizard.MainInstruction = Strings.TransferFilesBetweenTwoPCFolders; 
                            return wizard.GetPage(typeof (PcToPcConnectionPage));

                        case ConnectionType.PcToFtp:
                            wizard.MainInstruction = Strings.TransferFilesBetweenPcToFtpAccount; 
                            return wizard.GetPage(typeof (PcToFtpConnectionPage));

                        case ConnectionType.FtpToFtp:
                            wizard.MainInstruction = Strings.TransferFilesBetweenTwoFTPAccounts ;
                            return wizard.GetPage(typeof (FtpToFtpConnectionPage));

                        case ConnectionType.PcToAndroidDevice:
                            wizard.MainInstruction = Strings.TransferFilesBetweenPcToMobileDevice ;
                            return wizard.GetPage(typeof (PcToAndroidConnectionPage));
                    }
                }
            }
            // Reached when the page or data has an unexpected type, or when ConnectionType matches
            // none of the four cases.
            return null;
        }
    }

    
}
