// Stand-in for the product's update service, which is not rebuilt: the links an update
// notification would show; it has none.
namespace DSUtilities.Updater
{
    public class NotificationFormLinks
    {
    }
}
