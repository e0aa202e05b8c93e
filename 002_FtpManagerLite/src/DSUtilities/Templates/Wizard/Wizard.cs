using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DSUtilities.Templates.Wizard
{
    /// <summary>
    /// Form that hosts wizard pages in its PageContainer and moves between them through the
    /// current page's navigator. The first page added is shown; the others wait hidden.
    /// </summary>
    public class Wizard : Form, IWizard, IPageNavigator
    {
        private readonly List<IPage> _pages = new List<IPage>();
        private Control _pageContainer;
        private IPage _currentPage;

        public Control PageContainer
        {
            get { return _pageContainer ?? this; }
            set { _pageContainer = value; }
        }

        public IPage CurrentPage
        {
            get { return _currentPage; }
        }

        public void AddPage(IPage page)
        {
            _pages.Add(page);
            Control control = (Control)page;
            control.Dock = DockStyle.Fill;
            PageContainer.Controls.Add(control);
            if (_currentPage == null)
            {
                ShowPage(page);
            }
            else
            {
                control.Visible = false;
            }
        }

        public IPage GetPage(Type pageType)
        {
            return _pages.Find(page => pageType.IsInstanceOfType(page));
        }

        public void ShowPage(IPage page)
        {
            if (_currentPage != null && _currentPage != page)
            {
                _currentPage.HidePage();
            }
            _currentPage = page;

            Page wizardPage = page as Page;
            if (wizardPage != null)
            {
                wizardPage.ShowPage();
            }
            else
            {
                ((Control)page).Visible = true;
                ((Control)page).Enabled = true;
                ((Control)page).BringToFront();
            }
        }

        /// <summary>
        /// Validates the current page, asks its navigator for the next page and shows it.
        /// Returns the page shown, or null when the wizard stays where it is.
        /// </summary>
        public virtual IPage MoveNext()
        {
            if (_currentPage == null || !_currentPage.ValidatePage())
            {
                return null;
            }
            return Show(_currentPage.PageNavigator.MoveNext());
        }

        /// <summary>
        /// Asks the current page's navigator for the previous page and shows it; null stays.
        /// </summary>
        public virtual IPage MoveBack()
        {
            if (_currentPage == null)
            {
                return null;
            }
            return Show(_currentPage.PageNavigator.MoveBack());
        }

        private IPage Show(IPage page)
        {
            if (page != null)
            {
                ShowPage(page);
            }
            return page;
        }
    }
}
