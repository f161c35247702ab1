using System;
using System.Windows.Markup;
using Providers.Localization;

namespace LicenceManager.Utils
{
    /// <summary>
    /// A text of Texts/Strings in XAML: {utils:Text Key}.
    /// </summary>
    public class TextExtension : MarkupExtension
    {
        public TextExtension(string key)
        {
            Key = key;
        }

        public string Key { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return LocalizationProvider.Get(Key);
        }
    }
}
