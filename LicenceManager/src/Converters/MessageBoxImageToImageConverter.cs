/*
 * Chooses a pack URI string for an error, info, warning or question image from a MessageBoxImage,
 * for a one-way binding; ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace LicenceManager.Converters
{
    [ValueConversion(typeof(MessageBoxImage), typeof(string))]
    class MessageBoxImageToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value has no HasValue and falls through to the info image.
            var img = (MessageBoxImage?)value;
            if (img.HasValue)
            {
                switch (img.Value)
                {
                    // Error and Stop share Hand's value, Information shares Asterisk's, and
                    // Warning shares Exclamation's, so those aliases land on the same cases.
                    case MessageBoxImage.Hand:
                        return "pack://application:,,,/Images/error.png";
                    case MessageBoxImage.Asterisk:
                        return "pack://application:,,,/Images/info.png";
                    case MessageBoxImage.Exclamation:
                        return "pack://application:,,,/Images/warning.png";
                    case MessageBoxImage.Question:
                        return "pack://application:,,,/Images/question.png";

                    // None, or any other value, falls back to info.
                    default:
                        return "pack://application:,,,/Images/info.png";
                }
            }
            else
            {
                return "pack://application:,,,/Images/info.png";
            }
        }

       public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        } 
    }
}
