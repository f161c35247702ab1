/*
 * Writes a torsor's axial force N, positive moment and shear V as attributes of the element the
 * caller has open. It reads them back from an XElement into the existing Value, with forces in
 * meganewtons and the moment in meganewton-meters.
 */
using ScageBusinessLibrary.Loads;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Providers.Files
{
    public class LoadsSerializer : ISerializerProxy<ITorsor>, IXmlSerializable
    {
        public ITorsor Value { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("N", Value.N.Meganewtons.ToString(CultureInfo.InvariantCulture));
            // Only MPos is stored, under the attribute name M; ContinueDeserialization reads M
            // back into MPos, so both sides must change together.
            writer.WriteAttributeString("M", Value.MPos.MeganewtonMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("V", Value.V.Meganewtons.ToString(CultureInfo.InvariantCulture));
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            Value.N = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("N", Value.N.Meganewtons));
            Value.MPos = UnitsNet.Torque.FromMeganewtonMeters(fromItem.DoubleAttributeValue("M", Value.MPos.MeganewtonMeters));
            Value.V = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("V", Value.V.Meganewtons));
        }
    }
}
