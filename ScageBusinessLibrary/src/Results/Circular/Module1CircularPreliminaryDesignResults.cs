/*
 * Holds the module 1 preliminary design results, one entry per analysed pile, in a list that
 * starts empty.
 */
using System.Collections.Generic;

namespace ScageBusinessLibrary.Results.Circular;

public class Module1CircularPreliminaryDesignResults : IModule1CircularPreliminaryDesignResults
{
    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public List<ICircularPreliminaryDesignPileAnalysisResults> PileAnalysisResultItems { get; set; } = new();
}
