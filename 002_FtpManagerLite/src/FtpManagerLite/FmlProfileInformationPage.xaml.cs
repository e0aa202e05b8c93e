using System.Windows;
using System.Windows.Controls;

namespace FtpManagerLite
{
    /// <summary>
    /// Interaction logic for FmlProfileInformationPage.xaml
    /// </summary>
    public partial class FmlProfileInformationPage : UserControl
    {
        //--------------------
        // Constructor
        //--------------------
        /// <summary>
        /// Constructor for the page
        /// </summary>
        public FmlProfileInformationPage()
        {
            // The named parts of the embedded page exist only after this call, so hiding them has
            // to come after it.
            InitializeComponent();

            // hide the third link and the separator before it
            Page.LinkSeperator2.Visibility = Visibility.Collapsed;
            Page.Link3.Visibility = Visibility.Collapsed;
        }
    }
}
