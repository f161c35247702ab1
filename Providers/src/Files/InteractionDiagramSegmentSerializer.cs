/*
 * Stores the points of one interaction-diagram segment, each a pair of axial force N and moment M.
 * Unlike the other proxies here, WriteXml opens its own Segment element. ContinueDeserialization
 * then selects that Segment child from the element it is handed.
 */
using CommonServiceLocator;
using ScageBusinessLibrary.Loads;
using System;
using System.Globalization;
using System.Xml.Linq;
using System.Xml.XPath;
using UnitsNet.Units;
using UnitsNet;
using ScageBusinessLibrary.Results.Circular;

namespace Providers.Files
{
    public class InteractionDiagramSegmentSerializer : ISerializerProxy<IInteractionDiagramSegment>
    {
        public IInteractionDiagramSegment Value { get; set; }
        public System.Xml.Schema.XmlSchema? GetSchema()
        {
            return null;
        }
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("Segment");
            foreach (IResistantResultantTorsor torsor in Value.Points)
            {
                writer.WriteStartElement("Point");
                    // N is stored in meganewtons and M in meganewton-meters, and reading converts
                    // back with the same units. A force of 2.5 MN is written as "2.5".
                    writer.WriteAttributeString("N", torsor.N.Meganewtons.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("M", torsor.M.MeganewtonMeters.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new NotSupportedException();
        }
        public void ContinueDeserialization(XElement fromItem)
        {
            XElement? rootNode = fromItem.XPathSelectElement("Segment");
            if (rootNode != null)
            {
                // Points are appended without clearing Value.Points first, so loading into a
                // segment that already has points adds to them.
                foreach (XElement aItem in rootNode.Elements("Point"))
                {
                    IResistantResultantTorsor torsor = ServiceLocator.Current.GetInstance<IResistantResultantTorsor>();
                    // The resolved torsor's own N and M are passed as the default arguments.
                    torsor.N = Force.FromMeganewtons(aItem.DoubleAttributeValue("N", torsor.N.Meganewtons));
                    torsor.M = Torque.FromMeganewtonMeters(aItem.DoubleAttributeValue("M", torsor.M.MeganewtonMeters));
                    Value.Points.Add(torsor);
                }
            }
        }
    }
}
