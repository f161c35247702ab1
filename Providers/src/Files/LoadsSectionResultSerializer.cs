/*
 * Stores one section's result as a flat list of attributes: its level, the ULS and SLS load
 * envelope, and the two practical steel areas. WriteXml adds the attributes to the caller's open
 * element. ContinueDeserialization reads the same names from the given element and overwrites the
 * matching properties of the objects already held by Value, without creating any new ones.
 */
using System;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;
using CommonServiceLocator;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using ScageBusinessLibrary;
using System.Xml.Linq;

namespace Providers.Files
{


    public class LoadsSectionResultSerializer : ISerializerProxy<ILoadsSectionResults>, IXmlSerializable
    {
        #region Implementation IXmlSerializable
        public XmlSchema GetSchema()
        {
            return null;
        }
        public void WriteXml(XmlWriter writer)
        {
            // The level is stored in metres. Every number uses invariant culture so that the dot
            // separator survives any locale.
            writer.WriteAttributeString("Level", Value.Loads.Level.Meters.ToString(CultureInfo.InvariantCulture));
            //Envelope
            writer.WriteAttributeString("MPosUls", Value.Loads.Uls.MPos.MeganewtonMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MNegUls", Value.Loads.Uls.MNeg.MeganewtonMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("NUls", Value.Loads.Uls.N.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("VUls", Value.Loads.Uls.V.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MPosSls", Value.Loads.Sls.MPos.MeganewtonMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MNegSls", Value.Loads.Sls.MNeg.MeganewtonMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("NSls", Value.Loads.Sls.N.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("VSls", Value.Loads.Sls.V.Meganewtons.ToString(CultureInfo.InvariantCulture));

            //PracticalSteelSections
            writer.WriteAttributeString("AsRight", Value.PracticalSteelSections.AsRight.Section.SquareMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("AsLeft", Value.PracticalSteelSections.AsLeft.Section.SquareMeters.ToString(CultureInfo.InvariantCulture));
        }
        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }
        public void ContinueDeserialization(XElement fromItem)
        {
            // Attributes are read directly from the given element, each falling back to the
            // current value when absent. The nested Loads, Uls and Sls objects must already exist,
            // because they are assigned into and never created.
            Value.Loads.Level = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("Level", Value.Loads.Level.Meters));
            Value.Loads.Uls.MPos = UnitsNet.Torque.FromMeganewtonMeters(fromItem.DoubleAttributeValue("MPosUls", Value.Loads.Uls.MPos.MeganewtonMeters));
            Value.Loads.Uls.MNeg = UnitsNet.Torque.FromMeganewtonMeters(fromItem.DoubleAttributeValue("MNegUls", Value.Loads.Uls.MNeg.MeganewtonMeters));
            Value.Loads.Uls.N = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("NUls", Value.Loads.Uls.N.Meganewtons));
            Value.Loads.Uls.V = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("VUls", Value.Loads.Uls.V.Meganewtons));
            Value.Loads.Sls.MPos = UnitsNet.Torque.FromMeganewtonMeters(fromItem.DoubleAttributeValue("MPosSls", Value.Loads.Sls.MPos.MeganewtonMeters));
            Value.Loads.Sls.MNeg = UnitsNet.Torque.FromMeganewtonMeters(fromItem.DoubleAttributeValue("MNegSls", Value.Loads.Sls.MNeg.MeganewtonMeters));
            Value.Loads.Sls.N = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("NSls", Value.Loads.Sls.N.Meganewtons));
            Value.Loads.Sls.V = UnitsNet.Force.FromMeganewtons(fromItem.DoubleAttributeValue("VSls", Value.Loads.Sls.V.Meganewtons));

            //PracticalSteelSections
            Value.PracticalSteelSections.AsRight.Section = UnitsNet.Area.FromSquareMeters(fromItem.DoubleAttributeValue("AsRight", Value.PracticalSteelSections.AsRight.Section.SquareMeters));
            Value.PracticalSteelSections.AsLeft.Section = UnitsNet.Area.FromSquareMeters(fromItem.DoubleAttributeValue("AsLeft", Value.PracticalSteelSections.AsLeft.Section.SquareMeters));
        }
        #endregion

        #region Implementation ISerializerProxy
        /// <summary>
        /// This is the target of both writing and reading, and it must be set before either method
        /// is called.
        /// </summary>
        public ILoadsSectionResults Value { get; set; } 
        #endregion
    }
}
