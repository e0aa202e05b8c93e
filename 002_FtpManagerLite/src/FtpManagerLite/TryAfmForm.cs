/*
 * Shows a dialog that offers the AFM product for download and trial. The constructor builds the
 * controls from the designer resources and then passes each descriptive label's text through a
 * shared resource template. The download button opens a store page when the app runs through the
 * Windows Store, and otherwise starts the product downloader. Because that button carries
 * DialogResult.OK and the close button DialogResult.Cancel, either one ends a modal ShowDialog
 * with the matching result. The link label opens the home page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DSUtilities;
using DSUtilities.Downloader;
using DSUtilities.Templates;
using Label=System.Windows.Forms.Label;

namespace FtpManagerLite
{
    /// <summary>
    /// Dialog box that offers to download and try the AFM product.
    /// </summary>
    public sealed class TryAfmForm : ThemedFormTemplate
    {
        #region Constructor

        //--------------------
        //  Constructor
        //--------------------
        public TryAfmForm()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it reads the label texts that
            // ApplyResources has just loaded and rewrites them in place.
            SetUIStringsAndImages();
        }

        /// <summary>
        /// Sets only label texts; the picture box image is assigned inside InitializeComponent.
        /// </summary>
        private void SetUIStringsAndImages()
        {
            // set the texts on the labels
            lblLine1.Text = FormatUIText(lblLine1.Text);
            // Each label is rewritten once; calling this a second time would wrap the already
            // formatted text in the template again.
            lblLine2.Text = FormatUIText(lblLine2.Text);
            lblLine3.Text = FormatUIText(lblLine3.Text);
            lblLine4.Text = FormatUIText(lblLine4.Text);
            lblLine5.Text = FormatUIText(lblLine5.Text);
            lblVersion.Text = FormatUIText(lblVersion.Text);
            lblDownloadSize.Text = FormatUIText(lblDownloadSize.Text);
        }

        private static string FormatUIText(string uiText)
        {
            // The label's own text is the single format argument, so the template can refer only
            // to index 0; a higher index or a stray brace makes String.Format throw
            // FormatException.
            return String.Format(Properties.Resources.TryAfmForm_Text, uiText);
        }

        #endregion Constructor

        #region Event handlers

        //--------------------
        //  Event handlers
        //--------------------
        /// <summary>
        /// Event handler for the click of the Download and try button
        /// </summary>
        /// <param name="sender">standard eventhandler parameter.</param>
        /// <param name="e">standard eventhandler parameter.</param>
        private void OnDownloadAndTryClick(object sender, EventArgs e)
        {
            // open the windows store page if running through the store, else start the product downloader
            if (ProductServices.Instance.IsRunningThroughWindowsStore())
            {
                // Store installs get a store page through ProductServices instead of the
                // downloader.
                ProductServices.Instance.OpenLink("http://go.microsoft.com/fwlink/p/?LinkID=309815");
            }
            else
            {
                // start the downloader
                DownloadHelper.StartProductDownloader(Products.Afm);
            }
        }

        /// <summary>
        /// Opens the talnevel web site
        /// </summary>
        /// <param name="sender">standard eventhandler parameter.</param>
        /// <param name="e">standard eventhandler parameter.</param>
        private void OnTalnevelWebSiteClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // open the talnevel home page
            ProductServices.Instance.OpenTalnevelHomePage();
        }
        #endregion Event handlers

        #region Dispose

        //---------------------
        //   dispose
        //---------------------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Indicates if dispose has been initiated by user</param>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only on an explicit Dispose call, which is the only case where
            // managed objects such as the container may still be touched.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in both cases so the themed base form releases its own resources.
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TryAfmForm));
            btnClose = new Button();
            btnDownloadAndTry = new Button();
            lblProductName = new Label();
            lblLine1 = new Label();
            lblLine2 = new Label();
            lblLine3 = new Label();
            lblLine4 = new Label();
            lblLine5 = new Label();
            lblVersion = new Label();
            lblDownloadSize = new Label();
            lblCopyright = new Label();
            pictureBox = new PictureBox();
            webLinkLabel = new LinkLabel();
            pnlCommandArea.SuspendLayout();
            pnlControlArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (pictureBox)).BeginInit();
            SuspendLayout();

            // 
            // lblHeading
            // 
            resources.ApplyResources(lblHeading, "lblHeading");

            // 
            // pnlCommandArea
            // 
            pnlCommandArea.Controls.Add(webLinkLabel);
            pnlCommandArea.Controls.Add(btnClose);
            pnlCommandArea.Controls.Add(btnDownloadAndTry);
            resources.ApplyResources(pnlCommandArea, "pnlCommandArea");
            // 
            // pnlControlArea
            // 
            pnlControlArea.Controls.Add(lblCopyright);
            pnlControlArea.Controls.Add(lblDownloadSize);
            pnlControlArea.Controls.Add(lblVersion);
            pnlControlArea.Controls.Add(lblLine5);
            pnlControlArea.Controls.Add(lblLine4);
            pnlControlArea.Controls.Add(lblLine3);
            pnlControlArea.Controls.Add(lblLine2);
            pnlControlArea.Controls.Add(lblLine1);
            pnlControlArea.Controls.Add(pictureBox);
            pnlControlArea.Controls.Add(lblProductName);
            resources.ApplyResources(pnlControlArea, "pnlControlArea");
            pnlControlArea.Controls.SetChildIndex(lblProductName, 0);
            pnlControlArea.Controls.SetChildIndex(pictureBox, 0);
            pnlControlArea.Controls.SetChildIndex(lblLine1, 0);
            pnlControlArea.Controls.SetChildIndex(lblHeading, 0);
            pnlControlArea.Controls.SetChildIndex(lblLine2, 0);
            pnlControlArea.Controls.SetChildIndex(lblLine3, 0);
            pnlControlArea.Controls.SetChildIndex(lblLine4, 0);
            pnlControlArea.Controls.SetChildIndex(lblLine5, 0);
            pnlControlArea.Controls.SetChildIndex(lblVersion, 0);
            pnlControlArea.Controls.SetChildIndex(lblDownloadSize, 0);
            pnlControlArea.Controls.SetChildIndex(lblCopyright, 0);
            // 
            // btnClose
            // 
            resources.ApplyResources(btnClose, "btnClose");
            btnClose.BackColor = SystemColors.Control;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Name = "btnClose";
            btnClose.UseVisualStyleBackColor = true;
            // 
            // btnDownloadAndTry
            // 
            resources.ApplyResources(btnDownloadAndTry, "btnDownloadAndTry");
            btnDownloadAndTry.BackColor = SystemColors.Control;
            btnDownloadAndTry.DialogResult = DialogResult.OK;
            btnDownloadAndTry.Name = "btnDownloadAndTry";
            btnDownloadAndTry.UseVisualStyleBackColor = true;
            btnDownloadAndTry.Click += OnDownloadAndTryClick;
            // 
            // lblProductName
            // 
            resources.ApplyResources(lblProductName, "lblProductName");
            lblProductName.BackColor = Color.Transparent;
            lblProductName.Name = "lblProductName";
            // 
            // lblLine1
            // 
            resources.ApplyResources(lblLine1, "lblLine1");
            lblLine1.Name = "lblLine1";
            // 
            // lblLine2
            // 
            resources.ApplyResources(lblLine2, "lblLine2");
            lblLine2.Name = "lblLine2";
            // 
            // lblLine3
            // 
            resources.ApplyResources(lblLine3, "lblLine3");
            lblLine3.Name = "lblLine3";
            // 
            // lblLine4
            // 
            resources.ApplyResources(lblLine4, "lblLine4");
            lblLine4.Name = "lblLine4";
            // 
            // lblLine5
            // 
            resources.ApplyResources(lblLine5, "lblLine5");
            lblLine5.Name = "lblLine5";
            // 
            // lblCopyright
            // 
            resources.ApplyResources(lblCopyright, "lblCopyright");
            lblCopyright.Name = "lblCopyright";
            // 
            // pictureBox
            // 
            resources.ApplyResources(pictureBox, "pictureBox");
            pictureBox.BackColor = Color.Transparent;
            pictureBox.Image = Properties.Resources.AFMBoxShot;
            pictureBox.Name = "pictureBox";
            pictureBox.TabStop = false;
            // 
            // webLinkLabel
            // 
            resources.ApplyResources(webLinkLabel, "webLinkLabel");
            webLinkLabel.Name = "webLinkLabel";
            webLinkLabel.TabStop = true;
            webLinkLabel.LinkClicked += OnTalnevelWebSiteClick;
            // 
            // lblVersion
            // 
            resources.ApplyResources(lblVersion, "lblVersion");
            lblVersion.Name = "lblVersion";
            // 
            // lblDownloadSize
            // 
            resources.ApplyResources(lblDownloadSize, "lblDownloadSize");
            lblDownloadSize.Name = "lblDownloadSize";
            // 
            // TryAfmForm
            // 
            AcceptButton = btnDownloadAndTry;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            Name = "TryAfmForm";
            pnlCommandArea.ResumeLayout(false);
            pnlCommandArea.PerformLayout();
            pnlControlArea.ResumeLayout(false);
            pnlControlArea.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (pictureBox)).EndInit();
            ResumeLayout(false);
        }
        #endregion Windows Form Designer generated code

        #region Private variables

        //--------------------
        //   Private variables
        //--------------------
        private IContainer components;
        /// <summary>
        /// These controls are created and laid out in InitializeComponent, and the label texts are
        /// then rewritten by SetUIStringsAndImages.
        /// </summary>
        private Label lblLine3;
        private Label lblLine5;
        private Label lblLine2;
        private Label lblLine1;
        private Label lblLine4;
        private Label lblVersion;
        private Button btnDownloadAndTry;
        private Button btnClose;
        private PictureBox pictureBox;
        private Label lblProductName;
        private Label lblCopyright;
        private Label lblDownloadSize;
        private LinkLabel webLinkLabel;

        #endregion Private variables
    }
}
