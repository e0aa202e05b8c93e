/*
 * Adds three behaviours to ListView. The first is a LinkLabel child that shows banner text while
 * the list is empty. UpdateBanner rebuilds its text, link area, colour and bounds whenever a
 * banner property changes, the control resizes or the application goes idle. The second is column
 * sorting: a header click installs a fresh ColumnComparer for that column and flips the order on
 * repeated clicks. The third is a check box in the first header. Clicking that header checks or
 * unchecks every item, and the owner-drawn header shows the box as ticked only when every item is
 * checked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace DSUtilities.Controls.DSListView
{
    /// <summary>
    /// List view that shows a banner (a message, optionally with a link) while it has no items,
    /// sorts on header clicks and can have a check box in its first header that checks all items.
    /// </summary>
    public class DSListView : ListView
    {
        /// <summary>
        /// The banner is a real child control laid over the list, not painted text. This lets its
        /// link take clicks.
        /// </summary>
        private readonly LinkLabel _bannerLabel = new LinkLabel();
        private string _bannerMessage;
        /// <summary>
        /// At most one banner source is active: setting BannerMessage clears this field, and
        /// setting a non-null value here clears the plain text. Setting this to null keeps any
        /// plain text, which then shows again.
        /// </summary>
        private BannerMessageWithLink _bannerMessageWithLink;
        /// <summary>
        /// Colours only the plain banner; a BannerMessageWithLink brings its own colour.
        /// </summary>
        private Color _bannerMessageColor = SystemColors.GrayText;
        /// <summary>
        /// -1 matches no column, so the first click on any header sorts ascending.
        /// </summary>
        private int _sortColumn = -1;

        public DSListView()
        {
            // Starts empty, so with ColumnsSortType.Selective no column sorts until indexes are
            // added.
            SortableColumns = new List<int>();
            _bannerLabel.AutoSize = false;
            _bannerLabel.BackColor = Color.Transparent;
            _bannerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            _bannerLabel.Visible = false;
            // Passes the label's link click on as this list's BannerMessageLinkClicked event, with
            // the same event arguments.
            _bannerLabel.LinkClicked += (sender, e) => OnBannerMessageLinkClicked(e);
            Controls.Add(_bannerLabel);
        }

        public event EventHandler<LinkLabelLinkClickedEventArgs> BannerMessageLinkClicked;

        /// <summary>
        /// Plain banner text; setting it replaces a banner with a link.
        /// </summary>
        public string BannerMessage
        {
            get { return _bannerMessage; }
            set
            {
                _bannerMessage = value;
                _bannerMessageWithLink = null;
                UpdateBanner();
            }
        }

        /// <summary>
        /// Banner with a link; setting it replaces the plain banner text.
        /// </summary>
        public BannerMessageWithLink BannerMessageWithLink
        {
            get { return _bannerMessageWithLink; }
            set
            {
                _bannerMessageWithLink = value;
                if (value != null)
                {
                    _bannerMessage = null;
                }
                UpdateBanner();
            }
        }

        public Color BannerMessageColor
        {
            get { return _bannerMessageColor; }
            set { _bannerMessageColor = value; UpdateBanner(); }
        }

        public Font BannerMessageFont
        {
            get { return _bannerLabel.Font; }
            set { _bannerLabel.Font = value; UpdateBanner(); }
        }

        public BannerTextTopAlignment BannerTextTopAlignment { get; set; }

        public int BannerTextTopMargin { get; set; }

        public ColumnsSortType ColumnSortType { get; set; }

        public List<int> SortableColumns { get; set; }

        public bool HeaderCheckBox { get; set; }

        protected virtual void OnBannerMessageLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            EventHandler<LinkLabelLinkClickedEventArgs> handler = BannerMessageLinkClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The idle check needs a handle, so it is subscribed when the handle is created.
            Application.Idle += OnApplicationIdle;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Application.Idle is a static event, so the handler is removed with the handle;
            // otherwise it would keep calling this list after its window is gone.
            Application.Idle -= OnApplicationIdle;
            base.OnHandleDestroyed(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Width and, for centred banners, the top both depend on the client size.
            UpdateBanner();
        }

        private void OnApplicationIdle(object sender, EventArgs e)
        {
            // Items are added and removed without an event; the banner follows the list when idle.
            if (_bannerLabel.Visible != IsBannerShown())
            {
                UpdateBanner();
            }
        }

        private bool IsBannerShown()
        {
            // The banner shows only for an empty list with non-empty text; an empty or null
            // message hides it.
            return Items.Count == 0 && !string.IsNullOrEmpty(_bannerLabel.Text);
        }

        private void UpdateBanner()
        {
            string message = _bannerMessageWithLink != null ? _bannerMessageWithLink.Message : _bannerMessage;
            string link = _bannerMessageWithLink != null ? _bannerMessageWithLink.Link : null;
            // Example: message "No items" and link "Add" give "No items", a line break and "Add".
            // With the two-character Windows newline that is 13 characters, so the link area below
            // starts at 13 - 3 = 10 with length 3. A null message with a link still works, because
            // concatenating null adds nothing.
            string text = string.IsNullOrEmpty(link) ? message : message + Environment.NewLine + link;
            _bannerLabel.Text = text ?? string.Empty;
            // LinkArea(0, 0) leaves no clickable part when there is no link.
            _bannerLabel.LinkArea = string.IsNullOrEmpty(link) ? new LinkArea(0, 0) : new LinkArea(text.Length - link.Length, link.Length);
            _bannerLabel.LinkBehavior = _bannerMessageWithLink != null ? _bannerMessageWithLink.LinkBehavior : LinkBehavior.SystemDefault;
            _bannerLabel.ForeColor = _bannerMessageWithLink != null ? _bannerMessageWithLink.MessageColor : _bannerMessageColor;

            // The label sits 10 px from the left edge and leaves 10 px on the right; very narrow
            // lists clamp the width to 0.
            int width = Math.Max(ClientSize.Width - 20, 0);
            // Passing the fixed width lets the label wrap its text and report the height that
            // needs.
            int height = _bannerLabel.GetPreferredSize(new Size(width, 0)).Height;
            int top = BannerTextTopMargin;
            if (BannerTextTopAlignment == BannerTextTopAlignment.FirstTopItemAlignment)
            {
                // In Details view the banner is pushed down by the font height plus 8 to clear the
                // header. In other views, and with Top alignment, only BannerTextTopMargin
                // applies.
                top += View == View.Details ? Font.Height + 8 : 0;
            }
            else if (BannerTextTopAlignment == BannerTextTopAlignment.Center)
            {
                // Centring ignores BannerTextTopMargin: a 200 px high list and a 30 px label give
                // top 85.
                top = Math.Max((ClientSize.Height - height) / 2, 0);
            }
            _bannerLabel.Bounds = new Rectangle(10, top, width, height);
            // Visibility is set last so the label never shows with stale text or bounds.
            _bannerLabel.Visible = IsBannerShown();
        }

        #region Sorting

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            // With the header check box on, column 0 toggles the check state of every item instead
            // of sorting.
            if (HeaderCheckBox && CheckBoxes && e.Column == 0)
            {
                // Checks all items when at least one is unchecked, otherwise unchecks all. For
                // example, 2 of 3 checked leads to all checked, and 3 of 3 leads to none. An empty
                // list yields false, and the loop does nothing.
                bool check = Items.Count > 0 && CheckedItems.Count < Items.Count;
                foreach (ListViewItem item in Items)
                {
                    item.Checked = check;
                }
                // Repaints so the owner-drawn header box follows the new state.
                Invalidate();
                return;
            }
            // DefaultSorting, and Selective columns not listed, leave Sorting and the current
            // sorter untouched.
            if (ColumnSortType == ColumnsSortType.DefaultSorting
                || (ColumnSortType == ColumnsSortType.Selective && !SortableColumns.Contains(e.Column)))
            {
                return;
            }
            // Clicking the same column while it is ascending switches to descending; any other
            // click sorts ascending. Clicking column 1 three times gives ascending, descending,
            // ascending, and clicking column 2 next gives ascending again.
            Sorting = (e.Column == _sortColumn && Sorting == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            _sortColumn = e.Column;
            // A new comparer captures the column and order of this click, and Sort applies it to
            // the items already in the list.
            ListViewItemSorter = new ColumnComparer(e.Column, Sorting);
            Sort();
        }

        private sealed class ColumnComparer : IComparer
        {
            private readonly int _column;
            private readonly SortOrder _order;

            public ColumnComparer(int column, SortOrder order)
            {
                _column = column;
                _order = order;
            }

            /// <summary>
            /// Compares sub-item texts in the current culture, ignoring case, and negates the
            /// result for descending order.
            /// </summary>
            public int Compare(object x, object y)
            {
                int result = string.Compare(GetText((ListViewItem)x), GetText((ListViewItem)y), StringComparison.CurrentCultureIgnoreCase);
                return _order == SortOrder.Descending ? -result : result;
            }

            private string GetText(ListViewItem item)
            {
                // An item with fewer sub-items than the column index counts as empty text, so it
                // sorts first in ascending order.
                return _column < item.SubItems.Count ? item.SubItems[_column].Text : string.Empty;
            }
        }

        #endregion Sorting

        #region Owner drawing

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            // Every header except the first one with both check-box settings on is drawn by the
            // system.
            if (!(HeaderCheckBox && CheckBoxes && e.ColumnIndex == 0))
            {
                e.DrawDefault = true;
                base.OnDrawColumnHeader(e);
                return;
            }
            e.DrawBackground();
            // The box shows ticked only when the list is non-empty and every item is checked.
            bool allChecked = Items.Count > 0 && CheckedItems.Count == Items.Count;
            Size boxSize = CheckBoxRenderer.GetGlyphSize(e.Graphics, CheckBoxState.UncheckedNormal);
            // The glyph sits 4 px from the header's left edge and is centred vertically.
            Point boxLocation = new Point(e.Bounds.Left + 4, e.Bounds.Top + (e.Bounds.Height - boxSize.Height) / 2);
            CheckBoxRenderer.DrawCheckBox(e.Graphics, boxLocation, allChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
            // The caption starts 4 px to the right of the glyph; its width loses the glyph width
            // and 8 px of padding.
            Rectangle textBounds = new Rectangle(boxLocation.X + boxSize.Width + 4, e.Bounds.Top, e.Bounds.Width - boxSize.Width - 8, e.Bounds.Height);
            TextRenderer.DrawText(e.Graphics, e.Header.Text, Font, textBounds, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // Items keep the system drawing; only the header is custom.
            e.DrawDefault = true;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawSubItem(e);
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            base.OnItemChecked(e);
            // A single item changing its check state can change the header glyph, so the
            // owner-drawn details view is repainted.
            if (HeaderCheckBox && OwnerDraw && View == View.Details)
            {
                Invalidate();
            }
        }

        #endregion Owner drawing
    }
}
