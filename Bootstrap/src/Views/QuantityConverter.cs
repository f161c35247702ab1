using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Providers.DataFormater;
using SydeNo.ModelUtils;

namespace Desktop.Views
{
    /// <summary>
    /// Shows a quantity (the first binding) as text in the unit system of its page (the second binding), in the
    /// format named by the converter parameter (an EnumDataFormat name), and reads the text back through the same
    /// formatter. Declared x:Shared="False", so each binding keeps its own last unit system for the way back.
    /// </summary>
    public class QuantityConverter : IMultiValueConverter
    {
        private EnumUnitSystem _unitSystem;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[1] is EnumUnitSystem unitSystem)
            {
                _unitSystem = unitSystem;
            }

            if (values[0] == null || values[0] == DependencyProperty.UnsetValue)
            {
                return string.Empty;
            }

            var formater = Formater(values[0], parameter);
            return formater.GetType().GetMethod("Get").Invoke(formater, new object[] { _unitSystem, "" });
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            var formater = Formater(Activator.CreateInstance(targetTypes[0]), parameter);
            var quantity = formater.GetType().GetMethod("FromString").Invoke(formater, new object[] { (string)value, _unitSystem });
            return new[] { quantity, Binding.DoNothing };
        }

        private static object Formater(object quantity, object parameter)
        {
            var format = (EnumDataFormat)Enum.Parse(typeof(EnumDataFormat), (string)parameter);
            return typeof(DataFormater).GetMethod(nameof(DataFormater.Formater))
                                       .MakeGenericMethod(quantity.GetType())
                                       .Invoke(null, new[] { quantity, format });
        }
    }
}
