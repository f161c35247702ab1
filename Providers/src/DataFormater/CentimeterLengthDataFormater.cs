/*
 * Converts a UnitsNet Length to and from text, in centimeters when the unit system is Metric and
 * in inches for any other system. Get and GetDouble read the stored Value. FromString builds a new
 * Length from text without assigning it to Value. IsNan lets Get return empty text for an unset
 * length.
 */
using Common;
using ScageBusinessLibrary.Results.Circular;
using System.Globalization;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;
using UnitsNet.Units;

namespace Providers.DataFormater
{
    public class CentimeterLengthDataFormater : IDataFormater<Length>
    {
        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return UnitsNet.Length.GetAbbreviation(GetUnitType(unitSystem), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Any system other than Metric falls to inches, so GetUnit, GetDouble and Get all use the
        /// same unit for a given system.
        /// </summary>
        private static LengthUnit GetUnitType(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? LengthUnit.Centimeter : LengthUnit.Inch;
        }

        /// <summary>
        /// Example: a Value of 2.54 cm returns 2.54 for Metric and 1 for the other system.
        /// </summary>
        public double GetDouble(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? Value.Centimeters : Value.Inches;
        }

        public Length Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan) return string.Empty;
            if (string.IsNullOrEmpty(format))
            {
                // The default format keeps one decimal, so 12.345 cm is written as 12.3, using the
                // current culture's decimal separator.
                format = "{0:0.0}";
            }
            return Value.ToString(GetUnitType(unitSystem), CultureInfo.CurrentCulture, format);
        }
        
        /// <summary>
        /// Empty text clears the value to zero (UnitsNet refuses NaN); text that does not parse in the current culture
        /// keeps the current value.
        /// </summary>
        public Length FromString(string newValue, EnumUnitSystem unitSystem)
        {
            if (newValue == string.Empty)
            {
                return Length.FromCentimeters(0);
            }
            else if (double.TryParse(newValue, out var val))
            {
                // The parsed number is read in the unit that matches the system, so 1 with a
                // non-metric system gives 2.54 cm.
                if(unitSystem == EnumUnitSystem.Metric)
                {
                    return Length.FromCentimeters(val);
                }
                else
                {
                    return Length.FromInches(val);
                }
            }
            // Null text also ends up here, since it is not equal to string.Empty and
            // double.TryParse fails on it.
            return Value;
        }

        public bool IsNan
        {
            get
            {
                return double.IsNaN(Value.Meters);
            }
        }
    }
}
