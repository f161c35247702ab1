/*
 * Writes the cage's width, thickness, length limits and bar-end check count as XML attributes, and
 * reads them back from a "CageProperties" child element. Lengths go out in meters and come back
 * into meters. WriteXml only adds attributes, so the caller must already have opened the element
 * they belong to. Reading goes through ContinueDeserialization on an XElement, not through
 * ReadXml. Value must be assigned before either call, because both read the existing properties.
 */
using Providers.Files;
using ScageBusinessLibrary.Module2;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using UnitsNet;

namespace Providers.Files
{
    public class CagePropertiesSerializer : ISerializerProxy<ICageProperties>, IXmlSerializable
    {

        public ICageProperties Value { get; set; }

        public void ContinueDeserialization(XElement fromItem)
        {


            // The name is resolved relative to fromItem, so only a direct child named
            // CageProperties is found; without one the method returns and Value keeps all its
            // current properties.
            var csObj = fromItem.XPathSelectElement("CageProperties");

            if (csObj == null)
                return;

            // The current value in meters is passed as the fallback, so a missing attribute leaves
            // that length as it was.
            Value.Width = Length.FromMeters(csObj.DoubleAttributeValue("Width", Value.Width.Meters));
            Value.Thickness = Length.FromMeters(csObj.DoubleAttributeValue("Thickness", Value.Thickness.Meters));

            Value.MaxElementLength = Length.FromMeters(csObj.DoubleAttributeValue("MaxElementLength", Value.MaxElementLength.Meters));
            Value.MaxLongitudinalBarLength = Length.FromMeters(csObj.DoubleAttributeValue("MaxLongitudinalBarLength", Value.MaxLongitudinalBarLength.Meters));
            // The attribute is named MinZoneDistance rather than after the property, and it must
            // match the name WriteXml uses.
            Value.MinimalDistanceBetweenTransversalZoneLevels = Length.FromMeters(csObj.DoubleAttributeValue("MinZoneDistance", Value.MinimalDistanceBetweenTransversalZoneLevels.Meters));
            Value.NumberOfBarEndsToBeChecked = csObj.IntAttributeValue("NumberOfBarEndsToBeChecked", Value.NumberOfBarEndsToBeChecked);
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The XmlReader path is rejected on purpose; XML is read back only through
            // ContinueDeserialization.
            throw new NotSupportedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            // InvariantCulture keeps '.' as the decimal separator whatever the machine's locale
            // is, so the numbers read back the same on any system.
            writer.WriteAttributeString("Width", Value.Width.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Thickness", Value.Thickness.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MaxLongitudinalBarLength", Value.MaxLongitudinalBarLength.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MaxElementLength", Value.MaxElementLength.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MinZoneDistance", Value.MinimalDistanceBetweenTransversalZoneLevels.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("NumberOfBarEndsToBeChecked", Value.NumberOfBarEndsToBeChecked.ToString(CultureInfo.InvariantCulture));
        }
    }
}
