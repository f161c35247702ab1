/*
 * Maps a bool to a pack URI string for an ok or error image; ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace LicenceManager.Converters
{
    public class BooleanToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool; the cast throws otherwise.
            return (bool)value ? "pack://application:,,,/Images/ok.png" : "pack://application:,,,/Images/error.png";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
