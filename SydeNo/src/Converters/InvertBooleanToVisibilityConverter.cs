/*
 * Inverts a bool into a Visibility: false gives Visible. For true, the converter parameter chooses
 * the result: Hidden when the parameter parses as "true", otherwise Collapsed. Converting back
 * always throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SydeNo.Converters
{
    public class InvertBooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // If the parameter is null or does not parse, TryParse leaves false, so the default
            // result for true is Collapsed.
            bool.TryParse(parameter?.ToString(), out bool hideVisibily);
            var hiddenVisibility = hideVisibily ? Visibility.Hidden : Visibility.Collapsed;
            if (targetType == typeof(Visibility))
            {
                return !System.Convert.ToBoolean(value, culture) ? Visibility.Visible : hiddenVisibility;
            }

            throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new InvalidOperationException("Converter cannot convert back.");
        }
    }
}
