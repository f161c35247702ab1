using System.Globalization;
using LicenceManager.Texts;

namespace Providers.Localization
{
    /// <summary>
    /// The LicenceManager's texts (Texts/Strings) in the current language.
    /// </summary>
    public static class LocalizationProvider
    {
        /// <summary>
        /// Null when the key has no text.
        /// </summary>
        public static string Get(string key)
        {
            return Strings.ResourceManager.GetString(key, Strings.Culture);
        }

        /// <summary>
        /// Two-letter code of the language the texts are shown in, e.g. "fr".
        /// </summary>
        public static string GetCurrentLanguage()
        {
            return (Strings.Culture ?? CultureInfo.CurrentUICulture).TwoLetterISOLanguageName;
        }
    }
}
