using System;
using System.Globalization;
using System.Windows.Data;

namespace LicenceManager.Converters
{
    /// <summary>
    /// Mimics the logical NOT operation; that is, 0 is converted to 1, and any other
    /// number is converted to 0.
    /// </summary>
    public class InvertBooleanConverter : IValueConverter
    {
        /// <summary>
        /// The value goes through Convert.ToBoolean, so null becomes true and any non-zero number
        /// becomes false. Strings other than "True" or "False" throw.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((targetType == typeof(bool)) || (targetType == typeof(bool?)))
            {
                return !System.Convert.ToBoolean(value, culture);
            }
            else
            {
                throw new InvalidOperationException("Converter can only convert to value of type bool.");
            }
        }

       public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
          throw new NotImplementedException();
       } 
    }
}
