/*
 * Formats and parses areas in square centimeters for the metric system and square inches
 * otherwise, stored as UnitsNet Area quantities. The unit choice in GetUnitType drives GetUnit and
 * Get, and the same system test drives GetDouble and FromString. A value typed in one system can
 * therefore be read back converted in the other.
 */
using System.Globalization;
using SydeNo.ModelUtils;
using UnitsNet;
using UnitsNet.Units;

namespace Providers.DataFormater
{
    public class SquareCentimeterAreaDataFormater : IDataFormater<Area>
    {
        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return Area.GetAbbreviation(GetUnitType(unitSystem), CultureInfo.CurrentCulture);
        }

        static AreaUnit GetUnitType(EnumUnitSystem unitSystem)
        {
                // Only Metric selects square centimeters, and any other unit system selects square
                // inches.
                return (unitSystem == EnumUnitSystem.Metric ?  AreaUnit.SquareCentimeter : AreaUnit.SquareInch);
        }

        public double GetDouble(EnumUnitSystem unitSystem)
        {
            // Conversion happens on read. Text "10" parsed as imperial is 10 in², and
            // GetDouble(Metric) then returns about 64.516, since one inch is 2.54 cm and 2.54
            // squared is 6.4516.
            return (unitSystem == EnumUnitSystem.Metric ? Value.SquareCentimeters : Value.SquareInches);
        }

        public Area Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan)
            {
                return string.Empty;
            }
            if(string.IsNullOrEmpty(format))
            {
                // By default metric areas show two decimals, so 3.14159 cm² becomes 3.14, and
                // imperial areas show three decimals.
                format = (unitSystem == EnumUnitSystem.Metric ? "{0:0.00}" : "{0:0.000}");
            }
            return Value.ToString(GetUnitType(unitSystem), CultureInfo.CurrentCulture, format);
        }

        public Area FromString(string newValue, EnumUnitSystem unitSystem)
        {
            // Empty text becomes a zero area (UnitsNet refuses NaN); failed parsing keeps the previous
            // Value.
            if (newValue == string.Empty)
                return Area.FromSquareCentimeters(0);

            double val;
            // The text is parsed with the current culture, the same culture Get formats with, so a
            // value typed with the local decimal separator parses back.
            if (double.TryParse(newValue, out val))
            {
                if (unitSystem == EnumUnitSystem.Metric)
                    return Area.FromSquareCentimeters(val);
                else
                    return Area.FromSquareInches(val);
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
                // Only a NaN square-centimeter reading counts as absent, so an area parsed from
                // empty text, being zero, is still formatted.
                return double.IsNaN(Value.SquareCentimeters);
            }
        }
    }
}
