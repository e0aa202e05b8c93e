// Stand-in: the app store is an outside service that is not rebuilt. The program here is never
// installed from the store, so the check answers "not from the store".
namespace DSUtilities
{
    internal static class WindowsStore
    {
        internal static bool IsInstalledFromStore()
        {
            return false;
        }
    }
}
