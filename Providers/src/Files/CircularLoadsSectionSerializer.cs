/*
 * Writes a circular load section as Number and Level attributes (invariant culture, level in
 * metres) with UlsTorsor and SlsTorsor child elements. It reads them back into the existing Value,
 * whose two torsor objects are filled in place by their own proxies.
 */
using ScageBusinessLibrary.Loads;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Providers.Files
{
    /// <summary>
    /// A circular load section: number, level, then its ULS and SLS torsors as children.
    /// </summary>
    public class CircularLoadsSectionSerializer : ISerializerProxy<ICircularLoadsSection>, IXmlSerializable
    {
        public ICircularLoadsSection Value { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Number", Value.Number.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Level", Value.Level.Meters.ToString(CultureInfo.InvariantCulture));

            writer.WriteStartElement("UlsTorsor");
            Value.UlsTorsor.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement("SlsTorsor");
            Value.SlsTorsor.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            // Not used; ContinueDeserialization is the reading path.
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            // The current values are passed as fallbacks for missing attributes.
            Value.Number = fromItem.IntAttributeValue("Number", Value.Number);
            Value.Level = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("Level", Value.Level.Meters));
            // The child is looked up directly under fromItem. When it is absent, the torsor proxy
            // receives null.
            Value.UlsTorsor.GetSerializerProxy().ContinueDeserialization(fromItem.XPathSelectElement("UlsTorsor"));
            Value.SlsTorsor.GetSerializerProxy().ContinueDeserialization(fromItem.XPathSelectElement("SlsTorsor"));
        }
    }
}
