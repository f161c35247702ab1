/*
 * Stores the ULS shear results as six attributes on the element being written and reads them back
 * from an UlsShearResults child. Forces are written in meganewtons and areas in square meters,
 * using invariant culture. They are read back in the same units, so the saved numbers do not
 * depend on the current culture's decimal separator.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using ScageBusinessLibrary.Results.Circular;
using UnitsNet;

namespace Providers.Files
{
    public class UlsShearResultsSerializer : ISerializerProxy<IShearResultsUls>, IXmlSerializable
    {
        public IShearResultsUls Value
        {
            get;
            set;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            // XmlWriter accepts attributes only while it is still on a start tag, so this must run
            // before any child content of the enclosing element is written.
            writer.WriteAttributeString("VRdc", Value.VRdc.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("VRdMax", Value.VRdMax.Meganewtons.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("AsTrans", Value.AsTransAvailable.SquareMeters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("AsTransMin", Value.AsTransMin.SquareMeters.ToString(CultureInfo.InvariantCulture));
            // The needed transversal area is stored under the name AsRight and the available area
            // under AsTrans. ContinueDeserialization reads the same names.
            writer.WriteAttributeString("AsRight", Value.AsTransNeeded.SquareMeters.ToString(CultureInfo.InvariantCulture));
            // bool.ToString produces "True" or "False", which Convert.ToBoolean in
            // BoolAttributeValue parses back.
            writer.WriteAttributeString("IsValid", Value.IsValid.ToString(CultureInfo.InvariantCulture));
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            var shearResultsElt = fromItem.XPathSelectElement("UlsShearResults");

            if (shearResultsElt == null)
            {
                return;
            }

            // A missing attribute falls back to the current value, so a partial element overwrites
            // only the attributes it holds. An attribute that is present but malformed makes
            // double.Parse throw.
            Value.VRdc = Force.FromMeganewtons(shearResultsElt.DoubleAttributeValue("VRdc", Value.VRdc.Meganewtons));
            Value.VRdMax = Force.FromMeganewtons(shearResultsElt.DoubleAttributeValue("VRdMax", Value.VRdMax.Meganewtons));
            Value.AsTransAvailable = Area.FromSquareMeters(shearResultsElt.DoubleAttributeValue("AsTrans", Value.AsTransAvailable.SquareMeters));
            Value.AsTransMin = Area.FromSquareMeters(shearResultsElt.DoubleAttributeValue("AsTransMin", Value.AsTransMin.SquareMeters));
            Value.AsTransNeeded = Area.FromSquareMeters(shearResultsElt.DoubleAttributeValue("AsRight", Value.AsTransNeeded.SquareMeters));
            Value.IsValid = shearResultsElt.BoolAttributeValue("IsValid", Value.IsValid);
        }
    }
}
