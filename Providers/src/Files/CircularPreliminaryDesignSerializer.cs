/*
 * Saves and restores a circular preliminary design: two parameter sets and three lists of torsor
 * results, each written as a named child element. Writing and reading split the work between
 * parent and child. On writing, this class opens each wrapper element and lets the nested proxy
 * fill it. On reading, the nested parameter proxies receive the CircularPreliminaryDesign node and
 * look up their own wrapper element by name. Each torsor entry is rebuilt by resolving an object
 * from the service locator and letting that object's own proxy load it.
 */
using CommonServiceLocator;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.PreliminaryDesign;
using System;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Providers.Files
{
    public class CircularPreliminaryDesignSerializer : ISerializerProxy<ICircularPreliminaryDesign>
    {
        public ICircularPreliminaryDesign Value { get; set; }
        public System.Xml.Schema.XmlSchema? GetSchema()
        {
            return null;
        }
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("CircularPreliminaryDesignResearchParameters");
            Value.CircularPreliminaryDesignResearchParameters.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();

            // This name matches the one
            // InteractionDiagramGeneratorCircularPreliminaryDesignResearchParametersSerializer
            // selects when reading. If the two differ, that proxy returns without loading
            // anything.
            writer.WriteStartElement("InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters");
            Value.InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();

            // Each torsor gets its own Torsor element, and the torsor proxy writes its attributes
            // and a CircularTorsor child inside it. An empty list still writes an empty wrapper
            // element.
            writer.WriteStartElement("CircularTorsorPreliminaryDesignItems");
            foreach (ICircularTorsorPreliminaryDesign torsor in Value.CircularTorsorPreliminaryDesignItems)
            {
                writer.WriteStartElement("Torsor");
                torsor.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            // The ULS and SLS result lists share the item name AppliedTorsor, so only the wrapper
            // element tells them apart on load.
            writer.WriteStartElement("UlsAppliedTorsors");
            foreach (ICircularTorsorPreliminaryDesign torsor in Value.InteractionDiagramGeneratorCircularPreliminaryDesignUlsResultTorsors)
            {
                writer.WriteStartElement("AppliedTorsor");
                torsor.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("SlsAppliedTorsors");
            foreach (ICircularTorsorPreliminaryDesign torsor in Value.InteractionDiagramGeneratorCircularPreliminaryDesignSlsResultTorsors)
            {
                writer.WriteStartElement("AppliedTorsor");
                torsor.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new NotSupportedException();
        }
        public void ContinueDeserialization(XElement fromItem)
        {
            // Reading starts from a child named CircularPreliminaryDesign of fromItem, which
            // WriteXml does not write itself, so the caller must wrap the output in that element.
            // Without that child nothing is loaded and Value stays as it was.
            XElement? rootNode = fromItem.XPathSelectElement("CircularPreliminaryDesign");
            if (rootNode == null)
            {
                return;
            }

            // Both proxies get rootNode rather than their own element, because each one selects
            // its wrapper child by name.
            Value.CircularPreliminaryDesignResearchParameters.GetSerializerProxy().ContinueDeserialization(rootNode);
            Value.InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters.GetSerializerProxy().ContinueDeserialization(rootNode);
            
            XElement? torsorItems = rootNode.XPathSelectElement("CircularTorsorPreliminaryDesignItems");
            if (torsorItems != null)
            {
                // Torsor items are cleared before reading, so loading into a Value that already
                // holds items replaces the old ones with the loaded ones.
                Value.CircularTorsorPreliminaryDesignItems.Clear();
                foreach (XElement aItem in torsorItems.Elements("Torsor"))
                {
                    ICircularTorsorPreliminaryDesign torsor = ServiceLocator.Current.GetInstance<ICircularTorsorPreliminaryDesign>();
                    torsor.GetSerializerProxy().ContinueDeserialization(aItem);
                    Value.CircularTorsorPreliminaryDesignItems.Add(torsor);
                }
            }

            XElement? uls = rootNode.XPathSelectElement("UlsAppliedTorsors");
            // Unlike the torsor items above, these lists are emptied even when their section is
            // missing. A file without UlsAppliedTorsors therefore loads with no ULS results.
            Value.InteractionDiagramGeneratorCircularPreliminaryDesignUlsResultTorsors.Clear();
            if (uls != null)
            {
                foreach (XElement aItem in uls.Elements("AppliedTorsor"))
                {
                    // Each entry is resolved from the service locator and filled by its own proxy
                    // before it is appended, so the order in the file is kept.
                    ICircularTorsorPreliminaryDesign torsor = ServiceLocator.Current.GetInstance<ICircularTorsorPreliminaryDesign>();
                    torsor.GetSerializerProxy().ContinueDeserialization(aItem);
                    Value.InteractionDiagramGeneratorCircularPreliminaryDesignUlsResultTorsors.Add(torsor);
                }
            }

            XElement? sls = rootNode.XPathSelectElement("SlsAppliedTorsors");
            Value.InteractionDiagramGeneratorCircularPreliminaryDesignSlsResultTorsors.Clear();
            if (sls != null)
            {
                foreach (XElement aItem in sls.Elements("AppliedTorsor"))
                {
                    ICircularTorsorPreliminaryDesign torsor = ServiceLocator.Current.GetInstance<ICircularTorsorPreliminaryDesign>();
                    torsor.GetSerializerProxy().ContinueDeserialization(aItem);
                    Value.InteractionDiagramGeneratorCircularPreliminaryDesignSlsResultTorsors.Add(torsor);
                }
            }
        }
    }

}
