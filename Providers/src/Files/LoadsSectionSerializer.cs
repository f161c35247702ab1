/*
 * Converts a loads section to and from XML attributes: a level in meters, plus moment, axial and
 * shear values for the ULS and SLS groups, with moments in meganewton-meters and forces in
 * meganewtons. WriteXml fills the attributes of an element the caller has already opened.
 * ContinueDeserialization reads the same attribute names back from an XElement into the existing
 * Value, so Value must be set before either call. ReadXml throws, so reading goes through
 * ContinueDeserialization.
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
    public class LoadsSectionSerializer : ISerializerProxy<ILoadsSection>, IXmlSerializable
    {
        public ILoadsSection Value { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            // Invariant culture keeps a decimal point whatever the machine's locale, so 12.5 is
            // written as "12.5" rather than "12,5" and the file reads back the same anywhere.
            writer.WriteAttributeString("Level", Value.Level.Meters.ToString(CultureInfo.InvariantCulture));

            // The limit state is a suffix on each attribute name, and these names must match the
            // ones read in ContinueDeserialization.
            writer.WriteAttributeString("MPosUls", Value.Uls.MPos.MeganewtonMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MNegUls", Value.Uls.MNeg.MeganewtonMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("NUls", Value.Uls.N.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("VUls", Value.Uls.V.Meganewtons.ToString(CultureInfo.InvariantCulture));

            writer.WriteAttributeString("MPosSls", Value.Sls.MPos.MeganewtonMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MNegSls", Value.Sls.MNeg.MeganewtonMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("NSls", Value.Sls.N.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("VSls", Value.Sls.V.Meganewtons.ToString(CultureInfo.InvariantCulture));
        }

        public void ReadXml(XmlReader reader)
        {
            // The standard XmlSerializer read path is refused here; loading is done through
            // ContinueDeserialization instead.
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            // Each field passes its current value as the default, so an element without an
            // attribute leaves that field as it was rather than zeroing it.
            Value.Level = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("Level", Value.Level.Meters));
            Value.Uls.MPos = UnitsNet.Torque.FromMeganewtonMeters(fromItem.DoubleAttributeValue("MPosUls", Value.Uls.MPos.MeganewtonMeters));
            Value.Uls.MNeg = UnitsNet.Torque.FromMeganewtonMeters(fromItem.DoubleAttributeValue("MNegUls", Value.Uls.MNeg.MeganewtonMeters));
            Value.Uls.N = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("NUls", Value.Uls.N.Meganewtons));
            Value.Uls.V = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("VUls", Value.Uls.V.Meganewtons));

            Value.Sls.MPos = UnitsNet.Torque.FromMeganewtonMeters(fromItem.DoubleAttributeValue("MPosSls", Value.Sls.MPos.MeganewtonMeters));
            Value.Sls.MNeg = UnitsNet.Torque.FromMeganewtonMeters(fromItem.DoubleAttributeValue("MNegSls", Value.Sls.MNeg.MeganewtonMeters));
            Value.Sls.N = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("NSls", Value.Sls.N.Meganewtons));
            Value.Sls.V = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("VSls", Value.Sls.V.Meganewtons));
        }
    }
}
