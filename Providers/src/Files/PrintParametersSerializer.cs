/*
 * Stores a set of print flags as attributes on one XML element. The flags cover general report
 * options plus three nested groups: rectangular, circular and pile preliminary design. WriteXml
 * flattens the nested groups into attributes on the same element. ContinueDeserialization reads
 * them back by the same names into Value, whose nested parameter objects must already exist.
 * Reading from an XmlReader is not supported.
 */
using ScageBusinessLibrary.Print;
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Providers.Files;

public class PrintParametersSerializer : ISerializerProxy<IPrintParameters>, IXmlSerializable
{
    /// <summary>
    /// The print parameters being saved or restored; ContinueDeserialization changes its existing
    /// properties and nested objects rather than replacing them.
    /// </summary>
    public IPrintParameters Value { get; set; }

    /// <summary>
    /// A null node is ignored, so callers can pass the result of a lookup that found nothing.
    /// Otherwise each flag is read with its current value passed as the default.
    /// </summary>
    public void ContinueDeserialization(XElement xmlNode)
    {
        if (xmlNode is null) return;
        Value.IsCaseToPrint = xmlNode.BoolAttributeValue("IsCaseToPrint", Value.IsCaseToPrint);
        //Report
        Value.GeneralData = xmlNode.BoolAttributeValue("GeneralData", Value.GeneralData);
        Value.BehavioralLaw = xmlNode.BoolAttributeValue("BehavioralLaw", Value.BehavioralLaw);
        Value.PartialFactors = xmlNode.BoolAttributeValue("PartialFactors", Value.PartialFactors);
        Value.EnvelopesList = xmlNode.BoolAttributeValue("EnvelopesList", Value.EnvelopesList);

        Value.PhaseDesignGraph = xmlNode.BoolAttributeValue("PhaseDesignGraph", Value.PhaseDesignGraph);
        Value.PhaseDesignTable = xmlNode.BoolAttributeValue("PhaseDesignTable", Value.PhaseDesignTable);
        // The nested groups share one flat set of attribute names. Each name must therefore stay
        // unique across the general, rectangular, circular and preliminary-design groups, or one
        // flag would load another's value.
        Value.RectangularPrintParameters.PhaseDesignSteelGraph = xmlNode.BoolAttributeValue("PhaseDesignSteelGraph", Value.RectangularPrintParameters.PhaseDesignSteelGraph);
        Value.RectangularPrintParameters.PhaseDesignSteelTable = xmlNode.BoolAttributeValue("PhaseDesignSteelTable", Value.RectangularPrintParameters.PhaseDesignSteelTable);
        Value.RectangularPrintParameters.CrossSectionDetails = xmlNode.BoolAttributeValue("CrossSectionDetails", Value.RectangularPrintParameters.CrossSectionDetails);
        Value.RectangularPrintParameters.Mod2Sections = xmlNode.BoolAttributeValue("Mod2Sections", Value.RectangularPrintParameters.Mod2Sections);
        Value.RectangularPrintParameters.Mod2Graphs = xmlNode.BoolAttributeValue("Mod2Graphs", Value.RectangularPrintParameters.Mod2Graphs);
        Value.RectangularPrintParameters.Mod2Elevation = xmlNode.BoolAttributeValue("Mod2Elevation", Value.RectangularPrintParameters.Mod2Elevation);
        Value.RectangularPrintParameters.CageUlsChecks = xmlNode.BoolAttributeValue("CageUlsChecks", Value.RectangularPrintParameters.CageUlsChecks);
        Value.RectangularPrintParameters.CageSlsChecks = xmlNode.BoolAttributeValue("CageSlsChecks", Value.RectangularPrintParameters.CageSlsChecks);
        // Circular flags go to CircularPrintParameters. This object is dereferenced directly, so
        // it must not be null, just like the rectangular and preliminary-design groups.
        Value.CircularPrintParameters.CageComposition = xmlNode.BoolAttributeValue("CageComposition", Value.CircularPrintParameters.CageComposition);
        Value.CircularPrintParameters.CircularElevation = xmlNode.BoolAttributeValue("CircularElevation", Value.CircularPrintParameters.CircularElevation);
        Value.CircularPrintParameters.AvailableSectionsGraphs = xmlNode.BoolAttributeValue("AvailableSectionsGraphs", Value.CircularPrintParameters.AvailableSectionsGraphs);
        Value.CircularPrintParameters.UlsResult = xmlNode.BoolAttributeValue("UlsResult", Value.CircularPrintParameters.UlsResult);
        Value.CircularPrintParameters.SlsResult = xmlNode.BoolAttributeValue("SlsResult", Value.CircularPrintParameters.SlsResult);

        // Pile preliminary design
        Value.CircularPreliminaryDesignPrintParameters.PilePreliminaryDesign = xmlNode.BoolAttributeValue("PilePreliminaryDesign", Value.CircularPreliminaryDesignPrintParameters.PilePreliminaryDesign);
        // This is the last flag read; any attribute that WriteXml writes but that is not read here
        // would be dropped when loading.
        Value.CircularPreliminaryDesignPrintParameters.InteractionDiagramGenerator = xmlNode.BoolAttributeValue("InteractionDiagramGenerator", Value.CircularPreliminaryDesignPrintParameters.InteractionDiagramGenerator);
    }

