/*
 * Writes a transversal zone's top level and spacing in metres and its bar count as attributes. It
 * then writes a "Ring" child carrying the ring's own serialized attributes plus an optional
 * Folding name. ContinueDeserialization reads the same layout back, keeps current values for
 * missing attributes and leaves the ring untouched when there is no Ring child.
 */
using CommonServiceLocator;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Shared;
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
    /// A circular transversal zone: top level, spacing, number of bars and its ring.
    /// </summary>
    public class CircularTransversalZoneSerializer : ISerializerProxy<ICircularTransversalZone>, IXmlSerializable
    {
        public ICircularTransversalZone Value { get; set; }

        public XmlSchema GetSchema() => null;

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Ztop", Value.Ztop.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Spacing", Value.Spacing.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("NumberOfBars", Value.NumberOfBars.ToString(CultureInfo.InvariantCulture));

            writer.WriteStartElement("Ring");
            Value.Ring.GetSerializerProxy().WriteXml(writer);
            // Folding is added to the Ring element after the ring proxy has written. With
            // XmlWriter this works only as long as that proxy writes attributes and no child
            // content. A null folding writes no attribute.
            if (Value.Ring.Folding != null)
            {
                writer.WriteAttributeString("Folding", Value.Ring.Folding.Name);
            }
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            Value.Ztop = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("Ztop", Value.Ztop.Meters));
            Value.Spacing = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("Spacing", Value.Spacing.Meters));
            Value.NumberOfBars = fromItem.IntAttributeValue("NumberOfBars", Value.NumberOfBars);

            XElement ring = fromItem.XPathSelectElement("Ring");
            if (ring != null)
            {
                Value.Ring.GetSerializerProxy().ContinueDeserialization(ring);
                // An absent Folding keeps the ring's current folding. A present one is resolved by
                // name through an IRingFoldingProvider taken from the service locator.
                string folding = ring.StringAttributeValue("Folding", null);
                if (folding != null)
                {
                    Value.Ring.Folding = ServiceLocator.Current.GetInstance<IRingFoldingProvider>().GetFoldingByName(folding);
                }
            }
        }
    }
}
