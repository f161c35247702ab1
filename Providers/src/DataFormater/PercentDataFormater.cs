/*
 * Formats and parses percentage values held as plain doubles, using NaN to mark an absent value.
 * The number is shown as stored, not multiplied by 100, and the percent sign is offered separately
 * by GetUnit.
 */
using System.Globalization;
using SydeNo.ModelUtils;

namespace Providers.DataFormater
{
    public class PercentDataFormater : IDataFormater<double>
    {
        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return "%";
        }

        public double Value { get; set; }

        public double GetDouble(EnumUnitSystem unitSystem)
        {
            return Value;
        }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
        
            if (IsNan)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(format))
            {
                // The default gives two decimals in the current culture, for example 12.5 becomes
                // "12.50" and 7 becomes "7.00". The percent sign is not added.
                format = "{0:0.00}";
            }

            return string.Format(CultureInfo.CurrentCulture, format, Value);
        }

        public double FromString(string newValue, EnumUnitSystem unitSystem)
        {
            // Empty text yields NaN, which IsNan detects so that Get later shows an empty string.
            if (newValue == string.Empty)
                return double.NaN;

            double val;
            // The parse uses the current culture. Text that fails to parse returns the existing
            // Value, and FromString never assigns Value itself.
            if (double.TryParse(newValue, out val))
            {
                return (double)val;
            }
            else
            {
                return Value;
            }
        }

        public bool IsNan
        {
            get
            {
                return double.IsNaN(Value);
            }
        }
    }
}
