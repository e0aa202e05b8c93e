using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FtpManagerLite.ConnectionProfileManager.EditConnectionProfile
{
    /// <summary>
    /// Класс ImageComboBox
    /// </summary>
    public class ImageComboBox : Button
    {
        /// <summary>
        /// Read once in the static constructor from the system 3D border width; added to the
        /// preferred width when the text needs extra room.
        /// </summary>
        private static readonly int BorderSizeWidth;
        private int _selectedIndex;
        private IContainer components;
        private ContextMenuStrip _dropDownMenu;

        /// <summary>
        /// Конструктор ImageComboBox
        /// </summary>
        public ImageComboBox()
        {
            AutoSize = true;
            InitializeComponent();
            TextImageRelation = TextImageRelation.ImageBeforeText;
            ImageAlign = ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// Свойство AutoSize
        /// </summary>
        [DefaultValue(true)]
        public sealed override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        //только для контекстного меню
        /// <summary>
        /// Свойство DropDownMenu
        /// </summary>
        public ContextMenuStrip DropDownMenu
        {
            get { return _dropDownMenu; }
            set { _dropDownMenu = value; }
        }

        /// <summary>
        /// Свойство IsSelectedIndexChanged
        /// </summary>
        public bool IsSelectedIndexChanged { get; set; }

        //только для контекстного меню
        /// <summary>
        /// Свойство SelectedIndex
        /// </summary>
        [Browsable(false)]
        [DefaultValue(0)]
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                // With no menu the assignment is silently ignored, so SelectedIndex keeps its
                // previous value and no exception is raised.
                if (DropDownMenu == null)
                {
                    return;
                }

                //если индекс выходит за пределы количества пунктов
                if (value < 0 || value >= DropDownMenu.Items.Count)
                {
                    // Any index outside 0..Items.Count-1 throws, including any index when the menu
                    // has no items.
                    throw new ArgumentOutOfRangeException();
                }

                _selectedIndex = value;
                // The button mirrors the selected menu item's text and image, so changing the
                // index also changes what is shown.
                var tsi = DropDownMenu.Items[_selectedIndex];
                Text = tsi.Text;
                Image = tsi.Image;
                TextImageRelation = TextImageRelation.ImageBeforeText;
            }
        }

        /// <summary>
        /// Обработка события OnVisibleChanged
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (DropDownMenu != null)
            {
                // Removed first, so however often the visibility changes a click runs Mi_Click
                // once.
                DropDownMenu.ItemClicked -= Mi_Click;
                DropDownMenu.ItemClicked += Mi_Click;
            }

            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Обработка события OnClick
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnClick(EventArgs e)
        {
            // проверять условия, когда dropdownmenu содержит какие-либо элементы
            if (DropDownMenu != null)
            {
                //выбираем нужную длину и ширину для пунктов выпадающего меню
                DropDownMenu.AutoSize = false;
                // The menu is two pixels narrower than the button and each item one pixel narrower
                // than the menu, so the popup fits inside the button's edges.
                DropDownMenu.Width = Width - 2;
                DropDownMenu.Height = 0;
                foreach (ToolStripItem tsi in DropDownMenu.Items)
                {
                    tsi.AutoSize = false;
                    tsi.Width = DropDownMenu.Width - 1;
                    // The height is built up from the item heights plus two pixels each; for three
                    // items 22 pixels high it comes to 72.
                    DropDownMenu.Height += tsi.Height + 2;
                }
                // The popup opens just under the button's bottom edge, shifted one pixel to line
                // up with the narrowed width.
                DropDownMenu.Show(this, new Point(1, Height - 1));
            }

            base.OnClick(e);
        }

        /// <summary>
        /// Обработка события OnPaint
        /// </summary>
        /// <param name="paintEventArgs">Аргументы события</param>
        protected override void OnPaint(PaintEventArgs paintEventArgs)
        {
            base.OnPaint(paintEventArgs);
            if (DropDownMenu == null)
            {
                return;
            }
            // The arrow is drawn only when a drop-down menu is attached, so a plain button keeps
            // its usual look.
            DrawArrow(paintEventArgs.Graphics);
        }


        /// <summary>
        /// Устанавливаем размеры треугольника на кнопке
        /// </summary>
        /// <param name="graphics">Graph</param>
        private void DrawArrow(Graphics graphics)
        {
            // The arrow area is 13 pixels wide and starts 21 pixels from the right edge, spanning
            // the full client height.
            Rectangle rectangle = new Rectangle(
              ClientRectangle.Right - 18 - 3, 0, 13, ClientRectangle.Height);
            var ptCenter = new Point(
              rectangle.Left + rectangle.Width / 2,
              rectangle.Top + rectangle.Height / 2);

            // For the odd width of 13 the centre moves one pixel right, so the triangle sits in
            // the middle of the 13-pixel area.
            ptCenter.X += rectangle.Width % 2;

            // The arrow is drawn in the control-text colour when enabled and in the button-shadow
            // colour when disabled, following the system colours and high contrast.
            graphics.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.ButtonShadow,
              new[]
              {
            new Point(ptCenter.X - 3, ptCenter.Y - 1),
            new Point(ptCenter.X + 4, ptCenter.Y - 1),
            new Point(ptCenter.X, ptCenter.Y + 3)
              });
        }

        /// <summary>
        /// Вычисляем размер кнопки при автоматическом изменении размера
        /// </summary>
        /// <returns></returns>
        private Size GetAutoSize()
        {
            Size textSize = TextRenderer.MeasureText(Text, Font);
            Size imageSize = Image == null ? Size.Empty : Image.Size;
            const int vPadding = 10;
            // Vertical padding is the control's padding plus a fixed 10 pixels; horizontal padding
            // adds 40 pixels to leave room for the arrow.
            int padding = Padding.Vertical + vPadding;
            int hPadding = Padding.Horizontal + 40;

            switch (TextImageRelation)
            {
                case TextImageRelation.ImageAboveText:
                case TextImageRelation.TextAboveImage:
                    int newW = Math.Max(textSize.Width, imageSize.Width) + hPadding;
                    int newH = textSize.Height + imageSize.Height + padding;

                    return new Size(newW < 0 ? 0 : newW, newH < 0 ? 0 : newH);
                case TextImageRelation.ImageBeforeText:
                    // Side-by-side layout uses only half of the horizontal padding; with zero
                    // Padding that is 20 pixels.
                    newW = textSize.Width + imageSize.Width + hPadding / 2;
                    newH = Math.Max(textSize.Height, imageSize.Height) + padding;

                    return new Size(newW < 0 ? 0 : newW, newH < 0 ? 0 : newH);
                case TextImageRelation.TextBeforeImage:
                    newW = textSize.Width + imageSize.Width + hPadding;
                    // This branch adds no vertical padding, unlike the other layouts.
                    newH = Math.Max(textSize.Height, imageSize.Height);

                    return new Size(newW < 0 ? 0 : newW, newH < 0 ? 0 : newH);
                default:
                    newW = Math.Max(textSize.Width, imageSize.Width) + hPadding;
                    newH = Math.Max(textSize.Height, imageSize.Height) + padding;

                    return new Size(newW < 0 ? 0 : newW, newH < 0 ? 0 : newH);
            }
        }

        /// <summary>
        /// Выбор пунктов меню
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">ToolStripItemClickedEventArgs</param>
        private void Mi_Click(object sender, ToolStripItemClickedEventArgs e)
        {
            // Runs first because it updates both _selectedIndex and IsSelectedIndexChanged, and
            // the text and image are copied only when the selection moved.
            CheckIsSelectedIndexChanged(e);
            if (!IsSelectedIndexChanged)
            {
                return;
            }

            foreach (ToolStripItem foundMenuItem in DropDownMenu.Items)
            {
                if (foundMenuItem == null)
                {
                    // A null item ends the search early, so items after it are never compared.
                    return;
                }

                //если нашли в списке пунктов меню нужный элемент
                if (e.ClickedItem.Text == foundMenuItem.Text)
                {
                    //устанавливаем его текст, иконку и размещение иконки
                    Text = e.ClickedItem.Text;
                    Image = e.ClickedItem.Image;
                    TextImageRelation = TextImageRelation.ImageBeforeText;
                }
            }
        }

        /// <summary>
        /// Проверяем, изменен ли элемент выпадающего меню
        /// </summary>
        /// <param name="e">ToolStripItemClickedEventArgs</param>
        private void CheckIsSelectedIndexChanged(ToolStripItemClickedEventArgs e)
        {
            foreach (ToolStripItem mi in DropDownMenu.Items)
            {
                //если нашли в списке пунктов нужный
                if (e.ClickedItem.Text.Equals(mi.Text, StringComparison.OrdinalIgnoreCase))
                {
                    //то узнаем его позицию в списке пунктов меню
                    int si = DropDownMenu.Items.IndexOf(mi);
                    //и если выбранный пункт не равен предыдущему пункту
                    if (_selectedIndex == si)
                    {
                        IsSelectedIndexChanged = false;
                        break;
                    }
                    IsSelectedIndexChanged = true;
                    // The field is set directly, skipping the range check and display update in
                    // the SelectedIndex setter.
                    _selectedIndex = si;
                    break;
                }
            }
        }

        /// <summary>
        /// переопределенная функция GetPreferredSize для задания ширины кнопки
        /// </summary>
        /// <param name="proposedSize">текущий размер кнопки</param>
        /// <returns></returns>
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size baseSize = base.GetPreferredSize(proposedSize);
            if (AutoSize)
            {
                // With AutoSize on, the base preferred size is ignored and the size comes from the
                // custom text and image measurement.
                return GetAutoSize();
            }

            //если указан текст кнопки и он не пустой
            if (!string.IsNullOrEmpty(Text))
            {
                // 18 pixels are kept for the arrow; the width grows only when the text plus the
                // arrow would not fit.
                if (TextRenderer.MeasureText(Text, Font).Width + 18 > baseSize.Width)
                {
                    return baseSize + new Size(18 + BorderSizeWidth, 0);
                }
            }
            return baseSize;
        }

        /// <summary>
        /// Определение события Dispose
        /// </summary>
        /// <param name="disposing">передает значение true из метода Dispose</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
                if (DropDownMenu != null)
                {
                    // OnVisibleChanged keeps a single subscription, so one removal is enough.
                    DropDownMenu.ItemClicked -= Mi_Click;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Метод InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();

            SuspendLayout();
            ResumeLayout(false);
        }

        static ImageComboBox()
        {
            BorderSizeWidth = SystemInformation.Border3DSize.Width;
        }
    }
}
