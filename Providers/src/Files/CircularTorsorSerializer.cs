/*
 * Writes a circular torsor as thirteen attributes on the caller's current element, with forces in
 * meganewtons and moments in meganewton-metres, and reads them back through
 * ContinueDeserialization, since ReadXml is not supported. N, Vx and Vy are stored together with
 * their Pos and Neg variants. The moments Mx and My are stored only as their Pos and Neg parts.
 * Writing and reading use the same attribute names and units, so a value round-trips unchanged.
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
    /// <summary>
    /// Components of a circular torsor in MN and MN.m; a missing element leaves the torsor as it
    /// is.
    /// </summary>
    public class CircularTorsorSerializer : ISerializerProxy<ICircularTorsor>, IXmlSerializable
    {
        public ICircularTorsor Value { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            // InvariantCulture fixes the decimal point, so a file written on a machine whose
            // culture uses a decimal comma still parses elsewhere; a 500 kN axial force, for
            // example, is written as N="0.5".
            writer.WriteAttributeString("N", Value.N.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("NPos", Value.NPos.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("NNeg", Value.NNeg.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MxPos", Value.MxPos.MeganewtonMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MxNeg", Value.MxNeg.MeganewtonMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MyPos", Value.MyPos.MeganewtonMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MyNeg", Value.MyNeg.MeganewtonMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Vx", Value.Vx.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("VxPos", Value.VxPos.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("VxNeg", Value.VxNeg.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Vy", Value.Vy.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("VyPos", Value.VyPos.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("VyNeg", Value.VyNeg.Meganewtons.ToString(CultureInfo.InvariantCulture));
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            // A null element leaves every component as it was, so the caller's torsor is kept when
            // the file has no loads.
            if (fromItem == null)
            {
                return;
            }

            // Each component falls back to its current value converted to the stored unit, so only
            // the attributes present in the file change the torsor. With N="0.5" the force becomes
            // 0.5 MN.
            Value.N = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("N", Value.N.Meganewtons));
            Value.NPos = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("NPos", Value.NPos.Meganewtons));
            Value.NNeg = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("NNeg", Value.NNeg.Meganewtons));
            // Moments are rebuilt with Torque.FromMeganewtonMeters to match the MeganewtonMeters
            // values that WriteXml writes.
            Value.MxPos = UnitsNet.Torque.FromMeganewtonMeters(fromItem.DoubleAttributeValue("MxPos", Value.MxPos.MeganewtonMeters));
            Value.MxNeg = UnitsNet.Torque.FromMeganewtonMeters(fromItem.DoubleAttributeValue("MxNeg", Value.MxNeg.MeganewtonMeters));
            Value.MyPos = UnitsNet.Torque.FromMeganewtonMeters(fromItem.DoubleAttributeValue("MyPos", Value.MyPos.MeganewtonMeters));
            Value.MyNeg = UnitsNet.Torque.FromMeganewtonMeters(fromItem.DoubleAttributeValue("MyNeg", Value.MyNeg.MeganewtonMeters));
            Value.Vx = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("Vx", Value.Vx.Meganewtons));
            Value.VxPos = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("VxPos", Value.VxPos.Meganewtons));
            Value.VxNeg = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("VxNeg", Value.VxNeg.Meganewtons));
            Value.Vy = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("Vy", Value.Vy.Meganewtons));
            Value.VyPos = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("VyPos", Value.VyPos.Meganewtons));
            Value.VyNeg = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("VyNeg", Value.VyNeg.Meganewtons));
        }
    }
}
