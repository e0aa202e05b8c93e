/*
 * Windows Forms dialog that walks the user through building a transfer profile. It exposes its
 * buttons, instruction text, resulting profile and DialogResult through
 * ICreateConnectionProfileWizard. On Load it builds CreateConnectionProfileWizardLogic with six
 * pages, each given a navigator that points back at this form. Button clicks go to that logic,
 * which calls back into MoveNext, MoveBack and the properties here. When the thread language is
 * one of two French cultures, the form width follows the active page's PageWidth.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DSUtilities;
using DSUtilities.Templates.Wizard;
using DSUtilities.Localization;

using TransferProfiles;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
	public sealed class CreateConnectionProfileWizard : 
		WizardTemplate, ICreateConnectionProfileWizard
	{
		/// <summary>
		/// Null until the form's Load event runs, so ActivateButton and the click handlers only
		/// work once the form has been shown.
		/// </summary>
		private CreateConnectionProfileWizardLogic logic;

		// Used to restore the default width.
		private int _startingWidth;

		#region Constructor.

		/// <summary>
		/// Only builds the controls; the logic and pages are created later, in the Load handler.
		/// </summary>
		public CreateConnectionProfileWizard()
		{
			InitializeComponent();
		}

		#endregion

		#region ICreateConnectionProfileWizard Members.

		public bool IsBackButtonVisible
		{
			get { return btnBack.Visible; }
			set { btnBack.Visible = value; }
		}

		public string MainInstruction
		{
			get { return lblMainInstruction.Text; }
			set { lblMainInstruction.Text = value; }
		}

		public bool IsCreateButtonVisible
		{
			get { return btnFinish.Visible; }
			set { btnFinish.Visible = value; }
		}

		public bool IsNextButtonVisible
		{
			get { return btnNext.Visible; }
			set { btnNext.Visible = value; }
		}

		/// <summary>
		/// A non-null CancelButton lets Escape press btnCancel, and null makes Escape do nothing.
		/// The button itself stays visible and clickable either way.
		/// </summary>
		public bool IsCancelButtonEnabled
		{
			set { CancelButton = value ? btnCancel : null; }
		}

		public ITransferProfile TransferProfile
		{
			get { return _TransferProfile; }
			set { _TransferProfile = value; }
		}
		private ITransferProfile _TransferProfile;

		public CreateConnectionProfileAction CreateConnectionProfileAction
		{
			get { return _CreateConnectionProfileAction; }
			set { _CreateConnectionProfileAction = value; }
		}
		private CreateConnectionProfileAction _CreateConnectionProfileAction;

		public bool IsNextButtonEnabled
		{
			get { return btnNext.Enabled; }
			set { btnNext.Enabled = value; }
		}

		public bool IsCreateButtonEnabled
		{
			get { return btnFinish.Enabled; }
			set { btnFinish.Enabled = value; }
		}

		public bool IsHelpButtonVisible
		{
			get { return helpButton.Visible; }
			set { helpButton.Visible = value; }
		}

		/// <summary>
		/// The logic toggles visibility, enabled state and the Enter-key button for Next and Create
		/// together.
		/// </summary>
		public void ActivateButton(CreateConnectionProfileWizardButton button)
		{
			logic.ActivateButton(button);
		}

		public void SetNextButtonAsAcceptButton()
		{
			AcceptButton = btnNext;
		}

		public void SetCreateButtonAsAcceptButton()
		{
			AcceptButton = btnFinish;
		}

		#endregion

		#region Events.

		/// <summary>
		/// The width is captured after logic.Load has shown the first page. The size check runs
		/// here because showing that first page does not go through MoveNext.
		/// </summary>
		private void Create_wizard_page_Load(object sender, EventArgs e)
		{
			logic = CreateLogic();
			logic.Load();

			_startingWidth = Width;

			ChangeSizeStyleAccordingToActivePage(CurrentPage);
		}

		private CreateConnectionProfileWizardLogic CreateLogic()
		{
			return new CreateConnectionProfileWizardLogic(
				this,
				new SelectConnectionTypePage(
					new SelectConnectionTypePageNavigator(this)),
				new PcToPcConnectionPage(
					new ConnectionPageNavigator(this)),
				new PcToFtpConnectionPage(
					new ConnectionPageNavigator(this)),
				new FtpToFtpConnectionPage(
					new ConnectionPageNavigator(this)),
				new PcToAndroidConnectionPage(
					new ConnectionPageNavigator(this)),
				new CreateConnectionProfilePage(
					new CreateConnectionProfilePageNavigator(this)));
		}
	
		/// <summary>
		/// Any other page falls back to the starting width, and so does a null page, because both
		/// type checks fail on null. For any other language nothing changes, so a width set earlier
		/// stays.
		/// </summary>
		private void ChangeSizeStyleAccordingToActivePage(IPage page)
		{
			string currentCode = LanguageManager.GetThreadLanguageCode();

			if (currentCode != "fr-CA" && currentCode != "fr-FR")
			{
				return;
			}

			if (page is CreateConnectionProfilePage)
			{
				ResizeWizard(((CreateConnectionProfilePage)(page)).PageWidth);
			}
			else if (page is SelectConnectionTypePage)
			{
				ResizeWizard(((SelectConnectionTypePage)(page)).PageWidth);
			}
			else
			{
				ResetWizardSize();
			}
		}

		/// <summary>
		/// Example: a PageWidth of 500 gives 507, and with ScaleFactorX 1.25 the form becomes 633
		/// wide (633.75 truncated by the cast). The height is kept.
		/// </summary>
		private void ResizeWizard(int pageWidth)
		{
			int wizardWidth = pageWidth + 7;
			Size = new Size((int)(wizardWidth * DpiScaleFactors.ScaleFactorX), Height);
		}

		private void ResetWizardSize()
		{
			Width = _startingWidth;
			Size = new Size(Width, Height);
		}

		/// <summary>
		/// Focusing the button first pulls focus off the page's active control, so that control's
		/// leave events run before the logic moves on.
		/// </summary>
		protected override void btnNext_Click(object sender, EventArgs e)
		{
			btnNext.Focus();
			logic.NextClick();
		}

		/// <summary>
		/// The size follows only a move that returns a page; on null the width stays as it was.
		/// </summary>
		public override IPage MoveNext()
		{
			IPage nextPage = base.MoveNext();

			if (nextPage == null)
			{
				return null;
			}

			ChangeSizeStyleAccordingToActivePage(nextPage);

			return nextPage;
		}

		protected override void btnBack_Click(object sender, EventArgs e)
		{
			btnBack.Focus();
			logic.BackClick();
		}

		/// <summary>
		/// The returned page goes through the size check even when it is null; in the French case a
		/// null page resets the form to the starting width.
		/// </summary>
		public override IPage MoveBack()
		{
			IPage backPage = base.MoveBack();

			ChangeSizeStyleAccordingToActivePage(backPage);

			return backPage;
		}

		private void btnFinish_Click(object sender, EventArgs e)
		{
			logic.CreateClick();
		}

		private void helpButton_Click(object sender, EventArgs e)
		{
			logic.OnbtnHelpClick();
		}
		#endregion

		#region Protected Members.

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer Generated Code.

		private System.ComponentModel.IContainer components = null;
		private Button helpButton;

		/// <summary>
		/// Each control takes its text and layout from the culture's resource file. The Load event
		/// is wired here to Create_wizard_page_Load.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateConnectionProfileWizard));
            this.helpButton = new System.Windows.Forms.Button();
            this.pnlBottomButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMainInstruction
            // 
            resources.ApplyResources(this.lblMainInstruction, "lblMainInstruction");
            // 
            // pnlBottomButtons
            // 
            this.pnlBottomButtons.Controls.Add(this.helpButton);
            resources.ApplyResources(this.pnlBottomButtons, "pnlBottomButtons");
            this.pnlBottomButtons.Controls.SetChildIndex(this.btnFinish, 0);
            this.pnlBottomButtons.Controls.SetChildIndex(this.btnCancel, 0);
            this.pnlBottomButtons.Controls.SetChildIndex(this.btnNext, 0);
            this.pnlBottomButtons.Controls.SetChildIndex(this.btnBack, 0);
            this.pnlBottomButtons.Controls.SetChildIndex(this.helpButton, 0);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // pnlBase
            // 
            this.pnlBase.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.pnlBase, "pnlBase");
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            // 
            // btnFinish
            // 
            resources.ApplyResources(this.btnFinish, "btnFinish");
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // CreateConnectionProfileWizard
            // 
            this.AcceptButton = this.btnNext;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CreateConnectionProfileWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Create_wizard_page_Load);
            this.pnlBottomButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Lets the logic set the form's DialogResult; on a modal form, setting it closes the
		/// dialog.
		/// </summary>
		DialogResult ICreateConnectionProfileWizard.DialogResult 
		{
			get { return DialogResult; }
			set { DialogResult = value; }
		}

	}
}
