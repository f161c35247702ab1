/*
 * Adds a minimum transversal steel ratio type and three ratio limits to the shared search
 * parameters; the limits start as NaN, so any comparison with them is false until they are set.
 */
namespace ScageBusinessLibrary.PreliminaryDesign;

public class CircularPreliminaryDesignResearchParameters :
    ScageBusinessLibrary.PreliminaryDesign.AbstractCircularPreliminaryDesignResearchParameters,
    ScageBusinessLibrary.PreliminaryDesign.ICircularPreliminaryDesignResearchParameters
{
    public EnumSteelRatioType MinimumTransversalSteelRatioType { get; set; }


    public double LongitudinalRatioSteelMax { get; set; } = double.NaN;

    public double LongitudinalRatioSteelMin { get; set; } = double.NaN;
    public double TransversalRatioMin { get; set; } = double.NaN;
}
