/*
 * Adds a MinRatio to MaxRatio range of steel ratios to the shared circular search inputs, for
 * interaction diagram generation.
 */
namespace ScageBusinessLibrary.PreliminaryDesign
{
    public interface IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters : IAbstractCircularPreliminaryDesignResearchParameters
    {
        #region Properties

        double MaxRatio { get; set; }

        double MinRatio { get; set; }

        #endregion
    }
}
