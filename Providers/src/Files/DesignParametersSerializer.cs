/*
 * Serializes a rectangular design-parameter set. Its own scalars become attributes, and three
 * owned sub-objects each go into a named child element whose content is written by that
 * sub-object's own serializer proxy. Reading reverses this: it sets the scalars from attributes,
 * then hands each matching child element to the sub-object's proxy through
 * ContinueDeserialization. Everything is updated in place on Value.
 */
using System;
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
    public class DesignParametersSerializer : ISerializerProxy<IRectangularDesignParameters>, IXmlSerializable
    {
        #region Implementation IXmlSerializable
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            // The situations are enums and are written by name. EnumAttributeValue parses those
            // names on reading, so renaming an enum member breaks older files.
            writer.WriteAttributeString("Number", Value.Number.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("UlsSituation", Value.UlsSituation.ToString());
            writer.WriteAttributeString("SlsSituation", Value.SlsSituation.ToString());
            // D1 holds the bottom steel position and D2 the top one, both in metres. A depth of 5
            // cm is written as "0.05".
            writer.WriteAttributeString("D1", Value.SteelPositionModule1.Dbottom.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("D2", Value.SteelPositionModule1.Dtop.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("SlsSigLeft", Value.SlsSigmaLeft.Megapascals.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("SlsSigRight", Value.SlsSigmaRight.Megapascals.ToString(CultureInfo.InvariantCulture));
            //LoadsSection
            writer.WriteStartElement("LoadSection");
            Value.LoadSection.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
            //Steel Sections
            writer.WriteStartElement("PracticalSteelSections");
            Value.PracticalSteelSectionsSet.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
            //CrackOpeningInputParameters
            writer.WriteStartElement("CrackOpeningInputParameters");
            Value.CrackOpeningInputParameters.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            // Each attribute falls back to the current value when it is missing.
            Value.Number = fromItem.IntAttributeValue("Number", Value.Number);
            Value.UlsSituation = fromItem.EnumAttributeValue("UlsSituation", Value.UlsSituation);
            Value.SlsSituation = fromItem.EnumAttributeValue("SlsSituation", Value.SlsSituation);
            Value.SteelPositionModule1.Dbottom = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("D1", Value.SteelPositionModule1.Dbottom.Meters));
            Value.SteelPositionModule1.Dtop = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("D2", Value.SteelPositionModule1.Dtop.Meters));
            Value.SlsSigmaLeft = UnitsNet.Pressure.FromMegapascals(fromItem.DoubleAttributeValue("SlsSigLeft", Value.SlsSigmaLeft.Megapascals));
            Value.SlsSigmaRight = UnitsNet.Pressure.FromMegapascals(fromItem.DoubleAttributeValue("SlsSigRight", Value.SlsSigmaRight.Megapascals));
            // When a child element is absent, the corresponding sub-object is left untouched. The
            // child element itself, and not fromItem, is passed down, because the nested proxies
            // read their attributes directly from the element they receive.
            var item = fromItem.XPathSelectElement("LoadSection");
            if (item != null)
                Value.LoadSection.GetSerializerProxy().ContinueDeserialization(item);
            item = fromItem.XPathSelectElement("PracticalSteelSections");
            if (item != null)
                Value.PracticalSteelSectionsSet.GetSerializerProxy().ContinueDeserialization(item);
            item = fromItem.XPathSelectElement("CrackOpeningInputParameters");
            if (item != null)
                Value.CrackOpeningInputParameters.GetSerializerProxy().ContinueDeserialization(item);
        }
        #endregion

        #region Implementation ISerializerProxy
        public IRectangularDesignParameters Value { get; set; } 
        #endregion
    }
}
