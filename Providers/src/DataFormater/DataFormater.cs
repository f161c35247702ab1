/*
 * Converts UnitsNet quantities to and from display text for a project's unit system. An extension
 * method picks a new formatter object from a data-format enum value and loads the quantity into
 * its Value. Each formatter class shown here then displays Value in a metric or imperial unit
 * chosen from the unit system passed to each call, and parses entered text back in that same unit
 * (the angle formatter always uses degrees). Static Getter/Setter pairs do the same work for a
 * Length, a Pressure or a plain double without a formatter object, and LandMarkHelper supplies the
 * reference-level label appended by LandMarkGetter. Text is formatted and parsed with the current
 * culture throughout.
 */
using System;
using UnitsNet;
using UnitsNet.Units;

namespace Providers.DataFormater
{
    using ScageBusinessLibrary.Options;
    using System.Globalization;
    using SydeNo.ModelUtils;

    public static class DataFormater
    {
        /// <summary>
        /// Each call builds a fresh formatter, so no formatter state is shared between callers. T
        /// must match the quantity type of the formatter chosen for format, such as Angle for
        /// DegreeAngle or Length for the length formats; otherwise the cast in GetFormaterForFormat
        /// fails at run time with InvalidCastException. Example:
        /// Length.FromMeters(2.5).Formater(EnumDataFormat.MeterLength) returns a formatter whose
        /// Get shows 2.50 for Metric (2,50 under a comma culture), while
        /// 2.5.Formater(EnumDataFormat.MeterLength) throws.
        /// </summary>
        public static IDataFormater<T> Formater<T>(this T toFormat, EnumDataFormat format)
            where T : struct
        {
            IDataFormater<T> rt = GetFormaterForFormat<T>(format);

            // Get, GetDouble and IsNan all read Value, so the quantity must be loaded before the
            // formatter is handed out.
            rt.Value = toFormat;

            return rt;
        }

        /// <summary>
        /// Maps each supported format to its formatter class. The cast to IDataFormater&lt;T&gt; is
        /// only checked at run time, so a mismatch between T and the class surfaces here as an
        /// InvalidCastException rather than a compile error.
        /// </summary>
        static IDataFormater<T> GetFormaterForFormat<T>(EnumDataFormat format)
        {
            switch (format)
            {
                case EnumDataFormat.DegreeAngle:
                    return (IDataFormater<T>)(new DegreeAngleDataFormater());
                case EnumDataFormat.MegaPascalPressure:
                    return (IDataFormater<T>)(new PressureDataFormater());
                case EnumDataFormat.MegaNewtonTorque:
                    return (IDataFormater<T>)(new MegaNewtonTorqueDataFormater());
                case EnumDataFormat.KiloNewtonForce:
                    return (IDataFormater<T>)(new KiloNewtonForceDataFormater());
                case EnumDataFormat.MegaNewtonForce:
                    return (IDataFormater<T>)(new MegaNewtonForceDataFormater());
                case EnumDataFormat.KiloNewtonMeterTorque:
                    return (IDataFormater<T>)(new KiloNewtonTorqueDataFormater());
                case EnumDataFormat.MeterLength:
                    return (IDataFormater<T>)(new MeterLengthDataFormater());
                case EnumDataFormat.CentimeterLength:
                    return (IDataFormater<T>)(new CentimeterLengthDataFormater());
                case EnumDataFormat.MilimeterLength:
                    return (IDataFormater<T>)(new MilimeterLengthDataFormater());
                case EnumDataFormat.D2MilimeterLength:
                    return (IDataFormater<T>)(new D2MilimeterLengthDataFormater());
                case EnumDataFormat.SquareMeterArea:
                    return (IDataFormater<T>)(new SquareMeterAreaDataFormater());
                case EnumDataFormat.SquareCentimeterArea:
                    return (IDataFormater<T>)(new SquareCentimeterAreaDataFormater());
                // SquareCentimeterAreaPerMeter gets the same formatter class as
                // SquareCentimeterArea, so both formats display and parse identically.
                case EnumDataFormat.SquareCentimeterAreaPerMeter:
                    return (IDataFormater<T>)(new SquareCentimeterAreaDataFormater());
                case EnumDataFormat.KilogramMass:
                    return (IDataFormater<T>)(new KilogramMassDataFormater());
                case EnumDataFormat.KilogramMass3Digit:
                    return (IDataFormater<T>)(new KilogramMass3DigitDataFormater());
                case EnumDataFormat.Percent:
                    return (IDataFormater<T>)(new PercentDataFormater());
                case EnumDataFormat.NoUnit:
                    return (IDataFormater<T>)(new NoUnitDataFormater());
                // Any format value not listed, including an integer cast to the enum that names no
                // member, ends here. It throws a plain Exception rather than returning null.
                default:
                    throw new Exception("No formater for this DataFormat");
            }
        }


