/*
 * Formats and parses torques in kilonewton meters for the metric system and kilopound-force feet
 * otherwise, stored as UnitsNet Torque quantities. GetUnitType picks the unit for GetUnit and Get,
 * and the matching Metric test in GetDouble and FromString keeps input and display in the same
 * unit for a given system.
 */
using System.Globalization;
using SydeNo.ModelUtils;
using UnitsNet;
using UnitsNet.Units;

namespace Providers.DataFormater
{
    public class TorqueDataFormater : IDataFormater<Torque>
    {
        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return Torque.GetAbbreviation(GetUnitType(unitSystem), CultureInfo.CurrentCulture);
        }

        static TorqueUnit GetUnitType(EnumUnitSystem unitSystem)
        {
                    // Only Metric selects kilonewton meters, and any other unit system selects
                    // kilopound-force feet.
                    return (unitSystem == EnumUnitSystem.Metric ? TorqueUnit.KilonewtonMeter : TorqueUnit.KilopoundForceFoot);
        }

        public double GetDouble(EnumUnitSystem unitSystem)
        {
            // The stored torque is converted on read. One kip-foot, entered as imperial text "1",
            // comes back from GetDouble(Metric) as about 1.356 kN·m (4448.22 N times 0.3048 m).
            return (unitSystem == EnumUnitSystem.Metric ? Value.KilonewtonMeters : Value.KilopoundForceFeet);
        }

        public Torque Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(format))
            {
                // Default precision is two decimals for kilonewton meters and three for kip-feet,
                // formatted in the current culture through UnitsNet's ToString in the chosen unit.
                format = (unitSystem == EnumUnitSystem.Metric ? "{0:0.00}" : "{0:0.000}");
            }
            return Value.ToString(GetUnitType(unitSystem), CultureInfo.CurrentCulture, format);
        }

        public Torque FromString(string newValue, EnumUnitSystem unitSystem)
        {
            // Empty text gives a zero torque (UnitsNet refuses NaN); bad text keeps
            // the current Value.
            if (newValue == string.Empty)
                return Torque.FromKilonewtonMeters(0);

            double val;
            // Parsing uses the current culture, so the decimal separator must match the one Get
            // writes, or the current Value is returned unchanged.
            if (double.TryParse(newValue, out val))
            {
                if (unitSystem == EnumUnitSystem.Metric)
                    return Torque.FromKilonewtonMeters(val);
                else
                    return Torque.FromKilopoundForceFeet(val);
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
                // Only a NaN kilonewton-meter reading marks the value as absent, so the zero
                // torque produced from empty text is still formatted.
                return double.IsNaN(Value.KilonewtonMeters);
            }
        }
    }
}
