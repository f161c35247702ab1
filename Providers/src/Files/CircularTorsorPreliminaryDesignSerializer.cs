/*
 * Stores one preliminary-design torsor as four attributes (combination, pile name, SLS situation
 * and ULS situation) plus a CircularTorsor child that the nested torsor proxy writes. It reads
 * them back from the element it is handed. The parent serializer supplies that element, either
 * Torsor or AppliedTorsor.
 */
using CommonServiceLocator;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using System;
using System.Xml.Linq;
using System.Xml.XPath;
using UnitsNet;
using UnitsNet.Units;

namespace Providers.Files
{
    public class CircularTorsorPreliminaryDesignSerializer : ISerializerProxy<ICircularTorsorPreliminaryDesign>
    {
        public ICircularTorsorPreliminaryDesign Value { get; set; }
        public System.Xml.Schema.XmlSchema? GetSchema()
        {
            return null;
        }
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Enums are written by member name through ToString, and EnumAttributeValue reads that
            // name back. Renaming an enum member therefore breaks files saved under the old name.
            writer.WriteAttributeString("Combination", Value.Combination.ToString());
            writer.WriteAttributeString("PileName", Value.PileName.ToString());
            writer.WriteAttributeString("SlsSituation", Value.SlsSituation.ToString());
            writer.WriteAttributeString("UlsSituation", Value.UlsSituation.ToString());

            writer.WriteStartElement("CircularTorsor");
            Value.CircularTorsor.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
        }
        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new NotSupportedException();
        }
        public void ContinueDeserialization(XElement fromItem)
        {
            // A null element leaves Value untouched.
            if (fromItem == null)
            {
                return;
            }
            
            // Each read passes the property's current value as the default argument.
            Value.Combination = fromItem.EnumAttributeValue("Combination", Value.Combination);
            Value.PileName = fromItem.StringAttributeValue("PileName", Value.PileName);
            Value.SlsSituation = fromItem.EnumAttributeValue("SlsSituation", Value.SlsSituation);
            Value.UlsSituation = fromItem.EnumAttributeValue("UlsSituation", Value.UlsSituation);

            XElement? torsor = fromItem.XPathSelectElement("CircularTorsor");
            // The nested proxy receives the CircularTorsor child, not fromItem, because WriteXml
            // put the torsor's data inside that element.
            Value.CircularTorsor.GetSerializerProxy().ContinueDeserialization(torsor);
        }
    }
}
