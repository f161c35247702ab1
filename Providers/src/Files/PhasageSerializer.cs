/*
 * Saves and restores a phasage: its calculation parameters, the displayed graphs, and its
 * envelopes, phases and phase sources. Each nested entity is written by its own serializer proxy
 * inside a wrapper element. Links are stored as positions or numbers: a phase points at its
 * envelope by index in the Envelopes list, and a phase source names phases by number and source
 * id. Reading therefore runs envelopes, then phases, then phase sources, so each reference
 * resolves against items already loaded. An attribute form read by ImportV1 takes the place of the
 * PhaseSources element when present.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using CommonServiceLocator;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Globalization;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Shared;

namespace Providers.Files
{
    public class PhasageSerializer : ISerializerProxy<IPhasage>, IXmlSerializable
    {
        public IPhasage Value { get; set; }
        /// <summary>
        /// Used while reading: its section type decides which bending modes each loaded phase gets,
        /// so it must be set before ContinueDeserialization whenever phases are present.
        /// </summary>
        public IScageProject Project { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            // All attributes must come before the first child element, because XmlWriter accepts
            // attributes only while the start tag is still open; the legend elements therefore
            // follow them.
            writer.WriteAttributeString("Offset", Value.PhasageParameters.Offset.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Dtop", Value.PhasageParameters.Dtop.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Dbottom", Value.PhasageParameters.Dbottom.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MaxCalculationStep", Value.PhasageParameters.MaxCalculationStep.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("ShowPhasesGraph", Value.PhasageParameters.ShowPhasesGraph.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("ShowInitialMoment", Value.PhasageParameters.ShowInitialMoment.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("LeftLegendOfGraph", Value.PhasageParameters.LeftLegendOfGraph);
            writer.WriteElementString("RightLegendOfGraph", Value.PhasageParameters.RightLegendOfGraph);

            writer.WriteStartElement("DisplayedGraphs");
            foreach (var graph in Value.DisplayedGraphs)
            {
                writer.WriteStartElement("DisplayedGraph");
                // Stored by enum name; reading parses it back with Bending as the default.
                writer.WriteAttributeString("Type", graph.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Envelopes");
            foreach (var env in Value.Envelopes)
            {
                writer.WriteStartElement("Envelope");
                // The proxy writes only attributes and children, so the Envelope wrapper is opened
                // and closed here around each call.
                env.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();


            // Built once so FindIndex can give each phase the position of its envelope in the same
            // order the Envelopes element was written.
            var envList = Value.Envelopes.ToList();

            writer.WriteStartElement("Phases");
            foreach (var phase in Value.Phases)
            {
                writer.WriteStartElement("Phase");
                // The index is that of the first envelope whose hash code equals the reference
                // envelope's, or -1 if none does; for example, a phase referencing the third
                // envelope gets EnvRefIndex="2". Phases without a reference get no attribute.
                if (phase.RefEnvelope != null) writer.WriteAttributeString("EnvRefIndex", envList.FindIndex(a => a.GetHashCode() == phase.RefEnvelope.GetHashCode()).ToString());
                phase.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("PhaseSources");
            foreach (var source in Value.PhaseSources)
            {
                writer.WriteStartElement("PhaseSource");
                source.GetSerializerProxy().WriteXml(writer);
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
            // The method is given the parent element and looks for a Phasage child; without one
            // the phasage is left unchanged.
            var phasageNode = fromItem.XPathSelectElement("Phasage");
            if (phasageNode == null)
            {
                return;
            }

            // Scalar parameters take their current values as defaults, so missing attributes keep
            // what the phasage already holds; a missing legend element likewise keeps the current
            // text.
            Value.PhasageParameters.MaxCalculationStep = UnitsNet.Length.FromMeters(phasageNode.DoubleAttributeValue("MaxCalculationStep", Value.PhasageParameters.MaxCalculationStep.Meters));
            Value.PhasageParameters.Offset = UnitsNet.Length.FromMeters(phasageNode.DoubleAttributeValue("Offset", Value.PhasageParameters.Offset.Meters));
            Value.PhasageParameters.Dtop = UnitsNet.Length.FromMeters(phasageNode.DoubleAttributeValue("Dtop", Value.PhasageParameters.Dtop.Meters));
            Value.PhasageParameters.Dbottom = UnitsNet.Length.FromMeters(phasageNode.DoubleAttributeValue("Dbottom", Value.PhasageParameters.Dbottom.Meters));
            Value.PhasageParameters.ShowInitialMoment = phasageNode.BoolAttributeValue("ShowInitialMoment", Value.PhasageParameters.ShowInitialMoment);
            Value.PhasageParameters.ShowPhasesGraph = phasageNode.BoolAttributeValue("ShowPhasesGraph", Value.PhasageParameters.ShowPhasesGraph);
            Value.PhasageParameters.LeftLegendOfGraph = phasageNode.XPathSelectElement("LeftLegendOfGraph")?.Value ?? Value.PhasageParameters.LeftLegendOfGraph;
            Value.PhasageParameters.RightLegendOfGraph = phasageNode.XPathSelectElement("RightLegendOfGraph")?.Value ?? Value.PhasageParameters.RightLegendOfGraph;

            var graphsNode = phasageNode.XPathSelectElement("DisplayedGraphs");
            // The graph list is replaced only when the element exists: an empty DisplayedGraphs
            // element yields an empty list, while a missing one keeps the current list.
            if (graphsNode != null)
            {
                Value.DisplayedGraphs.Clear();
                foreach (XElement graphNode in graphsNode.Elements("DisplayedGraph"))
                {
                    Value.DisplayedGraphs.Add(graphNode.EnumAttributeValue("Type", EnumGraph.Bending));
                }
            }

            var envelopesNode = phasageNode.XPathSelectElement("Envelopes");
            if (envelopesNode != null)
            {
                // Envelopes are appended in file order through AddEnvelope; this runs before the
                // phases so that stored EnvRefIndex values can be looked up in Value.Envelopes.
                foreach (XElement envNode in envelopesNode.Elements("Envelope"))
                {
                    IEnvelope env = ServiceLocator.Current.GetInstance<IEnvelope>();
                    env.GetSerializerProxy().ContinueDeserialization(envNode);
                    Value.AddEnvelope(env);
                }
            }
            var phasesNode = phasageNode.XPathSelectElement("Phases");
            if (phasesNode != null)
            {
                foreach (XElement phaseItem in phasesNode.Elements("Phase"))
                {
                    var phase = ServiceLocator.Current.GetInstance<IPhase>();
                    // A missing attribute gives -1, which fails the range check below, as does an
                    // index past the loaded envelopes; such a phase gets no reference envelope.
                    var envRefIndex = phaseItem.IntAttributeValue("EnvRefIndex", -1);
                    phase.GetSerializerProxy().ContinueDeserialization(phaseItem);
                    // Bending modes are filled after the phase's own data is read, with true
                    // passed only for a circular wall section.
                    phase.FillAvailableBendingModes(Project.CalculationParameters.SectionType == WallSectionType.Circular);
                    if (envRefIndex >= 0 && envRefIndex < Value.Envelopes.Count)
                    {
                        phase.RefEnvelope = Value.Envelopes[envRefIndex];
                    }
                    Value.AddPhase(phase);
                }
            }

            // When ImportV1 finds a non-empty PhasesSourceFile attribute it has already added a
            // phase source, and the PhaseSources element is not read.
            if (!ImportV1(phasageNode))
            {
                var phaseSourcesNode = phasageNode.XPathSelectElement("PhaseSources");
                if (phaseSourcesNode != null)
                {
                    foreach (XElement phaseSourceItem in phaseSourcesNode.Elements("PhaseSource"))
                    {
                        var phaseSource = ServiceLocator.Current.GetInstance<IPhaseSource>();
                        // Phasage is set before reading because the phase source serializer
                        // resolves its phase references against Value.Phases, which the loop above
                        // has just filled.
                        var phaseSourceSerializer = phaseSource.GetSerializerProxy() as PhaseSourceSerializer;
                        phaseSourceSerializer.Phasage = Value;
                        phaseSourceSerializer.ContinueDeserialization(phaseSourceItem);
                        Value.AddPhaseSource(phaseSource);
                    }
                }
            }
        }


        /// <summary>
        /// Builds one phase source, numbered 1, from attributes on the phasage element itself.
        /// PhasesSourceFile becomes the SLS file, UlsPhasesSourceFile the ULS file, KReaWall the
        /// wall choice, RefLevel the reference level and ShowKreaExcel the source type. The source
        /// is added and true returned only when PhasesSourceFile is non-empty; otherwise nothing is
        /// added and false sends the caller to the PhaseSources element.
        /// </summary>
        bool ImportV1(XElement xmlNode)
        {
            var phasesKreaFilePath = xmlNode.StringAttributeValue("PhasesSourceFile", "");
            var ulsPhasesExcelFilePath = xmlNode.StringAttributeValue("UlsPhasesSourceFile", "");
            var kreaWallChoice = xmlNode.EnumAttributeValue("KReaWall", EnumWallChoice.Wall1);
            // A missing RefLevel gives a zero level.
            var refLevel = UnitsNet.Length.FromMeters(xmlNode.DoubleAttributeValue("RefLevel", 0));
            var phaseSourceType = xmlNode.EnumAttributeValue("ShowKreaExcel", EnumPhaseSourceType.Krea);


            if (!string.IsNullOrEmpty(phasesKreaFilePath))
            {
                var source = new PhaseSource();
                source.Number = 1;
                source.PhaseSourceType = phaseSourceType;
                source.SlsSourceFile = phasesKreaFilePath;
                source.UlsSourceFile = ulsPhasesExcelFilePath;
                source.KreaWallChoice = kreaWallChoice;
                source.ExcelRefLevel = refLevel;

                Value.PhaseSources.Add(source);
                return true;
            }

            return false;
        }

    }
}
