using System;

namespace BackupFileSelection
{
    partial class BackupFileSelectionPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the unmanaged resources used by the page and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupFileSelectionPage));
            this.linkHelpLink = new System.Windows.Forms.LinkLabel();
            this.lblBackupFileListview = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnChange = new System.Windows.Forms.Button();
            this.txtBackupDirectory = new DSUtilities.Controls.PathTextBox();
            this.lblBackupFileLocation = new System.Windows.Forms.Label();
            this.lblBackupFileLocationHeader = new System.Windows.Forms.Label();
            this.errorProvider = new DSUtilities.Controls.ErrorProviderEx(this.components);
            this.lvwBackupFileList = new DSUtilities.Controls.DSListView.DSListView();
            this.colBackupFileName = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // linkHelpLink
            // 
            this.linkHelpLink.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.linkHelpLink, "linkHelpLink");
            this.linkHelpLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkHelpLink.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkHelpLink.Name = "linkHelpLink";
            this.linkHelpLink.TabStop = true;
            this.linkHelpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkHelpLink_LinkClicked);
            // 
            // lblBackupFileListview
            // 
            resources.ApplyResources(this.lblBackupFileListview, "lblBackupFileListview");
            this.lblBackupFileListview.Name = "lblBackupFileListview";
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnChange
            // 
            resources.ApplyResources(this.btnChange, "btnChange");
            this.btnChange.Name = "btnChange";
            this.btnChange.UseVisualStyleBackColor = true;
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // txtBackupDirectory
            // 
            resources.ApplyResources(this.txtBackupDirectory, "txtBackupDirectory");
            this.txtBackupDirectory.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtBackupDirectory.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.txtBackupDirectory.Name = "txtBackupDirectory";
            this.txtBackupDirectory.ShowCueBanner = true;
            this.txtBackupDirectory.ValidationType = DSUtilities.Controls.ValidationType.ValidateDirectoryExist;
            this.txtBackupDirectory.TextChanged += new System.EventHandler(this.txtBackupDirectory_TextChanged);
            this.txtBackupDirectory.Enter += new System.EventHandler(this.txtBackupDirectory_Enter);
            this.txtBackupDirectory.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleKeyDown);
            this.txtBackupDirectory.Leave += new System.EventHandler(this.txtBackupDirectory_Leave);
            // 
            // lblBackupFileLocation
            // 
            resources.ApplyResources(this.lblBackupFileLocation, "lblBackupFileLocation");
            this.lblBackupFileLocation.Name = "lblBackupFileLocation";
            // 
            // lblBackupFileLocationHeader
            // 
            resources.ApplyResources(this.lblBackupFileLocationHeader, "lblBackupFileLocationHeader");
            this.lblBackupFileLocationHeader.Name = "lblBackupFileLocationHeader";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // lvwBackupFileList
            // 
            resources.ApplyResources(this.lvwBackupFileList, "lvwBackupFileList");
            this.lvwBackupFileList.BannerMessageColor = System.Drawing.SystemColors.GrayText;
            this.lvwBackupFileList.BannerMessageFont = new System.Drawing.Font("Segoe UI", 10F);
            this.lvwBackupFileList.BannerMessageWithLink = null;
            this.lvwBackupFileList.BannerTextTopAlignment = DSUtilities.Controls.DSListView.BannerTextTopAlignment.FirstTopItemAlignment;
            this.lvwBackupFileList.BannerTextTopMargin = 20;
            this.lvwBackupFileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colBackupFileName});
            this.lvwBackupFileList.ColumnSortType = DSUtilities.Controls.DSListView.ColumnsSortType.SortAllColumns;
            this.lvwBackupFileList.FullRowSelect = true;
            this.lvwBackupFileList.HideSelection = false;
            this.lvwBackupFileList.MultiSelect = false;
            this.lvwBackupFileList.Name = "lvwBackupFileList";
            this.lvwBackupFileList.OwnerDraw = true;
            this.lvwBackupFileList.ShowItemToolTips = true;
            this.lvwBackupFileList.SortableColumns = ((System.Collections.Generic.List<int>)(resources.GetObject("lvwBackupFileList.SortableColumns")));
            this.lvwBackupFileList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwBackupFileList.UseCompatibleStateImageBehavior = false;
            this.lvwBackupFileList.View = System.Windows.Forms.View.Details;
            this.lvwBackupFileList.BannerMessageLinkClicked += new System.EventHandler<System.Windows.Forms.LinkLabelLinkClickedEventArgs>(this.HandleBannerMessageLinkClicked);
            this.lvwBackupFileList.SelectedIndexChanged += new System.EventHandler(this.lvwBackupFileList_SelectedIndexChanged);
            this.lvwBackupFileList.DoubleClick += new System.EventHandler(this.lvwBackupFileList_DoubleClick);
            // 
            // colBackupFileName
            // 
            resources.ApplyResources(this.colBackupFileName, "colBackupFileName");
            // 
            // BackupFileSelectionPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lvwBackupFileList);
            this.Controls.Add(this.linkHelpLink);
            this.Controls.Add(this.lblBackupFileListview);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtBackupDirectory);
            this.Controls.Add(this.lblBackupFileLocation);
            this.Controls.Add(this.lblBackupFileLocationHeader);
            this.Name = "BackupFilesRetrieverPage";
            this.Load += new System.EventHandler(this.BackupFilesRetrieverPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        #endregion

        private System.Windows.Forms.LinkLabel linkHelpLink;
        private System.Windows.Forms.Label lblBackupFileListview;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnChange;
        private DSUtilities.Controls.PathTextBox txtBackupDirectory;
        private System.Windows.Forms.Label lblBackupFileLocation;
        private System.Windows.Forms.Label lblBackupFileLocationHeader;
        private DSUtilities.Controls.ErrorProviderEx errorProvider;
        private DSUtilities.Controls.DSListView.DSListView lvwBackupFileList;
        private System.Windows.Forms.ColumnHeader colBackupFileName;
    }
}
