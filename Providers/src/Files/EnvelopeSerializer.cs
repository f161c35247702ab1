/*
 * Serializes a load envelope. Name, number and the two situations are attributes, and a
 * SigmaSlsZones child holds one SigmaSlsZone element per zone. Reading restores the scalars in
 * place on Value. It then builds a fresh zone object from the service locator for each
 * SigmaSlsZone child, fills it from that child's attributes, and appends it to Value's zone
 * collection.
 */
using System;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Wall;
using CommonServiceLocator;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using ScageBusinessLibrary;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Providers.Files
{
    public class EnvelopeSerializer : ISerializerProxy<IEnvelope>, IXmlSerializable
    {
        #region Implementation IXmlSerializable
        public XmlSchema GetSchema()
        {
            return null;
        }
        public void WriteXml(XmlWriter writer)
        {
            // Name is written as is, and Number is written without a culture argument, unlike the
            // floating-point values below.
            writer.WriteAttributeString("Name", Value.Name);
            writer.WriteAttributeString("Number", Value.Number.ToString());
            writer.WriteAttributeString("UlsSituation", Value.UlsSituation.ToString());
            writer.WriteAttributeString("SlsSituation", Value.SlsSituation.ToString());

            //Sigma Sls Zones
            writer.WriteStartElement("SigmaSlsZones");
            // Zones are written in the order the collection yields them, and that order is
            // recreated on reading.
            foreach (var item in Value.SigmaSlsZones)
            {
                writer.WriteStartElement("SigmaSlsZone");
                writer.WriteAttributeString("Level", item.Level.Meters.ToString(CultureInfo.InvariantCulture));
                // Crack widths are stored in millimetres, while Level is in metres. A width of 0.3
                // mm becomes "0.3" and is read back with Length.FromMillimeters, so each attribute
                // must use the same unit on both sides.
                writer.WriteAttributeString("WkMaxLeft", item.WkMaxLeft.Millimeters.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("WkMaxRight", item.WkMaxRight.Millimeters.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("SigmaSlsLeft", item.SigmaSlsLeft.Megapascals.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("SigmaSlsRight", item.SigmaSlsRight.Megapascals.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement(); //SigmaSlsZone
            }
            writer.WriteEndElement(); //SigmaSlsZones
        }
        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }
        public void ContinueDeserialization(XElement fromItem)
        {
            Value.Name = fromItem.StringAttributeValue("Name", Value.Name);
            Value.Number = fromItem.IntAttributeValue("Number", Value.Number);
            // The explicit enum type arguments make the parse target exact. Names written by
            // ToString are parsed back to the same member.
            Value.UlsSituation = fromItem.EnumAttributeValue<EnumUlsSituation>("UlsSituation", Value.UlsSituation);
            Value.SlsSituation = fromItem.EnumAttributeValue<EnumSlsSituation>("SlsSituation", Value.SlsSituation);

            //Sigma SLS Zone
            var item = fromItem.XPathSelectElement("SigmaSlsZones");
            if (item != null)
            {
                // Elements is used, so only direct children named SigmaSlsZone are read. Other
                // names are ignored.
                foreach (var child in item.Elements("SigmaSlsZone"))
                {
                    // A new zone instance is requested for each child. Its freshly constructed
                    // property values serve as the fallbacks for any missing attribute.
                    var sigmaSlsZone = ServiceLocator.Current.GetInstance<ISigmaSlsZone>();
                    sigmaSlsZone.Level = UnitsNet.Length.FromMeters(child.DoubleAttributeValue("Level", sigmaSlsZone.Level.Meters));
                    sigmaSlsZone.WkMaxLeft = UnitsNet.Length.FromMillimeters(child.DoubleAttributeValue("WkMaxLeft", sigmaSlsZone.WkMaxLeft.Millimeters));
                    sigmaSlsZone.WkMaxRight = UnitsNet.Length.FromMillimeters(child.DoubleAttributeValue("WkMaxRight", sigmaSlsZone.WkMaxRight.Millimeters));
                    sigmaSlsZone.SigmaSlsLeft = UnitsNet.Pressure.FromMegapascals(child.DoubleAttributeValue("SigmaSlsLeft", sigmaSlsZone.SigmaSlsLeft.Megapascals));
                    sigmaSlsZone.SigmaSlsRight = UnitsNet.Pressure.FromMegapascals(child.DoubleAttributeValue("SigmaSlsRight", sigmaSlsZone.SigmaSlsRight.Megapascals));
                    // Zones are appended and nothing is cleared first. Deserializing into an
                    // envelope that already holds zones keeps those zones and adds the read ones
                    // after them.
                    Value.SigmaSlsZones.Add(sigmaSlsZone);
                }
            }
        }
        #endregion

        #region Implementation ISerializerProxy
        public IEnvelope Value { get; set; } 
        #endregion
    }
}
