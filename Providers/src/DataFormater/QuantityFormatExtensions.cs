using System;
using UnitsNet;

namespace Providers.DataFormater
{
    /// <summary>
    /// The quantity text in a given unit with a composite format, "{0}" the value and "{1}" the
    /// unit abbreviation (the form the formatters call; UnitsNet no longer has it).
    /// </summary>
    public static class QuantityFormatExtensions
    {
        public static string ToString(this IQuantity quantity, Enum unit, IFormatProvider provider, string format)
        {
            return string.Format(provider, format, quantity.As(unit),
                UnitAbbreviationsCache.Default.GetDefaultAbbreviation(unit.GetType(), Convert.ToInt32(unit), provider));
        }
    }
}
