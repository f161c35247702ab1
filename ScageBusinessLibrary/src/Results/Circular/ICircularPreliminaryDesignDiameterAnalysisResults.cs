/*
 * Groups the steel ratio analyses run for one diameter; each ratio carries its own four
 * interaction diagrams.
 */
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular
{
    public interface ICircularPreliminaryDesignDiameterAnalysisResults
    {
        #region Properties

        Length Diameter { get; set; }

        List<ICircularPreliminaryDesignSteelRatioAnalysisResults> SteelRatioAnalysisResults { get; set; }

        #endregion
    }
}
