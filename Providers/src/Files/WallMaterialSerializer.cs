/*
 * Writes a wall material (its standard annex, concrete, concrete design parameters, steel and the
 * partial factor sets) and restores it onto an existing IWallMaterial. On writing, the concrete,
 * the design parameters and the steel go to their own serializer proxies inside named wrapper
 * elements. Each partial factor set becomes an element named after its key, carrying GammaC,
 * GammaS and AlphaE attributes. On restoring, it finds a WallMaterial child, hands that element to
 * the same three proxies, and passes the PartialFactors element to XmlHelpers.ReadPartialFactors.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;

namespace Providers.Files
{
    public class WallMaterialSerializer : ISerializerProxy<IWallMaterial>, IXmlSerializable
    {
        public IWallMaterial Value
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
            // The annex attribute must come before the child elements, because XmlWriter rejects
            // attributes once content has been written.
            writer.WriteAttributeString("StandardAnnex", Value.StandardAnnex.ToString());
            writer.WriteStartElement("ReinforcedConcrete");
            Value.Concrete.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteStartElement("ConcreteDesignParameters");
            Value.ConcreteDesignParameters.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteStartElement("Steel");
            Value.Steel.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteStartElement("PartialFactors");
            foreach (var pf in Value.PartialFactors)
            {
                // Each element name is the key's text, which is the name ReadPartialFactorsPair
                // later searches for, so the two must stay in step.
                writer.WriteStartElement(pf.Key.ToString());
                writer.WriteAttributeString("GammaC", pf.Value.GammaC.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("GammaS", pf.Value.GammaS.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("AlphaE", pf.Value.AlphaE.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            var elt = fromItem.XPathSelectElement("WallMaterial");

            if (elt == null)
            {
                return;
            }

            // The annex attribute sits on the WallMaterial element it was written on; an
            // unparsable or absent value keeps the current annex.
            Value.StandardAnnex = elt.EnumAttributeValue("StandardAnnex", Value.StandardAnnex);
            // Each proxy receives the WallMaterial element itself, not the wrapper element that
            // WriteXml put around its output.
            Value.ConcreteDesignParameters.GetSerializerProxy().ContinueDeserialization(elt);
            Value.Concrete.GetSerializerProxy().ContinueDeserialization(elt);
            Value.Steel.GetSerializerProxy().ContinueDeserialization(elt);

            var factorsElt = elt.XPathSelectElement("PartialFactors");

            // Without a PartialFactors element, the current factor sets stay unchanged.
            if (factorsElt == null)
            {
                return;
            }

            XmlHelpers.ReadPartialFactors(Value.PartialFactors, factorsElt);
        }
    }
}
