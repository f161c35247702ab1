/*
 * Shared search inputs for circular preliminary design: the candidate diameters, how many steel
 * ratio values to try, the steel distance from the edge, the allowed SLS steel stress, and how the
 * longitudinal ratio bounds are expressed.
 */
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.PreliminaryDesign
{
    public interface IAbstractCircularPreliminaryDesignResearchParameters
    {
        #region Properties

        List<IDiameter> DiameterItems { get; set; }

        int RatioSteelNumberOfValues { get; set; }

        Length SteelPositionFromEdge { get; set; }

        Pressure SteelSlsAllowedStress { get; set; }

        EnumSteelRatioType MaximumLongitudinalSteelRatioType { get; set; }

        EnumSteelRatioType MinimumLongitudinalSteelRatioType { get; set; }

        #endregion
    }
}