    public XmlSchema GetSchema()
    {
        return null;
    }

    /// <summary>
    /// Reading is done only through ContinueDeserialization, so this method always throws.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Writes only attributes, so the caller must have started the element and must not yet have
    /// written any child content into it.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
        // bool.ToString produces "True" or "False", and ContinueDeserialization looks these values
        // up under the same attribute names.
        writer.WriteAttributeString("IsCaseToPrint", Value.IsCaseToPrint.ToString());
        //Report
        writer.WriteAttributeString("GeneralData", Value.GeneralData.ToString());
        writer.WriteAttributeString("BehavioralLaw", Value.BehavioralLaw.ToString());
        writer.WriteAttributeString("PartialFactors", Value.PartialFactors.ToString());
        writer.WriteAttributeString("EnvelopesList", Value.EnvelopesList.ToString());

        writer.WriteAttributeString("PhaseDesignGraph", Value.PhaseDesignGraph.ToString());
        writer.WriteAttributeString("PhaseDesignTable", Value.PhaseDesignTable.ToString());
        // The rectangular group's flags are written flat on this element, with no wrapper, under
        // the names ContinueDeserialization reads.
        writer.WriteAttributeString("PhaseDesignSteelGraph", Value.RectangularPrintParameters.PhaseDesignSteelGraph.ToString());
        writer.WriteAttributeString("PhaseDesignSteelTable", Value.RectangularPrintParameters.PhaseDesignSteelTable.ToString());
        writer.WriteAttributeString("CrossSectionDetails", Value.RectangularPrintParameters.CrossSectionDetails.ToString());
        writer.WriteAttributeString("Mod2Sections", Value.RectangularPrintParameters.Mod2Sections.ToString());
        writer.WriteAttributeString("Mod2Graphs", Value.RectangularPrintParameters.Mod2Graphs.ToString());
        writer.WriteAttributeString("Mod2Elevation", Value.RectangularPrintParameters.Mod2Elevation.ToString());
        writer.WriteAttributeString("CageUlsChecks", Value.RectangularPrintParameters.CageUlsChecks.ToString());
        writer.WriteAttributeString("CageSlsChecks", Value.RectangularPrintParameters.CageSlsChecks.ToString());
        writer.WriteAttributeString("CageComposition", Value.CircularPrintParameters.CageComposition.ToString());
        writer.WriteAttributeString("CircularElevation", Value.CircularPrintParameters.CircularElevation.ToString());
        writer.WriteAttributeString("AvailableSectionsGraphs", Value.CircularPrintParameters.AvailableSectionsGraphs.ToString());
        writer.WriteAttributeString("UlsResult", Value.CircularPrintParameters.UlsResult.ToString());
        writer.WriteAttributeString("SlsResult", Value.CircularPrintParameters.SlsResult.ToString());

        // Pile preliminary design
        writer.WriteAttributeString("PilePreliminaryDesign", Value.CircularPreliminaryDesignPrintParameters.PilePreliminaryDesign.ToString());
        // Attribute order has no effect on reading, because each name is looked up on its own.
        writer.WriteAttributeString("InteractionDiagramGenerator", Value.CircularPreliminaryDesignPrintParameters.InteractionDiagramGenerator.ToString());
    }
}
