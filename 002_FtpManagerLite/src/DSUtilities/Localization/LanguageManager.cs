using System.Threading;

namespace DSUtilities.Localization
{
    public static class LanguageManager
    {
        /// <summary>
        /// Culture name of the current thread's user interface, e.g. "fr-FR".
        /// </summary>
        public static string GetThreadLanguageCode()
        {
            return Thread.CurrentThread.CurrentUICulture.Name;
        }
    }
}
