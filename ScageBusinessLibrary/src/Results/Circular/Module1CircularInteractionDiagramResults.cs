/*
 * Holds the module 1 interaction-diagram results, one entry per analysed diameter, in a list that
 * starts empty.
 */
using System.Collections.Generic;

namespace ScageBusinessLibrary.Results.Circular;

public class Module1CircularInteractionDiagramResults : IModule1CircularInteractionDiagramResults
{
    /// <inheritdoc />
    public List<ICircularPreliminaryDesignDiameterAnalysisResults> DiameterAnalysisResultItems { get; set; } = new();
}