        /// <summary>
        /// Unlike Getter(Length), the format string carries {1}, which UnitsNet fills with the unit
        /// abbreviation, and a space plus the landmark label is appended. Example: 12.3 m in the
        /// Metric system gives 12.30 m followed by the label. In any other unit system the same
        /// length is converted to feet first and shows as 40.35 ft.
        /// </summary>
        public static string LandMarkGetter(Length source, IProjectInfos infos)
        {
            // NaN marks an unset length. It gives empty text, so no label is appended to a blank
            // value.
            if (double.IsNaN(source.Meters))
            {
                return string.Empty;
            }
            else
            {
                if (infos.UnitSystem == EnumUnitSystem.Metric)
                {
                    return source.ToString(LengthUnit.Meter, System.Globalization.CultureInfo.CurrentCulture, "{0:0.00} {1}") + " " + LandMarkHelper.GetLandMarkString(infos.LandMark, infos.PersonnalizedLandmark);
                }
                else
                {
                    return source.ToString(LengthUnit.Foot, System.Globalization.CultureInfo.CurrentCulture, "{0:0.00} {1}") + " " + LandMarkHelper.GetLandMarkString(infos.LandMark, infos.PersonnalizedLandmark);
                }
            }
        }

        /// <summary>
        /// Returns only the number with two decimals, with no unit and no landmark, so the text can
        /// be fed back to Setter(string, Length, IProjectInfos). Both sides must use the same unit
        /// system; otherwise a value shown in feet is read back as meters.
        /// </summary>
        public static string Getter(Length source, IProjectInfos infos)
        {
            if (double.IsNaN(source.Meters))
            {
                return string.Empty;
            }
            else
            {
                if (infos.UnitSystem == EnumUnitSystem.Metric)
                {
                    return source.ToString(LengthUnit.Meter, System.Globalization.CultureInfo.CurrentCulture, "{0:0.00}");
                }
                else
                {
                    return source.ToString(LengthUnit.Foot, System.Globalization.CultureInfo.CurrentCulture, "{0:0.00}");
                }
            }
        }

        /// <summary>
        /// The number is parsed with the current culture, the same culture Getter formats with, and
        /// read as meters for Metric and feet otherwise. Because Getter rounds to two decimals, a
        /// round trip can shift the value: 0.3048 m shows as 0.30 and is read back as 0.30 m.
        /// </summary>
        public static Length Setter(string value, Length target, IProjectInfos infos)
        {
            double newVal;

            if (double.TryParse(value, out newVal))
            {
                if (infos.UnitSystem == EnumUnitSystem.Metric)
                    return Length.FromMeters(newVal);
                else
                    return Length.FromFeet(newVal);
            }
            else
            {
                // Text that does not parse, including an empty string, returns target unchanged,
                // so clearing a field keeps the old length rather than resetting it.
                return target;
            }
        }


