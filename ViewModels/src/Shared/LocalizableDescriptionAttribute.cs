using System;
using System.ComponentModel;
using SydeNo.Localisation;

namespace ViewModels.Shared
{
    /// <summary>
    /// Description of an enum value given as a localisation key: Description reads the text of the
    /// key in the current language.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _resourceKey;

        public LocalizableDescriptionAttribute(string resourceKey)
        {
            _resourceKey = resourceKey;
        }

        public override string Description => LocalizationProvider.Get(_resourceKey) ?? _resourceKey;
    }
}
