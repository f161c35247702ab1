/*
 * Converts a bool to Visible or Hidden for bindings, so the hidden element still keeps its layout
 * space, unlike Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace LicenceManager.Converters
{
    public class BooleanToHiddenVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType == typeof(Visibility))
            {
                // Convert.ToBoolean treats null as false, so a null source gives Hidden.
                return System.Convert.ToBoolean(value, culture) ? Visibility.Visible : Visibility.Hidden;
            }
            else
            {
                throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
            }
        }

       /// <summary>
       /// The converter works one way only.
       /// </summary>
       public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException("Converter cannot convert back.");
        } 
    }
}
