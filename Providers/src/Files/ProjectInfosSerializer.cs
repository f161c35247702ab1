/*
 * Saves and restores project information. Scalar values are stored as attributes, the project file
 * path as an element, and the source file paths as a list of Path elements. WriteXml writes into
 * whatever element the caller opened. ContinueDeserialization, however, looks for an Infos child
 * of the node it is given, so the caller must wrap the written content in an Infos element.
 */
using ScageBusinessLibrary.Options;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Providers.Files
{
    public class ProjectInfosSerializer : ISerializerProxy<IProjectInfos>, IXmlSerializable
    {
        public IProjectInfos Value { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("CalculationSection", Value.CalculationSection);
            writer.WriteAttributeString("Source", Value.ProgramSource.ToString());
            writer.WriteAttributeString("UnitSystem", Value.UnitSystem.ToString());
            writer.WriteAttributeString("LandMark", Value.LandMark.ToString());
            writer.WriteAttributeString("PersonnalizedLandmark", Value.PersonnalizedLandmark);
            // Invariant culture writes the coefficient with a dot as the decimal separator,
            // whatever the machine's locale.
            writer.WriteAttributeString("WkMaxCoefficient", Value.WkMaxCoefficient.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("EnableCrackOpening", Value.EnableCrackOpening.ToString(CultureInfo.InvariantCulture));

            // The path is written as an element rather than an attribute, after all attributes,
            // because an XmlWriter accepts no attributes once element content has begun.
            writer.WriteElementString("ProjectFilePath", Value.ProjectFilePath);

            writer.WriteStartElement("SourceFilesPath");
            foreach (string sf in Value.SourceFilesPath)
            {
                writer.WriteElementString("Path", sf);
            }
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// If there is no Infos child, Value is left untouched.
        /// </summary>
        public void ContinueDeserialization(XElement fromItem)
        {
            XElement infosNode = fromItem.XPathSelectElement("Infos");
            if (infosNode is null) return;
            Value.CalculationSection = infosNode.StringAttributeValue("CalculationSection", Value.CalculationSection);
            Value.ProgramSource = infosNode.EnumAttributeValue("Source", Value.ProgramSource);
            Value.UnitSystem = infosNode.EnumAttributeValue("UnitSystem", Value.UnitSystem);
            Value.LandMark = infosNode.EnumAttributeValue("LandMark", Value.LandMark);
            Value.PersonnalizedLandmark = infosNode.StringAttributeValue("PersonnalizedLandmark", Value.PersonnalizedLandmark);
            Value.ProjectFilePath = infosNode.XPathSelectElement("ProjectFilePath")?.Value ?? Value.ProjectFilePath;

            Value.WkMaxCoefficient = infosNode.DoubleAttributeValue("WkMaxCoefficient", Value.WkMaxCoefficient);
            Value.EnableCrackOpening = (infosNode.BoolAttributeValue("EnableCrackOpening", Value.EnableCrackOpening));

            // Without a SourceFilesPath element the method stops here. Otherwise the paths are
            // appended to the existing list rather than replacing it.
            if (infosNode.XPathSelectElement("SourceFilesPath") is not { } xElement)
            {
                return;
            }

            foreach (XElement sf in xElement.Elements("Path"))
            {
                Value.SourceFilesPath.Add(sf.Value);
            }
        }
    }
}
