/*
 * Reads and writes a complete project file whose root is a ScageFile element. The root holds the
 * name, the read-only flag, the version, project information, the reinforced concrete calculator
 * and a list of scenarios. Unlike the other proxies, this one is the entry point: ReadXml loads
 * the root element into an XElement and passes it to the child proxies, while
 * ContinueDeserialization is refused.
 */
using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Cases;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Providers.Files;

public class ScageFileSerializer : ISerializerProxy<IScageFile>, System.Xml.Serialization.IXmlSerializable
{
    public IScageFile Value { get; set; }

    public System.Xml.Schema.XmlSchema GetSchema() => null;

    public void ReadXml(XmlReader reader)
    {
        // XNode.ReadFrom consumes the whole current node from the reader, so every later step
        // works on the in-memory element.
        XNode xelement = XNode.ReadFrom(reader);
        var scageFile = xelement as XElement;
        this.Value.ProjectInfos.Name = scageFile?.Attribute("Name")?.Value;
        this.Value.IsReadOnly = scageFile.BoolAttributeValue("IsReadOnly", this.Value.IsReadOnly);
        this.Value.ProjectInfos.GetSerializerProxy().ContinueDeserialization(scageFile);
        this.Value.ReinforcedConcreteCalculator.GetSerializerProxy().ContinueDeserialization(scageFile);

        // Each Scenario element becomes a new case from the service locator, which is filled and
        // then added to the case manager.
        var scenarios = scageFile.XPathSelectElement("Scenarios");
        if (scenarios != null)
        {
            foreach (XElement scenarioElt in scenarios.Elements("Scenario"))
            {
                var scageCase = ServiceLocator.Current.GetInstance<IScageCase>();
                scageCase.GetSerializerProxy().ContinueDeserialization(scenarioElt);
                this.Value.ProjectCaseManager.Add(scageCase);
            }
        }
    }

    public void WriteXml(XmlWriter writer)
    {
        // WriteStartDocument emits the XML declaration, so the writer must not have written
        // anything before this call.
        writer.WriteStartDocument();

        writer.WriteStartElement("ScageFile");
        writer.WriteAttributeString("Name", this.Value.ProjectInfos.Name);
        // IsReadOnly is always written as false, whatever the current flag. The Version attribute
        // is written but is not read back by ReadXml.
        writer.WriteAttributeString("IsReadOnly", false.ToString(CultureInfo.InvariantCulture));
        writer.WriteAttributeString("Version", Reflexion.GetAppVersion());

        writer.WriteStartElement("Infos");
        this.Value.ProjectInfos.GetSerializerProxy().WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement("ReinforcedConcreteCalculator");
        this.Value.ReinforcedConcreteCalculator.GetSerializerProxy().WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement("Scenarios");
        foreach (var scageCase in this.Value.ProjectCaseManager.Cases)
        {
            writer.WriteStartElement("Scenario");
            scageCase.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        writer.WriteEndElement();

        writer.WriteEndDocument();
    }

    public void ContinueDeserialization(System.Xml.Linq.XElement fromItem)
    {
        throw new NotSupportedException();
    }
}
