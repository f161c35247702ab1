/*
 * Writes the section type and project type as attributes and nests the rectangular and circular
 * section geometry in child elements of their own, handing each to that geometry's serializer
 * proxy. Reading finds the "CalculationParameters" child, restores the two enums and then lets the
 * two geometry proxies read in the same order. Value and both geometry objects must exist before
 * either direction is used.
 */
using Providers.Files;
using ScageBusinessLibrary.CalcParameters;
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Providers.Files
{
    public class CalculationParametersSerializer : ISerializerProxy<ICalculationParameters>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void WriteXml(XmlWriter writer)
        {

            // Enum ToString writes the member name, which is the form EnumAttributeValue parses
            // back on reading.
            writer.WriteAttributeString("SectionType", Value.SectionType.ToString());
            writer.WriteAttributeString("ProjectType", Value.ProjectType.ToString());
            // Each geometry proxy writes into the writer's current element, so it is wrapped in
            // its own start and end element to keep the rectangular and circular output apart.
            writer.WriteStartElement("RectangularSectionGeometry");
            Value.RectangularSectionGeometry.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteStartElement("CircularSectionGeometry");
            Value.CircularSectionGeometry.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
        }

        public ICalculationParameters Value { get; set; }

        public void ContinueDeserialization(XElement fromItem)
        {


            var csObj = fromItem.XPathSelectElement("CalculationParameters");

            if (csObj == null)
                return;
            // A missing SectionType attribute keeps the current section type.
            Value.SectionType = csObj.EnumAttributeValue<WallSectionType>("SectionType", Value.SectionType);
            // Unlike SectionType, a missing ProjectType falls back to DetailedDesign, not to the
            // current value.
            Value.ProjectType = csObj.EnumAttributeValue<ProjectType>("ProjectType", ProjectType.DetailedDesign);

            // Both proxies receive the whole CalculationParameters element, not the child elements
            // that WriteXml creates, so each must locate its own data inside it.
            Value.RectangularSectionGeometry.GetSerializerProxy().ContinueDeserialization(csObj);
            Value.CircularSectionGeometry.GetSerializerProxy().ContinueDeserialization(csObj);
        }
    }
}
