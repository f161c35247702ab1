/*
 * Interaction diagrams computed for a single steel ratio, inheriting the four load-combination
 * diagrams.
 */
namespace ScageBusinessLibrary.Results.Circular
{
    public interface ICircularPreliminaryDesignSteelRatioAnalysisResults :IAbstractCircularPreliminaryDesignAnalysisResults
    {
        #region Properties

            double SteelRatio { get; set; }
        
        #endregion
    }
}
