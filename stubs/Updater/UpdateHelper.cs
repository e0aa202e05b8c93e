// Stand-in for the product's update service, which is not rebuilt: it hands out empty links
// for the update notification.
namespace DSUtilities.Updater
{
    public class UpdateHelper
    {
        public UpdateHelper(ProductInformation productInformation)
        {
            NotificationFormLinks = new NotificationFormLinks();
        }

        public NotificationFormLinks NotificationFormLinks { get; private set; }
    }
}
