/*
 * Converts a phase to and from XML. Its scalar properties become attributes of the element the
 * caller has opened, and its load sections and optional results become child lists. Each child
 * item writes and reads its own content through its serializer proxy, so this class only lays out
 * the wrapper elements. Reading goes through ContinueDeserialization on an already loaded
 * XElement. That method creates child objects through the service locator and appends them to the
 * collections of the phase held in Value; ReadXml is not supported.
 */
using CommonServiceLocator;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Circular;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Providers.Files
{
    public class PhaseSerializer : ISerializerProxy<IPhase>, IXmlSerializable
    {
        public IPhase Value { get; set; }
        public XmlSchema GetSchema()
        {
            return null;
        }
        /// <summary>
        /// Attributes are written first because an XmlWriter can only add attributes to the open
        /// element before any child content is written.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Name", Value.Name);
            writer.WriteAttributeString("CombinaisonNumber", Value.CombinaisonNumber.ToString());
            writer.WriteAttributeString("Number", Value.Number.ToString());
            writer.WriteAttributeString("PhaseSourceId", Value.PhaseSourceId);
            writer.WriteAttributeString("BendingMode", Value.BendingMode.ToString());
            writer.WriteAttributeString("FrontSide", Value.FrontSide.ToString());

            //Sollicitations
            writer.WriteStartElement("LoadsSections");
            // Each section gets its own wrapper element, and the item's proxy then writes its
            // attributes and children inside it. An empty collection still produces an empty
            // LoadsSections element.
            foreach (var item in Value.LoadsSection)
            {
                writer.WriteStartElement("LoadsSection");
                item.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            // Sollicitations circulaires
            writer.WriteStartElement("CircularLoadsSections");
            foreach (var item in Value.CircularLoadsSection)
            {
                writer.WriteStartElement("CircularLoadsSection");
                item.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            //Results
            if (Value.PhaseResult is not null)
            {
                // Results are written only when present. On reading, a missing results element
                // leaves PhaseResult as it was, so a null result is not turned into an empty one.
                writer.WriteStartElement("LoadsSectionsResults");
                foreach (var item in Value.PhaseResult.LoadResults)
                {
                    writer.WriteStartElement("LoadsSectionResult");
                    item.GetSerializerProxy().WriteXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            if (Value.CircularPhaseResult is not null)
            {
                writer.WriteStartElement("CircularLoadsSectionsResults");
                foreach (var item in Value.CircularPhaseResult.LoadResults)
                {
                    writer.WriteStartElement("CircularLoadsSectionResult");
                    item.GetSerializerProxy().WriteXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

        }
        /// <summary>
        /// Phases are read only through ContinueDeserialization from an XElement; this reader-based
        /// method always throws.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Scalar attributes are read first, each with the current property value passed as the
        /// default. Each child list is then rebuilt one element at a time.
        /// </summary>
        public void ContinueDeserialization(XElement fromItem)
        {
            //Phase's variables
            Value.Name = fromItem.StringAttributeValue("Name", Value.Name);
            Value.CombinaisonNumber = fromItem.IntAttributeValue("CombinaisonNumber", Value.CombinaisonNumber);
            Value.Number = fromItem.IntAttributeValue("Number", Value.Number);
            Value.PhaseSourceId = fromItem.StringAttributeValue("PhaseSourceId", Value.PhaseSourceId);
            Value.BendingMode = fromItem.EnumAttributeValue<EnumBendingMode>("BendingMode", Value.BendingMode);
            Value.FrontSide = fromItem.EnumAttributeValue<ScageBusinessLibrary.Shared.EnumSide>("FrontSide", Value.FrontSide);

            //LoadSections
            XElement phasesNode = fromItem.XPathSelectElement("LoadsSections");
            if (phasesNode != null)
            {
                foreach (var item in phasesNode.Elements("LoadsSection"))
                {
                    // A new instance is resolved from the service locator for each element, so the
                    // container must have ILoadsSection registered. The instance fills itself from
                    // its element before it is added.
                    ILoadsSection loadsSection = ServiceLocator.Current.GetInstance<ILoadsSection>();
                    loadsSection.GetSerializerProxy().ContinueDeserialization(item);
                    // Items are appended rather than replacing existing ones, so running this
                    // twice on the same phase doubles its sections.
                    Value.LoadsSection.Add(loadsSection);
                }
            }

            //Circular LoadsSection
            XElement circularLoadNode = fromItem.XPathSelectElement("CircularLoadsSections");

            if (circularLoadNode != null)
            {
                foreach (var item in circularLoadNode.Elements("CircularLoadsSection"))
                {
                    ICircularLoadsSection circularLoadsSection = ServiceLocator.Current.GetInstance<ICircularLoadsSection>();
                    circularLoadsSection.GetSerializerProxy().ContinueDeserialization(item);
                    Value.CircularLoadsSection.Add(circularLoadsSection);
                }
            }
            // chargement des résultats de sollicitations (wk, epsm, K1 & Co.)
            XElement sectionResultNode = fromItem.XPathSelectElement("LoadsSectionsResults");
            if (sectionResultNode != null)
            {
                // A new PhaseResult, given the phase itself, is created only when the results
                // element exists, and it replaces any result already on the phase.
                Value.PhaseResult = new PhaseResult(Value);
                foreach (var item in sectionResultNode.Elements("LoadsSectionResult"))
                {
                    ILoadsSectionResults loadResutls = ServiceLocator.Current.GetInstance<ILoadsSectionResults>();
                    loadResutls.GetSerializerProxy().ContinueDeserialization(item);
                    Value.PhaseResult.LoadResults.Add(loadResutls);
                }
            }

            // chargement des résultats des angles et rebars associés par sollicitations
            XElement circularSectionResultNode = fromItem.XPathSelectElement("CircularLoadsSectionsResults");
            if (circularSectionResultNode != null)
            {
                // Unlike PhaseResult, the circular result is built without a reference to the
                // phase, then filled with one resolved item per element.
                Value.CircularPhaseResult = new CircularPhaseResult();
                foreach (var item in circularSectionResultNode.Elements("CircularLoadsSectionResult"))
                {
                    ICircularLoadSectionResult circularLoadResutls = ServiceLocator.Current.GetInstance<ICircularLoadSectionResult>();
                    circularLoadResutls.GetSerializerProxy().ContinueDeserialization(item);
                    Value.CircularPhaseResult.LoadResults.Add(circularLoadResutls);
                }
            }
        }
    }
}
