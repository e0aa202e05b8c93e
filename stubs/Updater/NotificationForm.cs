// Stand-in for the product's update service, which is not rebuilt: the window that would
// announce an update. Nothing opens it.
namespace DSUtilities.Updater
{
    public class NotificationForm : System.Windows.Forms.Form
    {
    }
}
