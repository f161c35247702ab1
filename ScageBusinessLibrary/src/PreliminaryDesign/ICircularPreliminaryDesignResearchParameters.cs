/*
 * Adds explicit longitudinal ratio bounds as plain doubles to the shared circular search inputs,
 * plus a minimum transversal ratio with its own ratio type.
 */
namespace ScageBusinessLibrary.PreliminaryDesign
{
    public interface ICircularPreliminaryDesignResearchParameters : IAbstractCircularPreliminaryDesignResearchParameters
    {
        #region Properties

        double LongitudinalRatioSteelMax { get; set; }

        double LongitudinalRatioSteelMin { get; set; }

        EnumSteelRatioType MinimumTransversalSteelRatioType { get; set; }

        double TransversalRatioMin { get; set; }

        #endregion
    }
}
