// Replaces the maker's Common library: its Utils helpers (partial, so each caller's members can
// stand in a file of their own).
using System;
using System.Globalization;

namespace Common
{
    public static partial class Utils
    {
        /// <summary>
        /// The smaller of the two, ignoring a NaN one: NoNaNMin(NaN, 2) is 2.
        /// </summary>
        public static double NoNaNMin(double a, double b)
        {
            if (double.IsNaN(a)) return b;
            if (double.IsNaN(b)) return a;
            return Math.Min(a, b);
        }

        /// <summary>
        /// The larger of the two, ignoring a NaN one: NoNaNMax(NaN, 2) is 2.
        /// </summary>
        public static double NoNaNMax(double a, double b)
        {
            if (double.IsNaN(a)) return b;
            if (double.IsNaN(b)) return a;
            return Math.Max(a, b);
        }

        /// <summary>
        /// The number written with a dot for decimals, whatever the culture: 1.5 gives "1.5".
        /// </summary>
        public static string ToStrInvariant(this double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
