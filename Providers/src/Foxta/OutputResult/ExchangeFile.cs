using System.Globalization;

namespace Providers.Foxta.OutputResult
{
    /// <summary>
    /// A result file written by the geotechnical program: tab-separated text lines (or binary
    /// records) in a file of the given extension. The patterns below build the line regexes of the
    /// readers: one field, a tab between fields, an optional tab at the ends.
    /// </summary>
    public abstract class ExchangeFile
    {
        protected const string TAB = @"\t";
        protected const string OPTIONAL_TAB = @"\t?";
        protected const string MIXED = @"[^\t]+";

        protected ExchangeFile(string extension)
        {
            Extension = extension;
        }

        /// <summary>
        /// Extension of the result file, without the dot.
        /// </summary>
        public string Extension { get; }
    }

    /// <summary>
    /// Field readers of the result files: numbers are written with a dot, lengths in metres,
    /// forces in kN and moments in kN.m.
    /// </summary>
    public static class ExchangeFileExtensions
    {
        public static int ParseInt(this string field)
        {
            return int.Parse(field.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public static double ParseDouble(this string field)
        {
            return double.Parse(field.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static UnitsNet.Length ParseMeterLength(this string field)
        {
            return UnitsNet.Length.FromMeters(field.ParseDouble());
        }

        public static UnitsNet.Force ParseKilonewtonForce(this string field)
        {
            return UnitsNet.Force.FromKilonewtons(field.ParseDouble());
        }

        public static UnitsNet.Torque ParseKilonewtonMetersTorque(this string field)
        {
            return UnitsNet.Torque.FromKilonewtonMeters(field.ParseDouble());
        }
    }
}
