/*
 * Adds ratio bounds to the shared search parameters, with a default maximum of 4 and minimum of
 * 0.5.
 */
namespace ScageBusinessLibrary.PreliminaryDesign;

public class InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters :
    ScageBusinessLibrary.PreliminaryDesign.AbstractCircularPreliminaryDesignResearchParameters,
    ScageBusinessLibrary.PreliminaryDesign.IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters
{
    public double MaxRatio { get; set; } = 4;
    public double MinRatio { get; set; } = 0.5;
}
