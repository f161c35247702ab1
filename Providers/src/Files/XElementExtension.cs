/*
 * Provides attribute readers for restoring saved XML. Each returns the given default when the
 * attribute is absent and otherwise parses the attribute's text with invariant culture. The bool,
 * double and int readers throw on a value that is present but cannot be parsed, while the enum
 * reader falls back to the default instead.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace Providers.Files
{
    public static class XElementExtension
    {
        public static bool BoolAttributeValue(this XElement elem, string attribute, bool defaultValue = false)
        {
            var val = elem.Attribute(attribute);

            return val != null ? Convert.ToBoolean(val.Value, CultureInfo.InvariantCulture) : defaultValue;
        }

        /// <summary>
        /// NaN marks a missing value unless the caller passes its own default, as the serializers
        /// do with the current value.
        /// </summary>
        public static double DoubleAttributeValue(this XElement elem, string attribute, double defaultValue = double.NaN)
        {
            var val = elem.Attribute(attribute);

            return val != null ? double.Parse(val.Value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static int IntAttributeValue(this XElement elem, string attribute, int defaultValue = 0)
        {
            var val = elem.Attribute(attribute);

            return val != null ? int.Parse(val.Value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string StringAttributeValue(this XElement elem, string attribute, string defaultValue = "")
        {
            return elem.Attribute(attribute)?.Value ?? defaultValue;
        }

        public static T EnumAttributeValue<T>(this XElement elem, string attribute, T defaultValue)
            where T : struct, IConvertible
        {
            // The struct and IConvertible constraints also admit types such as int, so non-enum
            // types are rejected here at run time.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            var strVal = elem.Attribute(attribute)?.Value;

            // A missing attribute gives a null string, which makes TryParse fail, so both absent
            // values and unknown names yield the default. The parse is case-sensitive and also
            // accepts numeric text.
            return !Enum.TryParse(strVal, out T result) ? defaultValue : result;
        }
    }
}
