/*
 * Saves and restores the crack-opening input settings as three attributes: the request flag and
 * two equivalent bar diameters in metres. Writing adds these attributes to the caller's open
 * element. Reading takes them straight from the XElement it is given and updates Value in place.
 */
using System;
using ScageBusinessLibrary.CalcParameters;
using CommonServiceLocator;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Globalization;
using ScageBusinessLibrary;

namespace Providers.Files
{
    public class CrackOpeningInputParametersSerializer : ISerializerProxy<ICrackOpeningInputParameters>, IXmlSerializable
    {
        #region Implementation IXmlSerializable
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("CrackOpeningRequested", Value.CrackOpeningRequested.ToString(CultureInfo.InvariantCulture));
            // The set's Left diameter is stored under the BottomSide name and Right under TopSide.
            // The reader uses the same mapping, so swapping either side would exchange the two
            // diameters.
            writer.WriteAttributeString("EquivalentDiameterBottomSide", Value.EquivalentDiametersSet.Left.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("EquivalentDiameterTopSide", Value.EquivalentDiametersSet.Right.Meters.ToString(CultureInfo.InvariantCulture));
        }

        public void ReadXml(XmlReader reader)
        {
            // Only XElement-based restoring through ContinueDeserialization is supported.
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            // The element passed here carries the attributes itself, and no child lookup is done.
            // Each current value is the fallback when its attribute is missing.
            Value.CrackOpeningRequested = fromItem.BoolAttributeValue("CrackOpeningRequested", Value.CrackOpeningRequested);
            Value.EquivalentDiametersSet.Left = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("EquivalentDiameterBottomSide", Value.EquivalentDiametersSet.Left.Meters));
            Value.EquivalentDiametersSet.Right = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("EquivalentDiameterTopSide", Value.EquivalentDiametersSet.Right.Meters));
        } 
        #endregion

        #region Implementation ISerializerProxy
        public ICrackOpeningInputParameters Value { get; set; } 
        #endregion
    }
}
