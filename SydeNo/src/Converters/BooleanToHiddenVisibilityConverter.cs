/*
 * Converts a bool to Visible or Hidden. False gives Hidden, so the element still keeps its layout
 * space. Any target type other than Visibility throws, and converting back always throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SydeNo.Converters
{
    public class BooleanToHiddenVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType == typeof(Visibility))
            {
                // Convert.ToBoolean accepts a bool or a string such as "True", and null gives
                // false, which yields Hidden.
                return System.Convert.ToBoolean(value, culture) ? Visibility.Visible : Visibility.Hidden;
            }

            throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new InvalidOperationException("Converter cannot convert back.");
        }
    }
}
