// Replaces the maker's Common library: its string helpers.
using System.Globalization;

namespace Common
{
    public static class StringExtension
    {
        /// <summary>
        /// Reads a number written in the current culture or with a dot: "1,5" (French) and "1.5"
        /// both give 1.5. False for text that is no number.
        /// </summary>
        public static bool TryParse(this string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value)
                   || double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// "français" gives "Français".
        /// </summary>
        public static string FirstCharToUpper(this string text)
        {
            return string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0], CultureInfo.CurrentCulture) + text.Substring(1);
        }
    }
}
