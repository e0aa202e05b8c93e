using System.Resources;
using DSUtilities;
using FtpManagerLite.StringResources;
namespace ImportProfilesUi
{
    partial class ImportProfilesPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportProfilesPage));
            this._automatedProfilesNotSupportedLinkLabel = new System.Windows.Forms.LinkLabel();
            this._removeAddedProfilesCheckBox = new System.Windows.Forms.CheckBox();
            this.profilesLabel = new System.Windows.Forms.Label();
            this._infoValidation = new DSUtilities.Controls.InfoTip();
            this._profilesListView = new DSUtilities.Controls.DSListView.DSListView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.connectionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.fromToMachinesColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.profilesErrorProvider = new DSUtilities.Controls.ErrorProviderEx(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._infoValidation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.profilesErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _automatedProfilesNotSupportedLinkLabel
            // 
            resources.ApplyResources(this._automatedProfilesNotSupportedLinkLabel, Strings.String_359);
            this._automatedProfilesNotSupportedLinkLabel.ForeColor = System.Drawing.Color.Red;
            this._automatedProfilesNotSupportedLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._automatedProfilesNotSupportedLinkLabel.LinkColor = System.Drawing.SystemColors.HotTrack;
            this._automatedProfilesNotSupportedLinkLabel.Name = "_automatedProfilesNotSupportedLinkLabel";
            this._automatedProfilesNotSupportedLinkLabel.TabStop = true;
            this._automatedProfilesNotSupportedLinkLabel.UseCompatibleTextRendering = true;
            this._automatedProfilesNotSupportedLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AutomatedProfilesNotSupportedLinkLabelLinkClicked);
            // 
            // _removeAddedProfilesCheckBox
            // 
            resources.ApplyResources(this._removeAddedProfilesCheckBox, Strings.String_422);
            this._removeAddedProfilesCheckBox.Name = "_removeAddedProfilesCheckBox";
            this._removeAddedProfilesCheckBox.UseVisualStyleBackColor = true;
            // 
            // profilesLabel
            // 
            resources.ApplyResources(this.profilesLabel, Strings.String_466);
            this.profilesLabel.Name = "profilesLabel";
            // 
            // _infoValidation
            // 
            resources.ApplyResources(this._infoValidation, Strings.String_452);
            this._infoValidation.Name = "_infoValidation";
            this._infoValidation.TabStop = false;
            // 
            // _profilesListView
            // 
            resources.ApplyResources(this._profilesListView, Strings.String_171);
            this._profilesListView.BannerMessageColor = System.Drawing.SystemColors.GrayText;
            this._profilesListView.BannerMessageFont = new System.Drawing.Font(Strings.String_31, 10F);
            this._profilesListView.BannerMessageWithLink = null;
            this._profilesListView.BannerTextTopAlignment = DSUtilities.Controls.DSListView.BannerTextTopAlignment.Center;
            this._profilesListView.BannerTextTopMargin = 20;
            this._profilesListView.CheckBoxes = true;
            this._profilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.connectionColumnHeader,
            this.fromToMachinesColumnHeader});
            this._profilesListView.ColumnSortType = DSUtilities.Controls.DSListView.ColumnsSortType.DefaultSorting;
            this._profilesListView.FullRowSelect = true;
            this._profilesListView.HeaderCheckBox = true;
            this._profilesListView.HideSelection = false;
            this._profilesListView.MultiSelect = false;
            this._profilesListView.Name = "_profilesListView";
            this._profilesListView.OwnerDraw = true;
            this._profilesListView.ShowItemToolTips = true;
            this._profilesListView.SortableColumns = ((System.Collections.Generic.List<int>)(resources.GetObject(Strings.String_162)));
            this._profilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._profilesListView.UseCompatibleStateImageBehavior = false;
            this._profilesListView.View = System.Windows.Forms.View.Details;
            this._profilesListView.BannerMessageLinkClicked += new System.EventHandler<System.Windows.Forms.LinkLabelLinkClickedEventArgs>(this.BannerMessageLinkLabelLinkClicked);
            this._profilesListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.ProfilesListViewItemChecked);
            // 
            // nameColumnHeader
            // 
            resources.ApplyResources(this.nameColumnHeader, Strings.Name);
            // 
            // connectionColumnHeader
            // 
            resources.ApplyResources(this.connectionColumnHeader, Strings.String_299);
            // 
            // fromToMachinesColumnHeader
            // 
            resources.ApplyResources(this.fromToMachinesColumnHeader, Strings.String_156);
            // 
            // profilesErrorProvider
            // 
            this.profilesErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.profilesErrorProvider.ContainerControl = this;
            // 
            // ImportProfilesPage
            // 
            resources.ApplyResources(this, Strings.String_85);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._automatedProfilesNotSupportedLinkLabel);
            this.Controls.Add(this._removeAddedProfilesCheckBox);
            this.Controls.Add(this.profilesLabel);
            this.Controls.Add(this._infoValidation);
            this.Controls.Add(this._profilesListView);
            this.Name = Strings.String_25;
            ((System.ComponentModel.ISupportInitialize)(this._infoValidation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.profilesErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.LinkLabel _automatedProfilesNotSupportedLinkLabel;
        private System.Windows.Forms.CheckBox _removeAddedProfilesCheckBox;
        private System.Windows.Forms.Label profilesLabel;
        private DSUtilities.Controls.InfoTip _infoValidation;
        private DSUtilities.Controls.DSListView.DSListView _profilesListView;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader connectionColumnHeader;
        private System.Windows.Forms.ColumnHeader fromToMachinesColumnHeader;
        private DSUtilities.Controls.ErrorProviderEx profilesErrorProvider;
    }
}
