using System;
using System.Windows.Forms;

namespace DSUtilities.Templates.Wizard
{
    /// <summary>
    /// Base of the wizard pages. The wizard shows and hides it and tells it so through
    /// OnPageShown and OnPageHidden.
    /// </summary>
    public class Page : UserControl, IPage
    {
        private bool _isShown;

        public event EventHandler<PageStatusChangedEventArgs> PageStatusChanged;

        public virtual IPageNavigator PageNavigator
        {
            get { return null; }
        }

        /// <summary>
        /// Checked before the wizard moves on; a page without rules is always valid.
        /// </summary>
        public virtual bool ValidatePage()
        {
            return true;
        }

        public virtual IPageData GetPageData()
        {
            return null;
        }

        public void HidePage()
        {
            Visible = false;
            if (!_isShown)
            {
                return;
            }
            _isShown = false;
            OnPageHidden();
        }

        internal void ShowPage()
        {
            Visible = true;
            Enabled = true;
            BringToFront();
            _isShown = true;
            OnPageShown();
        }

        protected virtual void OnPageShown()
        {
        }

        protected virtual void OnPageHidden()
        {
        }

        protected void RaisePageStatusChangedEvent(PageStatus status)
        {
            EventHandler<PageStatusChangedEventArgs> handler = PageStatusChanged;
            if (handler != null)
            {
                handler(this, new PageStatusChangedEventArgs(status));
            }
        }
    }
}
