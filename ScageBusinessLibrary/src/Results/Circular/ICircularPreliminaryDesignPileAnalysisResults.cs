/*
 * Outcome of the preliminary design for one named pile. It records whether a solution exists, the
 * minimum diameter and the longitudinal and transversal steel quantities. It also holds the
 * resultant torsors for each of the four load combinations, next to the inherited interaction
 * diagrams.
 */
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular
{
    public interface ICircularPreliminaryDesignPileAnalysisResults :IAbstractCircularPreliminaryDesignAnalysisResults
    {
        #region Properties

        string PileName { get; set; }

        bool IsThereASolution { get; set; }

        Length MinimumDiameter { get; set; }
        
        double LongitudinalMinimumSteelRatio { get; set; }  // It is automatically calc regarding the necessary RATIO, calc after

        Area LongitudinalMinimumSteelSection { get; set; }

        Area TransversalSteelSection { get; set; }

        List<IAppliedTorsor> UlsPersistentResultantTorsorItems { get; set; }

        List<IAppliedTorsor> UlsAccidentalResultantTorsorItems { get; set; }
        
        List<IAppliedTorsor> SlsFrequentResultantTorsorItems { get; set; }

        List<IAppliedTorsor> SlsQuasiPermanentResultantTorsorItems { get; set; }
        
        #endregion
    }
}
