/*
 * Saves and restores one phase source: its type, the Krea and Excel source files with the wall
 * choice, pile spacing and reference level, two nested Foxta configurations for ULS and SLS, and
 * the phases it uses. Phases are written as Number and PhaseSourceId pairs and resolved on reading
 * against the phases of the owning phasage. Phasage must therefore be set and already hold its
 * phases before ContinueDeserialization is called.
 */
using ScageBusinessLibrary.Phasage;
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using CommonServiceLocator;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Shared;

namespace Providers.Files
{
    public class PhaseSourceSerializer : ISerializerProxy<IPhaseSource>, IXmlSerializable
    {
        public IPhaseSource Value { get; set; }

        /// <summary>
        /// The owning phasage is read only in ContinueDeserialization, to turn stored phase numbers
        /// back into phase objects.
        /// </summary>
        public IPhasage Phasage { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("PhaseSourceType", Value.PhaseSourceType.ToString());

            writer.WriteAttributeString("KreaPhaseSourceFile", Value.KreaPhaseSourceFile.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("KreaWallChoice", Value.KreaWallChoice.ToString());
            writer.WriteAttributeString("PileSpacing", Value.PileSpacing.Meters.ToString(CultureInfo.InvariantCulture));

            writer.WriteAttributeString("ExcelUlsPhaseSourceFile", Value.ExcelUlsPhaseSourceFile.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("ExcelSlsPhaseSourceFile", Value.ExcelSlsPhaseSourceFile.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("ExcelRefLevel", Value.ExcelRefLevel.Meters.ToString(CultureInfo.InvariantCulture));
            
            writer.WriteStartElement("FoxtaUlsConfig");
            // The Foxta configurations are existing objects on Value. Each is written by its own
            // proxy inside its wrapper element and, when that element is present, read back into
            // the same object.
            Value.FoxtaUlsConfig.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement("FoxtaSlsConfig");
            Value.FoxtaSlsConfig.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement("Phases");
            foreach (var phase in Value.PhasesRef)
            {
                writer.WriteStartElement("Phase");
                writer.WriteAttributeString("Number", phase.Number.ToString());
                writer.WriteAttributeString("PhaseSourceId", phase.PhaseSourceId);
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
            // Each attribute falls back to the current value, so a source saved without, for
            // instance, PileSpacing keeps its present spacing.
            Value.PhaseSourceType = fromItem.EnumAttributeValue("PhaseSourceType", Value.PhaseSourceType);
            Value.KreaPhaseSourceFile = fromItem.StringAttributeValue("KreaPhaseSourceFile", Value.KreaPhaseSourceFile);
            Value.KreaWallChoice = fromItem.EnumAttributeValue("KreaWallChoice", Value.KreaWallChoice);
            Value.PileSpacing = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("PileSpacing", Value.PileSpacing.Meters));
            Value.ExcelUlsPhaseSourceFile = fromItem.StringAttributeValue("ExcelUlsPhaseSourceFile", Value.ExcelUlsPhaseSourceFile);
            Value.ExcelSlsPhaseSourceFile = fromItem.StringAttributeValue("ExcelSlsPhaseSourceFile", Value.ExcelSlsPhaseSourceFile);
            Value.ExcelRefLevel = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("ExcelRefLevel", Value.ExcelRefLevel.Meters));


            XElement node = fromItem.XPathSelectElement("FoxtaUlsConfig");
            if (node != null)
            {
                Value.FoxtaUlsConfig.GetSerializerProxy().ContinueDeserialization(node);
            }
            node = fromItem.XPathSelectElement("FoxtaSlsConfig");
            if (node != null)
            {
                Value.FoxtaSlsConfig.GetSerializerProxy().ContinueDeserialization(node);
            }

            int phaseNumber;
            string phaseSourceId;
            var phasesList = fromItem.XPathSelectElement("Phases");
            if (phasesList != null)
            {
                // A Phases element, even an empty one, replaces the whole reference list; an empty
                // one leaves the source with no phases.
                Value.PhasesRef.Clear();
                foreach (var phaseItem in phasesList.Elements("Phase"))
                {
                    phaseNumber = phaseItem.IntAttributeValue("Number", 0);
                    phaseSourceId = phaseItem.StringAttributeValue("PhaseSourceId", "");
                    // Entries numbered above the phase count are skipped: with 3 phases, Number 4
                    // is ignored while 1 to 3 pass. A passing entry takes the first phase with the
                    // same number and source id, and First throws InvalidOperationException if
                    // none matches.
                    if (phaseNumber < Phasage.Phases.Count + 1)
                    {
                        Value.PhasesRef.Add(Phasage.Phases.First(x =>
                            x.Number == phaseNumber && x.PhaseSourceId == phaseSourceId));
                    }
                }
            }
            //Si la liste est nulle, les phases non ajoutées seront sélectionnées par défaut
            else
            {
                // The list is not cleared here, so these phases are appended to whatever PhasesRef
                // already holds.
                foreach (var phase in Phasage.Phases)
                {
                    Value.PhasesRef.Add(phase);
                }
            }
        }


    }

}
