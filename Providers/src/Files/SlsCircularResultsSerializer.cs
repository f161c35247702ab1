/*
 * Writes the SLS results of a circular section and reads them back. WriteXml stores each quantity
 * as an attribute in a fixed unit on an element opened by the caller. It writes the crack opening
 * only when side results exist, and nests the interaction diagram through that object's own proxy.
 * ContinueDeserialization expects the element that contains "SlsCircularResults" and reads the
 * attributes from that child. It then passes the containing element, not the child, to the
 * crack-results and diagram proxies.
 */
using System.Xml.XPath;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces;

namespace Providers.Files
{
    public class SlsCircularResultsSerializer : ISerializerProxy<ICircularResultsSls>
    {
        public ICircularResultsSls Value { get; set; }


        public System.Xml.Schema.XmlSchema GetSchema() => null;

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Units are fixed per quantity and must match the From calls in
            // ContinueDeserialization: moments in kN·m, forces in kN, stresses in MPa and lengths
            // in m, while MobilizationRateOfBendingStrength is a plain number. The invariant
            // culture keeps '.' as the decimal separator, so 12.5 MPa is written "12.5".
            writer.WriteAttributeString("AllowableBending", Value.AllowableBending.KilonewtonMeters.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MobilizationRateOfBendingStrength", Value.MobilizationRateOfBendingStrength.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // Each tuple is flattened into two attributes suffixed 1 and 2.
            writer.WriteAttributeString("TorsorPosition1", Value.TorsorPosition.Item1.Meters.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("TorsorPosition2", Value.TorsorPosition.Item2.Meters.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("EquivalentTorsor1", Value.EquivalentTorsor.Item1.Kilonewtons.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("EquivalentTorsor2", Value.EquivalentTorsor.Item2.KilonewtonMeters.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("ConcreteStress", Value.ConcreteStress.Megapascals.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("ConcreteStressPosition", Value.ConcreteStressPosition.Meters.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("LowerStress", Value.LowerStress.Megapascals.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("LowerStressLevel", Value.LowerStressLevel.Meters.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("SteelStress", Value.SteelStress.Megapascals.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("SteelStressPosition", Value.SteelStressPosition.Meters.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("SteelHomogenizedStress", Value.SteelHomogenizedStress.Megapascals.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("SteelHomogenizedAllowableStress", Value.SteelHomogenizedAllowableStress.Megapascals.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("SteelAllowableStress", Value.SteelAllowableStress.Megapascals.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // ContinueDeserialization never reads this attribute back; it restores
            // SlsCrackSideResults through that object's own proxy instead.
            if (Value.IsThereSlsCrackSideResults)
                writer.WriteAttributeString("CrackOpening", Value.SlsCrackSideResults.Wk.Meters.ToString(System.Globalization.CultureInfo.InvariantCulture));

            writer.WriteStartElement("SlsInteractionDiagram");
            // The diagram's proxy writes into the element just opened, so this must come after all
            // attributes of the current element, because XmlWriter rejects attributes once a child
            // element has started.
            Value.SlsInteractionDiagram.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
        }

        public void ReadXml(System.Xml.XmlReader reader) => throw new System.NotSupportedException();

        public void ContinueDeserialization(System.Xml.Linq.XElement fromItem)
        {
            // fromItem is the parent, not the element WriteXml wrote into. When it has no
            // SlsCircularResults child, nothing is read, including the crack results and diagram
            // below.
            var xFile = fromItem.XPathSelectElement("SlsCircularResults");
            if (xFile == null) return;

            // Every attribute falls back to the current value, so a file without, for example,
            // SteelStress leaves that result as it was.
            Value.AllowableBending = UnitsNet.Torque.FromKilonewtonMeters(xFile.DoubleAttributeValue("AllowableBending", Value.AllowableBending.KilonewtonMeters));
            Value.MobilizationRateOfBendingStrength = xFile.DoubleAttributeValue("MobilizationRateOfBendingStrength", Value.MobilizationRateOfBendingStrength);
            // Tuple is immutable, so both items are read from the current tuple as fallbacks and a
            // new tuple replaces it. This requires TorsorPosition and EquivalentTorsor to be
            // non-null before loading.
            Value.TorsorPosition = new System.Tuple<UnitsNet.Length, UnitsNet.Length>(
                UnitsNet.Length.FromMeters(xFile.DoubleAttributeValue("TorsorPosition1", Value.TorsorPosition.Item1.Meters)),
                UnitsNet.Length.FromMeters(xFile.DoubleAttributeValue("TorsorPosition2", Value.TorsorPosition.Item2.Meters)));
            Value.EquivalentTorsor = new System.Tuple<UnitsNet.Force, UnitsNet.Torque>(
                UnitsNet.Force.FromKilonewtons(xFile.DoubleAttributeValue("EquivalentTorsor1", Value.EquivalentTorsor.Item1.Kilonewtons)),
                UnitsNet.Torque.FromKilonewtonMeters(xFile.DoubleAttributeValue("EquivalentTorsor2", Value.EquivalentTorsor.Item2.KilonewtonMeters)));
            Value.ConcreteStress = UnitsNet.Pressure.FromMegapascals(xFile.DoubleAttributeValue("ConcreteStress", Value.ConcreteStress.Megapascals));
            Value.ConcreteStressPosition = UnitsNet.Length.FromMeters(xFile.DoubleAttributeValue("ConcreteStressPosition", Value.ConcreteStressPosition.Meters));
            Value.LowerStress = UnitsNet.Pressure.FromMegapascals(xFile.DoubleAttributeValue("LowerStress", Value.LowerStress.Megapascals));
            Value.LowerStressLevel = UnitsNet.Length.FromMeters(xFile.DoubleAttributeValue("LowerStressLevel", Value.LowerStressLevel.Meters));
            Value.SteelStress = UnitsNet.Pressure.FromMegapascals(xFile.DoubleAttributeValue("SteelStress", Value.SteelStress.Megapascals));
            Value.SteelStressPosition = UnitsNet.Length.FromMeters(xFile.DoubleAttributeValue("SteelStressPosition", Value.SteelStressPosition.Meters));
            Value.SteelHomogenizedStress = UnitsNet.Pressure.FromMegapascals(xFile.DoubleAttributeValue("SteelHomogenizedStress", Value.SteelHomogenizedStress.Megapascals));
            Value.SteelHomogenizedAllowableStress = UnitsNet.Pressure.FromMegapascals(xFile.DoubleAttributeValue("SteelHomogenizedAllowableStress", Value.SteelHomogenizedAllowableStress.Megapascals));
            Value.SteelAllowableStress = UnitsNet.Pressure.FromMegapascals(xFile.DoubleAttributeValue("SteelAllowableStress", Value.SteelAllowableStress.Megapascals));
            // Runs whatever IsThereSlsCrackSideResults says, receives fromItem rather than xFile,
            // and is looked up by the declared type of SlsCrackSideResults through
            // GetSerializerProxy.
            Value.SlsCrackSideResults.GetSerializerProxy().ContinueDeserialization(fromItem);

            // Read SlsInteractionDiagram : IInteractionDiagramSls
            Value.SlsInteractionDiagram.GetSerializerProxy().ContinueDeserialization(fromItem);

        }
    }
}
