using System.Globalization;

namespace ResourceStringLookup
{
    /// <summary>
    /// Stand-in for the program's lookup of its hidden strings. It holds no table and decodes
    /// nothing: each id gives a stable token made from the id itself (its decimal digits), so the
    /// same id always gives the same text. Resource keys and control names taken from it are
    /// these tokens. <see cref="GetString"/> and <see cref="FGjawSGK0T"/> are one lookup under two
    /// names.
    /// </summary>
    public static class ResourceLookup
    {
        public static string GetString(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }

        public static string FGjawSGK0T(int id)
        {
            return GetString(id);
        }
    }
}
