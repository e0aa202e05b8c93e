// Stand-in: the maker's web site and online help guide are outside services that are not
// rebuilt. These addresses are placeholders; ProductServices opens them in the browser.
namespace DSUtilities
{
    internal static class ProductWebSite
    {
        internal const string HomePage = "https://www.example.com/";

        internal const string TechnicalSupportPage = HomePage + "support";

        internal const string NewsletterPage = HomePage + "newsletter";

        internal static string GetHelpGuidePage(string helpTopic)
        {
            return HomePage + "help/" + helpTopic;
        }
    }
}
