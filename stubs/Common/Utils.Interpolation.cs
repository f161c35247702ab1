// Replaces the maker's Common library: its interpolation and angle helpers.
using System;

namespace Common
{
    public static partial class Utils
    {
        /// <summary>
        /// The value at x on the line through (x1, y1) and (x2, y2): LinearInterpolation(100, 200,
        /// 0, 2, 1) is 150. Equal abscissas give y1.
        /// </summary>
        public static double LinearInterpolation(double y1, double y2, double x1, double x2, double x)
        {
            if (x1 == x2)
                return y1;
            return y1 + (y2 - y1) * (x - x1) / (x2 - x1);
        }

        /// <summary>
        /// Degrees to radians: 180 gives π.
        /// </summary>
        public static double ToRadians(this double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}
