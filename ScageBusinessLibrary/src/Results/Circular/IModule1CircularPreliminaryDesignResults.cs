/*
 * Output of the pile preliminary design: a list of analysis results, each naming its pile and
 * stating whether a solution was found.
 */
using System.Collections.Generic;

namespace ScageBusinessLibrary.Results.Circular
{
    public interface IModule1CircularPreliminaryDesignResults
    {
        #region Properties

        List<ICircularPreliminaryDesignPileAnalysisResults> PileAnalysisResultItems { get; set; }

        #endregion
    }
}
