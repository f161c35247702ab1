/*
 * Formats and parses pressures stored as UnitsNet quantities. The metric system uses megapascals
 * and any other unit system uses kilopound-force per square foot. GetUnit, GetDouble, Get and
 * FromString all pick their unit through the same system test, so the text shown and the text
 * parsed for one system share a unit.
 */
using System.Globalization;
using SydeNo.ModelUtils;
using UnitsNet;
using UnitsNet.Units;

namespace Providers.DataFormater
{
    public class PressureDataFormater : IDataFormater<Pressure>
    {
        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return Pressure.GetAbbreviation(GetUnitType(unitSystem), CultureInfo.CurrentCulture);
        }

        static PressureUnit GetUnitType(EnumUnitSystem unitSystem)
        {
            // Only Metric maps to megapascals, and every other EnumUnitSystem value falls to
            // kilopound-force per square foot.
            return (unitSystem == EnumUnitSystem.Metric ? PressureUnit.Megapascal : PressureUnit.KilopoundForcePerSquareFoot);
        }

        public double GetDouble(EnumUnitSystem unitSystem)
        {
            // The stored quantity is converted on read, so one Value gives a megapascal number for
            // Metric and a kip-per-square-foot number otherwise.
            return (unitSystem == EnumUnitSystem.Metric ? Value.Megapascals : Value.KilopoundsForcePerSquareFoot);
        }

        public Pressure Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan)
            {
                return string.Empty;
            }

            if(string.IsNullOrEmpty(format))
            {
                // By default metric pressures show one decimal and imperial pressures show none.
                // Get builds its text from UnitsNet's ToString in the selected unit with this
                // format and the current culture.
                format = (unitSystem == EnumUnitSystem.Metric ? "{0:0.0}" : "{0:0}");
            }
            return Value.ToString(GetUnitType(unitSystem), CultureInfo.CurrentCulture, format);
        }

        public Pressure FromString(string newValue, EnumUnitSystem unitSystem)
        {
            // Empty text gives a zero pressure (UnitsNet refuses NaN).
            if (newValue == string.Empty)
                return Pressure.FromMegapascals(0);

            double val;
            // With the current culture, text "25" becomes 25 MPa for Metric or 25 kipf/ft²
            // otherwise. Unparsable text returns the current Value unchanged.
            if (double.TryParse(newValue, out val))
            {
                if (unitSystem == EnumUnitSystem.Metric)
                    return Pressure.FromMegapascals(val);
                else
                    return Pressure.FromKilopoundsForcePerSquareFoot(val);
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
                // Only a NaN megapascal reading counts as absent. The zero from empty text is not
                // NaN, so Get formats it rather than returning an empty string.
                return double.IsNaN(Value.Megapascals);
            }
        }
    }
}
