/*
 * Writes a case's name, description and favourite flag as attributes, then nests the project under
 * "Datas" and the print parameters under "PrintParameters" by handing the same writer to their own
 * proxies. ContinueDeserialization reads that layout back in the same order.
 */
using System.Xml.XPath;

namespace Providers.Files
{
    public class ScageScenarioSerializer : ISerializerProxy<ScageBusinessLibrary.Cases.IScageCase>
    {
        public ScageBusinessLibrary.Cases.IScageCase Value { get; set; }


        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("Name", this.Value.Name);
            writer.WriteAttributeString("Description", this.Value.Description);
            // bool.ToString writes "True" or "False".
            writer.WriteAttributeString("IsFavorite", this.Value.IsFavorite.ToString());

            writer.WriteStartElement("Datas");
            this.Value.ScageProject.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement("PrintParameters");
            this.Value.PrintParameters.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
        }

        public void ReadXml(System.Xml.XmlReader reader) => throw new System.NotSupportedException();

        public void ContinueDeserialization(System.Xml.Linq.XElement fromItem)
        {
            // Unlike IsFavorite, a missing Name or Description does not keep its current value but
            // is replaced by the default given here.
            this.Value.Name = fromItem.StringAttributeValue("Name", "");
            this.Value.Description = fromItem.StringAttributeValue("Description", "");
            this.Value.IsFavorite = fromItem.BoolAttributeValue("IsFavorite", this.Value.IsFavorite);

            var xFile = fromItem.XPathSelectElement("Datas");
            // Without a Datas element the method returns before the print parameters are read, so
            // those keep their current values.
            if (xFile == null) return;
            this.Value.ScageProject.GetSerializerProxy().ContinueDeserialization(xFile);

            xFile = fromItem.XPathSelectElement("PrintParameters");
            this.Value.PrintParameters.GetSerializerProxy().ContinueDeserialization(xFile);
        }
    }
}