        /// <summary>
        /// decimals sets how many digits follow the decimal separator and must not be negative,
        /// because new string with a negative count throws ArgumentOutOfRangeException. The result
        /// holds only the number, with no unit abbreviation.
        /// </summary>
        public static string Getter(Pressure source, IProjectInfos infos, int decimals = 2)
        {
            if (double.IsNaN(source.Megapascals))
            {
                return string.Empty;
            }
            else
            {
                // Example: decimals 0 gives the pattern 0 and decimals 3 gives 0.000, so 1.23456
                // MPa shows as 1 or as 1.235.
                string format = decimals == 0 ? "0" : "0." + new string('0', decimals);

                // Wraps the pattern in the first placeholder, which UnitsNet fills with the
                // numeric value.
                string rr = "{0:" + format + "}";

                // Non-Metric systems show kilopounds-force per square foot, so 1 MPa appears as
                // 20.89 with the default two decimals.
                if (infos.UnitSystem == EnumUnitSystem.Metric)
                {
                    return source.ToString(PressureUnit.Megapascal, System.Globalization.CultureInfo.CurrentCulture, rr);
                }
                else
                {
                    return source.ToString(PressureUnit.KilopoundForcePerSquareFoot, System.Globalization.CultureInfo.CurrentCulture, rr);
                }
            }
        }

        /// <summary>
        /// The entry is read in the unit Getter displays for the same unit system: MPa for Metric
        /// and ksf otherwise. Text that does not parse returns target unchanged.
        /// </summary>
        public static Pressure Setter(string value, Pressure target, IProjectInfos infos)
        {
            double newVal;

            if (double.TryParse(value, out newVal))
            {
                if (infos.UnitSystem == EnumUnitSystem.Metric)
                    return Pressure.FromMegapascals(newVal);
                else
                    return Pressure.FromKilopoundsForcePerSquareFoot(newVal);
            }
            else
            {
                return target;
            }
        }

        /// <summary>
        /// Pure double get (for dimensionless).
        /// </summary>
        /// <returns></returns>
        public static string Getter(double source)
        {
            // Uses the current culture's default numeric formatting, so no rounding is applied;
            // within this method NaN is the only value turned into empty text.
            if (!double.IsNaN(source))
            {
                return source.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
            return string.Empty;
        }

        /// <summary>
        /// pure double set, for dimensionless.
        /// </summary>
        /// <returns></returns>
        public static double Setter(string value, double target)
        {
            double newVal;

            // Unlike the formatter classes, empty or unparseable text keeps target; there is no
            // reset to zero.
            if (double.TryParse(value, out newVal))
            {

                return newVal;
            }
            else
            {
                return target;
            }
        }
    }

    /// <summary>
    /// Shows angles in degrees whatever the unit system, so the unit system argument has no effect
    /// on GetUnit, GetDouble, Get or FromString.
    /// </summary>
    public class DegreeAngleDataFormater : IDataFormater<UnitsNet.Angle>
    {
        /// <summary>
        /// The abbreviation is offered separately because Get's default pattern holds only the
        /// numeric placeholder, so its text carries no unit sign.
        /// </summary>
        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return UnitsNet.Angle.GetAbbreviation(GetUnitType(unitSystem), System.Globalization.CultureInfo.CurrentCulture);

        }


        static AngleUnit GetUnitType(EnumUnitSystem unitSystem)
        {
            return UnitsNet.Units.AngleUnit.Degree;
        }


        public double GetDouble(EnumUnitSystem unitSystem)
        {
            return Value.Degrees;
        }
        #region IDataFormater<Angle> Members

        public Angle Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            // NaN gives empty text before any format is applied, whether or not the caller passed
            // one.
            if (IsNan)
                return string.Empty;

            if (string.IsNullOrEmpty(format))
            {
                // Both branches give the same whole-degree pattern, so 12.6 degrees shows as 13.
                format = unitSystem == EnumUnitSystem.Metric ? "{0:0}" : "{0:0}";
            }

            return Value.ToString(
                GetUnitType(unitSystem),
                System.Globalization.CultureInfo.CurrentCulture,
                format);
        }

        /// <summary>
        /// An exactly empty string clears the value to zero (UnitsNet refuses NaN).
        /// Whitespace-only text is not treated as empty: it fails to parse and keeps the current
        /// Value, as any other bad entry does.
        /// </summary>
        public Angle FromString(string newValue, EnumUnitSystem unitSystem)
        {
            if (newValue == string.Empty)
            {
                return Angle.FromDegrees(0);
            }

            double newVal;
            // Parsed text is always read as degrees, matching what Get displays.
            if (double.TryParse(newValue, out newVal))
            {
                return Angle.FromDegrees(newVal);
            }
            else
            {
                return this.Value;
            }
        }
        #endregion

