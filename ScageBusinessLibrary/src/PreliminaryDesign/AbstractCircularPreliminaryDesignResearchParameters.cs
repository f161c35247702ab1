/*
 * Shared search parameters for circular pile preliminary design: steel ratio types, candidate
 * diameters and steel defaults. Each instance starts with its own list of five diameters from 0.5
 * to 1.2 m, steel 0.12 m from the edge, eight ratio values and an allowed SLS steel stress of 400
 * MPa.
 */
namespace ScageBusinessLibrary.PreliminaryDesign;

public class AbstractCircularPreliminaryDesignResearchParameters
    : ScageBusinessLibrary.PreliminaryDesign.IAbstractCircularPreliminaryDesignResearchParameters
{
    public EnumSteelRatioType MaximumLongitudinalSteelRatioType { get; set; }

    public EnumSteelRatioType MinimumLongitudinalSteelRatioType { get; set; }

    /// <summary>
    /// The initializer runs once per instance, so two parameter objects share this list only if one
    /// is assigned to the other.
    /// </summary>
    public System.Collections.Generic.List<ScageBusinessLibrary.PreliminaryDesign.IDiameter>
        DiameterItems { get; set; } =
        new()
        {
            new ScageBusinessLibrary.PreliminaryDesign.Diameter
            {
                Value = UnitsNet.Length.FromMeters(0.5)
            },
            new ScageBusinessLibrary.PreliminaryDesign.Diameter
            {
                Value = UnitsNet.Length.FromMeters(0.6)
            },
            new ScageBusinessLibrary.PreliminaryDesign.Diameter
            {
                Value = UnitsNet.Length.FromMeters(0.8)
            },
            new ScageBusinessLibrary.PreliminaryDesign.Diameter
            {
                Value = UnitsNet.Length.FromMeters(1)
            },
            new ScageBusinessLibrary.PreliminaryDesign.Diameter
            {
                Value = UnitsNet.Length.FromMeters(1.2)
            }
        };

    public UnitsNet.Length SteelPositionFromEdge { get; set; } = UnitsNet.Length.FromMeters(0.12);


    public int RatioSteelNumberOfValues { get; set; } = 8;

    public UnitsNet.Pressure SteelSlsAllowedStress { get; set; }
        = UnitsNet.Pressure.FromMegapascals(400);
}
