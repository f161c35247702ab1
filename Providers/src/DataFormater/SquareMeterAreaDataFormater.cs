/*
 * Formats and parses areas in square meters for the metric system and square feet otherwise,
 * stored as UnitsNet Area quantities. GetUnitType feeds GetUnit and Get, and the same Metric test
 * picks the unit in GetDouble and FromString, keeping display and input in one unit per system.
 */
using System.Globalization;
using SydeNo.ModelUtils;
using UnitsNet;
using UnitsNet.Units;

namespace Providers.DataFormater
{
    public class SquareMeterAreaDataFormater : IDataFormater<Area>
    {
        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return Area.GetAbbreviation(GetUnitType(unitSystem), CultureInfo.CurrentCulture);
        }

        static AreaUnit GetUnitType(EnumUnitSystem unitSystem)
        {
                    // Metric maps to square meters, and every other unit system maps to square
                    // feet.
                    return (unitSystem == EnumUnitSystem.Metric ? AreaUnit.SquareMeter : AreaUnit.SquareFoot);
        }

        public double GetDouble(EnumUnitSystem unitSystem)
        {
            // The value is converted when read. Text "2" entered as imperial is 2 ft², which
            // GetDouble(Metric) returns as about 0.1858 m², because one square foot is 0.09290304
            // m².
            return (unitSystem == EnumUnitSystem.Metric ? Value.SquareMeters : Value.SquareFeet);
        }

        public Area Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan)
            {
                return string.Empty;
            }
            if (string.IsNullOrEmpty(format))
            {
                // Default precision is two decimals for square meters and one for square feet, so
                // 12.345 ft² shows as 12.3 in the current culture.
                format = (unitSystem == EnumUnitSystem.Metric ? "{0:0.00}" : "{0:0.0}");
            }
            return Value.ToString(GetUnitType(unitSystem), CultureInfo.CurrentCulture, format);
        }

        public Area FromString(string newValue, EnumUnitSystem unitSystem)
        {
            // Empty text yields a zero area (UnitsNet refuses NaN); unparsable text returns the unchanged
            // current Value.
            if (newValue == string.Empty)
                return Area.FromSquareMeters(0);

            double val;
            // The parse uses the current culture, matching the culture Get formats with, so
            // formatted numbers can be typed back.
            if (double.TryParse(newValue, out val))
            {
                if (unitSystem == EnumUnitSystem.Metric)
                    return Area.FromSquareMeters(val);
                else
                    return Area.FromSquareFeet(val);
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
                // Absence is tested on the square-meter reading, and only NaN counts, so the zero
                // area from empty text still prints.
                return double.IsNaN(Value.SquareMeters);
            }
        }
    }
}