        /// <summary>
        /// Get checks this first, so a NaN angle is shown as empty text rather than being
        /// formatted.
        /// </summary>
        public bool IsNan
        {
            get
            {
                return double.IsNaN(Value.Degrees);
            }
        }
    }

    /// <summary>
    /// Differs from KilogramMassDataFormater only in its default display pattern: three decimals in
    /// kilograms for Metric, two in pounds otherwise. Units, GetDouble, parsing and the NaN check
    /// are the same.
    /// </summary>
    public class KilogramMass3DigitDataFormater : IDataFormater<Mass>
    {

        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return UnitsNet.Mass.GetAbbreviation(GetUnitType(unitSystem), System.Globalization.CultureInfo.CurrentCulture);

        }


        static MassUnit GetUnitType(EnumUnitSystem unitSystem)
        {
            // Metric uses kilograms and any other system pounds. GetDouble and FromString follow
            // the same split, so a value read back lands in the unit it was shown in.
            return unitSystem == EnumUnitSystem.Metric ? MassUnit.Kilogram : MassUnit.Pound;
        }


        public double GetDouble(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? Value.Kilograms : Value.Pounds;
        }
        #region IDataFormater<Mass> Members

        public Mass Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan)
                return string.Empty;

            if (string.IsNullOrEmpty(format))
            {
                // Example: 1.23456 kg shows as 1.235 for Metric; in pounds it is about 2.7217 lb,
                // shown as 2.72.
                format = unitSystem == EnumUnitSystem.Metric ? "{0:0.000}" : "{0:0.00}";
            }
            return Value.ToString(
                GetUnitType(unitSystem),
                System.Globalization.CultureInfo.CurrentCulture,
                format);
        }

        /// <summary>
        /// Empty text gives zero (UnitsNet refuses NaN).
        /// </summary>
        public Mass FromString(string newValue, EnumUnitSystem unitSystem)
        {
            if (newValue == string.Empty)
            {
                // Zero tonnes is zero in every mass unit, so the tonne unit here does not change
                // what Get later shows.
                return Mass.FromTonnes(0);
            }

            double newVal;
            if (double.TryParse(newValue, out newVal))
            {
                if (unitSystem == EnumUnitSystem.Metric)
                {
                    return Mass.FromKilograms(newVal);
                }
                else
                {
                    return Mass.FromPounds(newVal);
                }
            }
            else
            {
                return this.Value;
            }
        }
        #endregion
        public bool IsNan
        {
            get
            {
                // Value.Value is the number in whatever unit the Mass was created with. NaN stays
                // NaN in any unit, so the check does not depend on that unit.
                return double.IsNaN(Value.Value);
            }
        }
    }

    /// <summary>
    /// Uses whole numbers by default in both systems. Example: 1.6 kg shows as 2 for Metric, and
    /// the same mass, about 3.53 lb, shows as 4 otherwise.
    /// </summary>
    public class KilogramMassDataFormater : IDataFormater<Mass>
    {

        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return UnitsNet.Mass.GetAbbreviation(GetUnitType(unitSystem), System.Globalization.CultureInfo.CurrentCulture);

        }


        static MassUnit GetUnitType(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? MassUnit.Kilogram : MassUnit.Pound;
        }


        public double GetDouble(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? Value.Kilograms : Value.Pounds;
        }
        #region IDataFormater<Mass> Members

        public Mass Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan)
                return string.Empty;

            if (string.IsNullOrEmpty(format))
            {
                format = "{0:0}";
            }
            return Value.ToString(
                GetUnitType(unitSystem),
                System.Globalization.CultureInfo.CurrentCulture,
                format);
        }

        public Mass FromString(string newValue, EnumUnitSystem unitSystem)
        {
            if (newValue == string.Empty)
            {
                // Only an exactly empty string resets to zero; whitespace-only text fails to parse
                // and keeps the current Value.
                return Mass.FromTonnes(0);
            }

            double newVal;
            if (double.TryParse(newValue, out newVal))
            {
                if (unitSystem == EnumUnitSystem.Metric)
                {
                    return Mass.FromKilograms(newVal);
                }
                else
                {
                    return Mass.FromPounds(newVal);
                }
            }
            else
            {
                // Unparseable text returns the current Value, so a bad entry leaves the quantity
                // as it was.
                return this.Value;
            }
        }
        #endregion
        public bool IsNan
        {
            get
            {
                return double.IsNaN(Value.Value);
            }
        }
    }

    /// <summary>
    /// The non-Metric unit system uses kilopounds-force (kip). Display, GetDouble and
    /// parsing all agree on that unit.
    /// </summary>
    public class KiloNewtonForceDataFormater : IDataFormater<Force>
    {

        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return UnitsNet.Force.GetAbbreviation(GetUnitType(unitSystem), System.Globalization.CultureInfo.CurrentCulture);

        }


        static ForceUnit GetUnitType(EnumUnitSystem unitSystem)
        {
            // Example: 100 kN is about 22.48 kip, shown as 22 with the whole-number default for
            // the non-Metric system.
            return unitSystem == EnumUnitSystem.Metric ? ForceUnit.Kilonewton : ForceUnit.KilopoundForce;
        }


        public double GetDouble(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? Value.Kilonewtons : Value.KilopoundsForce;
        }
        #region IDataFormater<Force> Members

        public Force Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan)
                return string.Empty;

            if (string.IsNullOrEmpty(format))
            {
                format = unitSystem == EnumUnitSystem.Metric ? "{0:0}" : "{0:0}";
            }
            return Value.ToString(
                GetUnitType(unitSystem),
                System.Globalization.CultureInfo.CurrentCulture,
                format);
        }

        public Force FromString(string newValue, EnumUnitSystem unitSystem)
        {
            if (newValue == string.Empty)
            {
                // Empty text clears to zero. Whitespace-only text is not empty; it falls through
                // to the failed parse and keeps Value.
                return Force.FromKilonewtons(0);
            }

            double newVal;
            if (double.TryParse(newValue, out newVal))
            {
                if (unitSystem == EnumUnitSystem.Metric)
                    return Force.FromKilonewtons(newVal);
                else
                    return Force.FromKilopoundsForce(newVal);
            }
            else
            {
                return this.Value;
            }
        }
        #endregion
        public bool IsNan
        {
            get
            {
                // Reads kilonewtons, but NaN converts to NaN in any unit, so the choice of unit
                // does not affect the result.
                return double.IsNaN(Value.Kilonewtons);
            }
        }
    }

    /// <summary>
    /// Meganewtons are shown with one decimal, and the non-Metric unit system falls back to
    /// kilopounds-force. Because of this, the same Force reads very differently in the two systems: 1.5 MN
    /// displays as "1.5 MN" but as roughly 337.2 kip.
    /// </summary>
    public class MegaNewtonForceDataFormater : IDataFormater<Force>
    {

        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return UnitsNet.Force.GetAbbreviation(GetUnitType(unitSystem), System.Globalization.CultureInfo.CurrentCulture);
        }


        static ForceUnit GetUnitType(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? ForceUnit.Meganewton : ForceUnit.KilopoundForce;
        }


        public double GetDouble(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? Value.Meganewtons : Value.KilopoundsForce;
        }
        #region IDataFormater<Force> Members

        public Force Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan)
                return string.Empty;

            if (string.IsNullOrEmpty(format))
            {
                format = "{0:0.0}";
            }
            return Value.ToString(
                GetUnitType(unitSystem),
                System.Globalization.CultureInfo.CurrentCulture,
                format);
        }

        public Force FromString(string newValue, EnumUnitSystem unitSystem)
        {
            if (newValue == string.Empty)
            {
                return Force.FromMeganewtons(0);
            }

            double newVal;
            // Entered numbers are read in the unit Get displays: meganewtons for Metric,
            // kilopounds-force otherwise. So typing 337.2 in the non-Metric system stores about
            // 1.5 MN.
            if (double.TryParse(newValue, out newVal))
            {
                if (unitSystem == EnumUnitSystem.Metric)
                    return Force.FromMeganewtons(newVal);
                else
                    return Force.FromKilopoundsForce(newVal);
            }
            else
            {
                return this.Value;
            }
        }
        #endregion
        public bool IsNan
        {
            get
            {
                // Reads kilonewtons although this class shows meganewtons; NaN survives any unit
                // conversion, so the result is the same.
                return double.IsNaN(Value.Kilonewtons);
            }
        }
    }

    /// <summary>
    /// Shows torque in kilonewton-meters for Metric and kilopound-force-feet otherwise, as whole
    /// numbers by default. Example: 10 kN·m is about 7.38 kip·ft and shows as 7.
    /// </summary>
    public class KiloNewtonTorqueDataFormater : IDataFormater<Torque>
    {

        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return UnitsNet.Torque.GetAbbreviation(GetUnitType(unitSystem), System.Globalization.CultureInfo.CurrentCulture);

        }


        static UnitsNet.Units.TorqueUnit GetUnitType(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? TorqueUnit.KilonewtonMeter : TorqueUnit.KilopoundForceFoot;
        }


        public double GetDouble(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? Value.KilonewtonMeters : Value.KilopoundForceFeet;
        }
        #region IDataFormater<Torque> Members

        public Torque Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan)
                return string.Empty;

            if (string.IsNullOrEmpty(format))
            {
                format = unitSystem == EnumUnitSystem.Metric ? "{0:0}" : "{0:0}";
            }
            return Value.ToString(
                GetUnitType(unitSystem),
                System.Globalization.CultureInfo.CurrentCulture,
                format);
        }

        public Torque FromString(string newValue, EnumUnitSystem unitSystem)
        {
            if (newValue == string.Empty)
            {
                // Empty text clears to zero; whitespace or other unparseable text keeps Value.
                return Torque.FromKilonewtonMeters(0);
            }

            double newVal;
            if (double.TryParse(newValue, out newVal))
            {
                // The parsed number is taken in the same unit Get displays for this unit system,
                // so an edited value keeps its meaning.
                if (unitSystem == EnumUnitSystem.Metric)
                    return Torque.FromKilonewtonMeters(newVal);
                else
                    return Torque.FromKilopoundForceFeet(newVal);
            }
            else
            {
                return this.Value;
            }
        }
        #endregion
        public bool IsNan
        {
            get
            {
                // NaN in kilonewton-meters means NaN in every torque unit.
                return double.IsNaN(Value.KilonewtonMeters);
            }
        }
    }

    /// <summary>
    /// Turns the project's landmark setting into the label text that LandMarkGetter appends after a
    /// formatted length.
    /// </summary>
    public static class LandMarkHelper
    {
        /// <summary>
        /// A personalized landmark returns the project's own text as given; every other value goes
        /// through the localized resource lookup.
        /// </summary>
        public static string GetLandMarkString(EnumLandmark landMark, string personnalizedLandmark)
        {
            if (landMark == EnumLandmark.Personnalized)
            {
                return personnalizedLandmark;
            }
            else
            {
                return GetLocalizedLandMark(landMark);
            }
        }

        /// <summary>
        /// Values with no case in the switch return an empty string. The Personnalized case returns
        /// the resource label rather than the project's custom text; GetLandMarkString handles that
        /// value before calling this method.
        /// </summary>
        public static string GetLocalizedLandMark(EnumLandmark landMark)
        {
            string result = string.Empty;

            switch (landMark)
            {
                case EnumLandmark.Ngf:
                    result = Resources.Strings.EnumLandmark_Ngf;
                    break;
                case EnumLandmark.Nvp:
                    result = Resources.Strings.EnumLandmark_Nvp;
                    break;
                case EnumLandmark.Ngm:
                    result = Resources.Strings.EnumLandmark_Ngm;
                    break;
                case EnumLandmark.Cmg:
                    result = Resources.Strings.EnumLandmark_Cmg;
                    break;
                case EnumLandmark.Ref:
                    result = Resources.Strings.EnumLandmark_Ref;
                    break;
                case EnumLandmark.Personnalized:
                    result = Resources.Strings.EnumLandmark_Personnalized;
                    break;
            }

            return result;
        }
    }

    /// <summary>
    /// Uses meganewton-meters for Metric and megapound-force-feet otherwise, with three decimals in
    /// both systems. Example: 2 MN·m is about 1.4751 Mlbf·ft, shown as 1.475.
    /// </summary>
    public class MegaNewtonTorqueDataFormater : IDataFormater<Torque>
    {

        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return UnitsNet.Torque.GetAbbreviation(GetUnitType(unitSystem), System.Globalization.CultureInfo.CurrentCulture);

        }


        static TorqueUnit GetUnitType(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? TorqueUnit.MeganewtonMeter : TorqueUnit.MegapoundForceFoot;
        }


        public double GetDouble(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? Value.MeganewtonMeters : Value.MegapoundForceFeet;
        }
        #region IDataFormater<Torque> Members

        public Torque Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan)
                return string.Empty;

            if (string.IsNullOrEmpty(format))
            {
                format = "{0:0.000}";
            }
            return Value.ToString(
                GetUnitType(unitSystem),
                System.Globalization.CultureInfo.CurrentCulture,
                format);
        }

        public Torque FromString(string newValue, EnumUnitSystem unitSystem)
        {
            if (newValue == string.Empty)
            {
                // Empty text clears to zero; unparseable text keeps Value.
                return Torque.FromMeganewtonMeters(0);
            }

            double newVal;
            if (double.TryParse(newValue, out newVal))
            {
                if (unitSystem == EnumUnitSystem.Metric)
                    return Torque.FromMeganewtonMeters(newVal);
                else
                    return Torque.FromMegapoundForceFeet(newVal);
            }
            else
            {
                return this.Value;
            }
        }
        #endregion
        public bool IsNan
        {
            get
            {
                // Reads kilonewton-meters; NaN stays NaN after any conversion, so the unit does
                // not matter.
                return double.IsNaN(Value.KilonewtonMeters);
            }
        }
    }




    /// <summary>
    /// Same units and two-decimal pattern as the static Getter(Length) and Setter(string, Length,
    /// IProjectInfos), but wrapped as a formatter object: meters for Metric, feet otherwise.
    /// </summary>
    public class MeterLengthDataFormater : IDataFormater<Length>
    {

        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return UnitsNet.Length.GetAbbreviation(GetUnitType(unitSystem), System.Globalization.CultureInfo.CurrentCulture);

        }


        static LengthUnit GetUnitType(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? LengthUnit.Meter : LengthUnit.Foot;
        }


        public double GetDouble(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? Value.Meters : Value.Feet;
        }
        #region IDataFormater<Length> Members

        public Length Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan)
                return string.Empty;

            if (string.IsNullOrEmpty(format))
            {
                format = "{0:0.00}";
            }

            return Value.ToString(
                GetUnitType(unitSystem),
                System.Globalization.CultureInfo.CurrentCulture,
                format);
        }

        public Length FromString(string newValue, EnumUnitSystem unitSystem)
        {
            if (newValue == string.Empty)
            {
                // Empty text clears to zero; whitespace or other unparseable text keeps Value.
                return Length.FromMeters(0);
            }

            double newVal;
            if (double.TryParse(newValue, out newVal))
            {
                // Parsed text is read in the unit Get shows. A value shown as 40.35 ft in the
                // non-Metric system is stored as about 12.30 m.
                if (unitSystem == EnumUnitSystem.Metric)
                    return Length.FromMeters(newVal);
                else
                    return Length.FromFeet(newVal);
            }
            else
            {
                return this.Value;
            }
        }
        #endregion

        public bool IsNan
        {
            get
            {
                return double.IsNaN(Value.Meters);
            }
        }
    }

    /// <summary>
    /// Shows millimeters for Metric and inches otherwise, sharing units and parsing with
    /// D2MilimeterLengthDataFormater.
    /// </summary>
    public class MilimeterLengthDataFormater : IDataFormater<Length>
    {

        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return UnitsNet.Length.GetAbbreviation(GetUnitType(unitSystem), System.Globalization.CultureInfo.CurrentCulture);

        }


        static LengthUnit GetUnitType(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? LengthUnit.Millimeter : LengthUnit.Inch;
        }


        public double GetDouble(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? Value.Millimeters : Value.Inches;
        }
        #region IDataFormater<Length> Members

        public Length Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan)
                return string.Empty;

            if (string.IsNullOrEmpty(format))
            {
                // Metric shows whole millimeters, inches keep two decimals. Example: 12.7 mm is
                // exactly 0.5 in, shown as 0.50 in the non-Metric system but as 13 for Metric.
                format = unitSystem == EnumUnitSystem.Metric ? "{0:0}" : "{0:0.00}";
            }

            return Value.ToString(
                GetUnitType(unitSystem),
                System.Globalization.CultureInfo.CurrentCulture,
                format);
        }

        public Length FromString(string newValue, EnumUnitSystem unitSystem)
        {
            // Empty text clears to zero (UnitsNet refuses NaN).
            if (newValue == string.Empty)
            {
                return Length.FromMeters(0);
            }

            double newVal;
            // Because Get rounds, a round trip can change the value: 12.7 mm shows as 13 and is
            // read back as 13 mm.
            if (double.TryParse(newValue, out newVal))
            {
                if (unitSystem == EnumUnitSystem.Metric)
                    return Length.FromMillimeters(newVal);
                else
                    return Length.FromInches(newVal);
            }
            else
            {
                return this.Value;
            }
        }
        #endregion

        public bool IsNan
        {
            get
            {
                // NaN in meters means NaN in millimeters and inches too.
                return double.IsNaN(Value.Meters);
            }
        }
    }

    /// <summary>
    /// Same units, parsing and NaN check as MilimeterLengthDataFormater; only the Metric default
    /// differs, with two decimals instead of whole millimeters.
    /// </summary>
    public class D2MilimeterLengthDataFormater : IDataFormater<Length>
    {

        public static string GetUnit(EnumUnitSystem unitSystem)
        {
            return UnitsNet.Length.GetAbbreviation(GetUnitType(unitSystem), System.Globalization.CultureInfo.CurrentCulture);

        }


        static LengthUnit GetUnitType(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? LengthUnit.Millimeter : LengthUnit.Inch;
        }


        public double GetDouble(EnumUnitSystem unitSystem)
        {
            return unitSystem == EnumUnitSystem.Metric ? Value.Millimeters : Value.Inches;
        }
        #region IDataFormater<Length> Members

        public Length Value { get; set; }

        public string Get(EnumUnitSystem unitSystem, string format = "")
        {
            if (IsNan)
                return string.Empty;

            if (string.IsNullOrEmpty(format))
            {
                // Example: 12.7 mm shows as 12.70 for Metric and 0.50 in inches, so this formatter
                // keeps that value through a round trip.
                format = "{0:0.00}";
            }

            return Value.ToString(
                GetUnitType(unitSystem),
                System.Globalization.CultureInfo.CurrentCulture,
                format);
        }

        public Length FromString(string newValue, EnumUnitSystem unitSystem)
        {
            if (newValue == string.Empty)
            {
                // Empty text clears to zero; whitespace or other unparseable text keeps Value.
                return Length.FromMeters(0);
            }

            double newVal;
            if (double.TryParse(newValue, out newVal))
            {
                if (unitSystem == EnumUnitSystem.Metric)
                    return Length.FromMillimeters(newVal);
                else
                    return Length.FromInches(newVal);
            }
            else
            {
                return this.Value;
            }
        }
        #endregion

        public bool IsNan
        {
            get
            {
                // NaN in meters means NaN in millimeters and inches too.
                return double.IsNaN(Value.Meters);
            }
        }
    }
}
