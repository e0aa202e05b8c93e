/*
 * A fixed-size dialog that shows an export folder page and then an export progress page inside
 * pagesPanel, with a heading label and Next/Cancel buttons. Next hands control to the Wizard
 * base's MoveNext. Status events from each page rewrite the heading and the buttons, and a failed
 * connection on the progress page closes the form. Colors follow the system's high-contrast and
 * visual-style settings and are recomputed on UserPreferenceChanged until the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ExportCompletionNavigation;
using ExportOptionsNavigation;
using ExportProgressWizard;
using FtpManagerLite.StringResources;
using Microsoft.Win32;
using DSUtilities;
using DSUtilities.Templates;
using DSUtilities.Templates.Wizard;
using ProfileExportPages;
using ResourceStringLookup;

namespace FtpManagerLite.ConnectionProfileManager.ExportProfiles
{
    /// <summary>
    /// Класс ExportWizard
    /// </summary>
    public sealed class ExportWizard : Wizard
    {
        /// <summary>
        /// Pen for the light grey line across the top of buttonsPanel; owned by this form and
        /// disposed in Dispose.
        /// </summary>
        private readonly Pen _outerBorderPen;
        /// <summary>
        /// Heading color used only under the visual-style scheme.
        /// </summary>
        private readonly Color _themeHeadingColor;
        private ColorScheme _appearance;
        /// <summary>
        /// Kept in a field because its status handler changes this form's buttons and heading.
        /// </summary>
        private ExportProgressPage _wizardFinish;
        private IContainer components;
        private Label headingLabel;
        private Panel buttonsPanel;
        private Button cancelButton;
        private Button nextButton;
        private Panel pagesPanel;

        /// <summary>
        /// Цветовая схема окна
        /// </summary>
        private enum ColorScheme
        {
            /// <summary>
            /// Visual styles available and high contrast off.
            /// </summary>
            StandardToUxTheme = 0,
            StandardWithoutUxTheme = 1,
            /// <summary>
            /// Takes priority over the other two, see SetColors.
            /// </summary>
            HighContrast = 2
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public ExportWizard()
        {
            _themeHeadingColor = Color.FromArgb(0, 51, 153);
            // Must run before SetColors, which writes headingLabel.ForeColor and would fail on a
            // null label otherwise.
            InitializeComponent();
            _outerBorderPen = new Pen(Color.FromArgb(0xff, 0xdf, 0xdf, 0xdf));

            // SystemEvents is static and holds this handler, and so this form, until
            // ExportWizard_FormClosing removes it.
            SystemEvents.UserPreferenceChanged += SystemEvents_UserPreferenceChanged;
            // Overrides the design-time colors with the scheme of the current system settings.
            SetColors();
        }

        /// <summary>
        /// Загрузка Wizard-а
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void ExportWizard_Load(object sender, EventArgs e)
        {
            // Assigned before either AddPage call, so both pages are added with pagesPanel already
            // set as the container.
            PageContainer = pagesPanel;

            InitializeWizardIntroPage();

            // Called after the intro page, so the progress page is added second.
            InitializeWizardProcessPage();
        }

        /// <summary>
        /// Загрузка первой страницы Wizard-а
        /// </summary>
        private void InitializeWizardIntroPage()
        {
            var introductionPage = new ExportFolderPage(new ExportOptionsPageNavigator(this));
            introductionPage.PageStatusChanged += introductionPage_PageStatusChanged;
            // Only this page starts visible; the progress page is added hidden.
            introductionPage.Visible = true;

            AddPage(introductionPage);
        }

        /// <summary>
        /// Обработка события PageStatusChanged для страницы приветствия
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">PageStatusChangedEventArgs</param>
        private void introductionPage_PageStatusChanged(object sender, PageStatusChangedEventArgs e)
        {
            // Runs on every status change of this page, whatever e.NewStatus is, restoring the
            // first heading and re-enabling Cancel.
            headingLabel.Text = Strings.Export_Wizard_Page_1_Main_Heading;
            cancelButton.Enabled = true;
        }

        /// <summary>
        /// Загрузка страницы завершения Wizard-а
        /// </summary>
        private void InitializeWizardProcessPage()
        {
            _wizardFinish = new ExportProgressPage(new ExportCompletionPageNavigator(this));

            // A failed connection closes the whole wizard, not just the page.
            _wizardFinish.ConnectionFailed += (s, e) => Close();

            _wizardFinish.PageStatusChanged += _wizardFinish_PageStatusChanged;

            _wizardFinish.Visible = false;
            AddPage(_wizardFinish);
        }

        /// <summary>
        /// Обработка события PageStatusChanged для страницы завершения
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">PageStatusChangedEventArgs</param>
        private void _wizardFinish_PageStatusChanged(object sender, PageStatusChangedEventArgs e)
        {
            // Only these three statuses change the form; any other status leaves it as it is.
            switch (e.NewStatus)
            {
                case PageStatus.Processing:
                    headingLabel.Text = Strings.Export_Wizard_Page_2_Main_Heading_For_Processing;
                    // While processing, Enter triggers Cancel instead of Next, and Next is hidden
                    // so the user cannot move on.
                    AcceptButton = cancelButton;
                    cancelButton.Focus();
                    nextButton.Visible = false;
                    break;
                case PageStatus.Successful:
                    // After the export ends, the same button is relabelled Close; its click still
                    // just calls Close.
                    cancelButton.Text = Strings.Close_Button_Text;
                    headingLabel.Text = Strings.Export_Wizard_Page_2_Main_Heading_For_Complete;
                    break;
                case PageStatus.Failed:
                    cancelButton.Text = Strings.Close_Button_Text;
                    headingLabel.Text = Strings.Export_Wizard_Page_2_Main_Heading_For_InComplete;
                    break;
            }
        }

        /// <summary>
        /// Обработка события Paint для buttonsPanel
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">PaintEventArgs</param>
        private void buttonsPanel_Paint(object sender, PaintEventArgs e)
        {
            // The top line is drawn only when visual styles are supported, which matches the white
            // StandardToUxTheme background.
            if (!VisualStyleRenderer.IsSupported)
            {
                return;
            }
            if (_outerBorderPen == null)
            {
                return;
            }

            DrawAppInstallHorizontalLine(e.Graphics);
        }

        /// <summary>
        /// Отрисовка горизонтальной границы
        /// </summary>
        /// <param name="graphics">Client graphics</param>
        private void DrawAppInstallHorizontalLine(Graphics graphics)
        {
            Rectangle bounds = buttonsPanel.ClientRectangle;
            // Example: a 400-pixel-wide panel at X and Y of 0 with scale factors of 1.25 gives a
            // line from (0, 0) to (500, 0). The end point's Y is always 0.
            graphics.DrawLine(_outerBorderPen,
                bounds.X * (float)DpiScaleFactors.ScaleFactorX,
                bounds.Y * (float)DpiScaleFactors.ScaleFactorY,
                bounds.Width * (float)DpiScaleFactors.ScaleFactorX, 0f);
        }

        /// <summary>
        /// Обработка события UserPreferenceChanged для SystemEvents
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">UserPreferenceChangedEventArgs</param>
        private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            switch (e.Category)
            {
                // Only color and visual-style changes recompute the scheme; other preference
                // categories are ignored.
                case UserPreferenceCategory.Color:
                case UserPreferenceCategory.VisualStyle:
                    SetColors();
                    break;
            }
        }

        /// <summary>
        /// Установка цветов темы в соответствии с высококонтрастным режимом
        /// </summary>
        private void SetColors()
        {
            // High contrast is checked first, so it wins even when visual styles are supported.
            _appearance = SystemInformation.HighContrast
                ? ColorScheme.HighContrast
                : VisualStyleRenderer.IsSupported
                    ? ColorScheme.StandardToUxTheme
                    : ColorScheme.StandardWithoutUxTheme;

            switch (_appearance)
            {
                case ColorScheme.StandardToUxTheme:
                    headingLabel.ForeColor = _themeHeadingColor;
                    BackColor = Color.White;
                    break;
                case ColorScheme.StandardWithoutUxTheme:
                case ColorScheme.HighContrast:
                    // The heading color from InitializeComponent is replaced with the system text
                    // color, so it keeps contrast with the system background.
                    headingLabel.ForeColor = SystemColors.ControlText;
                    BackColor = SystemColors.Control;
                    break;
            }
        }

        /*
         * Обработка нажатия кнопок
         */
        /// <summary>
        /// Обработка события Click для кнопки NextButton
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void nextButton_Click(object sender, EventArgs e)
        {
            // Page order and the page change itself are handled by the Wizard base.
            MoveNext();
        }

        /// <summary>
        /// Обработка события Click для кнопки CancelButton
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Обработка события FormClosing для ExportWizard
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">FormClosingEventArgs</param>
        private void ExportWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removes the static subscription added in the constructor.
            SystemEvents.UserPreferenceChanged -= SystemEvents_UserPreferenceChanged;
        }

        /// <summary>
        /// Установка свойства CancelButton
        /// </summary>
        internal bool CloseButtonEnabled
        {
            set
            {
                // false removes the form's CancelButton, so Escape no longer closes the wizard;
                // true restores the Cancel button for Escape.
                CancelButton = value ? cancelButton : null;
            }
        }

        /// <summary>
        /// Событие Dispose
        /// </summary>
        /// <param name="disposing">передает значение true из метода Dispose</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The pen is disposed only on the disposing path, together with the designer
                // components.
                _outerBorderPen.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Метод InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ExportWizard));
            headingLabel = new Label();
            buttonsPanel = new Panel();
            nextButton = new Button();
            cancelButton = new Button();
            pagesPanel = new Panel();
            buttonsPanel.SuspendLayout();
            SuspendLayout();

            // headingLabel
            resources.ApplyResources(headingLabel, ResourceLookup.GetString(944));
            headingLabel.ForeColor = Color.FromArgb(0, 51, 153);
            headingLabel.Name = ResourceLookup.GetString(944);

            // buttonsPanel
            buttonsPanel.BackColor = SystemColors.Control;
            buttonsPanel.Controls.Add(nextButton);
            buttonsPanel.Controls.Add(cancelButton);
            resources.ApplyResources(buttonsPanel, ResourceLookup.GetString(984));
            buttonsPanel.Name = ResourceLookup.GetString(984);
            buttonsPanel.Paint += buttonsPanel_Paint;

            // nextButton
            resources.ApplyResources(nextButton, ResourceLookup.GetString(1078));
            nextButton.Name = ResourceLookup.GetString(1078);
            nextButton.UseVisualStyleBackColor = true;
            nextButton.Click += nextButton_Click;

            // cancelButton
            resources.ApplyResources(cancelButton, ResourceLookup.GetString(1020));
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = ResourceLookup.GetString(1020);
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += cancelButton_Click;

            // pagesPanel
            resources.ApplyResources(pagesPanel, ResourceLookup.GetString(1042));
            pagesPanel.Name = ResourceLookup.GetString(1042);

            // ExportWizard
            AcceptButton = nextButton;
            resources.ApplyResources(this, ResourceLookup.GetString(474));
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            CancelButton = cancelButton;
            Controls.Add(pagesPanel);
            Controls.Add(buttonsPanel);
            Controls.Add(headingLabel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = ResourceLookup.GetString(3732);
            ShowIcon = false;
            ShowInTaskbar = false;
            FormClosing += ExportWizard_FormClosing;
            Load += ExportWizard_Load;
            buttonsPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
