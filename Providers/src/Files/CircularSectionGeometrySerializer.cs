/*
 * Writes the section diameter in metres as an attribute of the caller's current element, but reads
 * it back from the "CircularSectionGeometry" child of the element it is given.
 * ContinueDeserialization therefore expects the parent of the element that WriteXml filled, and
 * with no such child the geometry stays unchanged.
 */
using ScageBusinessLibrary.CalcParameters;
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
    /// <summary>
    /// Diameter of the circular section, read from the "CircularSectionGeometry" child like the
    /// rectangular geometry.
    /// </summary>
    public class CircularSectionGeometrySerializer : ISerializerProxy<ICircularSectionGeometry>, IXmlSerializable
    {
        public ICircularSectionGeometry Value { get; set; }

        public XmlSchema GetSchema() => null;

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Diameter", Value.Diameter.Meters.ToString(CultureInfo.InvariantCulture));
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            XElement item = fromItem.XPathSelectElement("CircularSectionGeometry");
            if (item == null)
            {
                return;
            }

            // The current diameter in metres is the fallback, so an absent attribute reads back as
            // the same value.
            Value.Diameter = Length.FromMeters(item.DoubleAttributeValue("Diameter", Value.Diameter.Meters));
        }
    }
}
