/*
 * Preliminary design results for one steel ratio, adding that ratio to the inherited interaction
 * diagrams.
 */
namespace ScageBusinessLibrary.Results.Circular;

public class CircularPreliminaryDesignSteelRatioAnalysisResults : AbstractCircularPreliminaryDesignAnalysisResults,
    ICircularPreliminaryDesignSteelRatioAnalysisResults
{
    /// <inheritdoc />
    public double SteelRatio { get; set; }
}
