/*
 * Output of the interaction diagram generator: a list of analysis results, one per diameter, each
 * holding diagrams for each steel ratio.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Loads;

namespace ScageBusinessLibrary.Results.Circular
{
    public interface IModule1CircularInteractionDiagramResults
    {
        List<ICircularPreliminaryDesignDiameterAnalysisResults> DiameterAnalysisResultItems { get; set; }
    }
}
