using System.Text.RegularExpressions;

namespace DSUtilities
{
    /// <summary>
    /// Checks of user input by regular expression.
    /// </summary>
    public static class RegularExpressionValidator
    {
        private static readonly Regex ReservedKeyword = new Regex(@"^\s*(CON|PRN|AUX|NUL|CLOCK\$|COM[1-9]|LPT[1-9])\s*(\..*)?$", RegexOptions.IgnoreCase);

        private static readonly Regex IPAddress = new Regex(@"^((25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\.){3}(25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)$");

        private static readonly Regex DomainName = new Regex(@"^(?=.{1,253}$)([A-Za-z0-9]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?)(\.[A-Za-z0-9]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?)*$");

        private static readonly Regex MobileId = new Regex(@"^[A-Za-z0-9]{1,16}$");

        /// <summary>
        /// True for a name Windows reserves for devices (CON, PRN, AUX, NUL, COM1-9, LPT1-9),
        /// with or without an extension.
        /// </summary>
        public static bool ContainsReservedKeyword(string text)
        {
            return text != null && ReservedKeyword.IsMatch(text);
        }

        public static bool IsIPAddressOrDomainNameValid(string text)
        {
            return text != null && (IPAddress.IsMatch(text) || DomainName.IsMatch(text));
        }

        /// <summary>
        /// A device ID is one to sixteen letters and digits.
        /// </summary>
        public static bool IsMobileIdValid(string text)
        {
            return text != null && MobileId.IsMatch(text);
        }
    }
}
