// Stand-in for the product's update service, which is not rebuilt: Start checks nothing and
// Abort stops nothing; no update is ever offered.
namespace DSUtilities.Updater
{
    public class AutoUpdater
    {
        public AutoUpdater(ProductInformation productInformation, NotificationFormLinks notificationFormLinks)
        {
        }

        public void Start()
        {
        }

        public void Abort()
        {
        }
    }
}
