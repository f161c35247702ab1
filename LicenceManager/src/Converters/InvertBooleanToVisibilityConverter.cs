/*
 * Converts a bool to Visibility with the sense inverted: false gives Visible, and true gives
 * Collapsed, or Hidden when the parameter parses as true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace LicenceManager.Converters
{
    public class InvertBooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A parameter that is null or not a bool text falls back to Collapsed. For example,
            // value true with parameter "True" gives Hidden, and with no parameter gives
            // Collapsed.
            var parsed = bool.TryParse(parameter?.ToString(), out var hide);
            var collapsedOrInvisible = parsed && hide ? Visibility.Hidden : Visibility.Collapsed;

            if (targetType == typeof(Visibility))
            {
                return !System.Convert.ToBoolean(value, culture) ? Visibility.Visible : collapsedOrInvisible;
            }
            else
            {
                throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException("Converter cannot convert back.");
        }
    } 
}
