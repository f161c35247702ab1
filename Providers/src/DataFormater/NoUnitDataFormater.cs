/*
 * Formats and parses plain integers with no unit, using int.MaxValue as the marker for an absent
 * value. Empty text parses to that marker, and Get then shows an empty string.
 */
using System.Globalization;
using SydeNo.ModelUtils;

namespace Providers.DataFormater
{
    class NoUnitDataFormater : IDataFormater<int>
    {
        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return "";
        }

        public int Value { get; set; }

        public double GetDouble(EnumUnitSystem unitSystem)
        {
            return Value;
        }

        /// <summary>
        /// For example, Value 42 with no format gives "42", and Value int.MaxValue gives an empty
        /// string.
        /// </summary>
        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan)
            {
                return string.Empty;
            }

            if(string.IsNullOrEmpty(format))
            {
                format = "{0}";
            }

            return string.Format(CultureInfo.CurrentCulture, format, Value);
        }

        public int FromString(string newValue, EnumUnitSystem unitSystem)
        {
            // Empty text maps to int.MaxValue, the marker that IsNan checks.
            if (newValue == string.Empty)
                return int.MaxValue;

            int val;
            // int.TryParse here uses the current culture, matching Get. Unparsable text returns
            // the current Value unchanged, and the caller must assign the result itself.
            if (int.TryParse(newValue, out val))
            {
                return (int)val;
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
                // An int has no NaN, so the int.MaxValue marker stands for it, and a real value of
                // int.MaxValue also counts as absent.
                return int.MaxValue == Value;
            }
        }
    }
}
