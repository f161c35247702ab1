using ScageBusinessLibrary.CircularCage;
using System.Collections.Generic;
using UnitsNet;
using static System.Math;

namespace KernelReinforcedConcrete.Circular.Shared;

/// <summary>
/// Describes circular reinforcement either as discrete positioned bars or as a continuous ring with
/// a linear density.
/// </summary>
public class CircularSteelReinforcementDescription : ICircularSteelReinforcementDescription
{
    public CircularSteelReinforcementDescription(List<IPositionedBarType> positionedBars, List<double> availableSectionRatio)
    {
        SteelReinforcementDistribution = EnumCircularSteelReinforcementDistribution.Discrete;
        PositionedBars = positionedBars;
        AvailableSectionRatio = availableSectionRatio;
        // The diameter is not used on the Discrete path, so Length.Zero is passed in.
        SteelTotalArea = GetSteelArea(Length.Zero);
    }

    public CircularSteelReinforcementDescription(Length steelPositionFromCircularSectionEdge,
        double steelRatio, Length circularSectionDiameter)
    {
        SteelReinforcementDistribution = EnumCircularSteelReinforcementDistribution.Continuous;
        ContinuousSteelPositionFromSectionEdge = steelPositionFromCircularSectionEdge;
        // The ring radius is the section radius minus the distance to the edge.
        ContinuousSteelPositionFromCenter  = circularSectionDiameter / 2 - ContinuousSteelPositionFromSectionEdge;
        ContinuousSteelRatio = steelRatio;
        // ContinuousSteelRatio and ContinuousSteelPositionFromCenter must be set before this call,
        // because the density is computed from them.
        ContinuousSteelLinearDensity = GetSteelLinearDensity(circularSectionDiameter, ContinuousSteelRatio, ContinuousSteelPositionFromCenter);
        // The distribution is set first so that GetSteelArea takes the Continuous branch.
        SteelTotalArea = GetSteelArea(circularSectionDiameter);
    }

    /// <summary>
    /// Discrete : Steel section is defined by IPositionedBarType from ScageBusinessLibrary
    /// Continuous : Steel section is defined by a linear density of steel
    /// </summary>
    public EnumCircularSteelReinforcementDistribution SteelReinforcementDistribution {get;set;}

    /// <summary>
    /// Nominal positioned bars
    /// </summary>
    public List<IPositionedBarType> PositionedBars { get; set; }

    /// <summary>
    /// Available section area ratio for each of the steel bars
    /// </summary>
    public List<double> AvailableSectionRatio { get; set; }

    /// <summary>
    /// Steel radius position from the edge of the wall section in case of SteelReinforcementDistribution is Continuous
    /// </summary>
    public Length ContinuousSteelPositionFromSectionEdge { get; set; }

    /// <summary>
    /// Steel circular ring radius position from the center of the wall section in case of SteelReinforcementDistribution is Continuous
    /// </summary>
    public Length ContinuousSteelPositionFromCenter { get; set; }

    /// <summary>
    /// Steel ring section ratio in comparison with the hole section in case of SteelReinforcementDistribution is Continuous
    /// </summary>
    public double ContinuousSteelRatio { get; set; }

    /// <summary>
    /// Steel ring linear density in meters²/meters in case of SteelReinforcementDistribution is Continuous
    /// </summary>
    public Area ContinuousSteelLinearDensity { get; set; }

    Area GetSteelLinearDensity(Length circularSectionDiameter, double steelRatio,
        Length steelPositionFromCenter)
    {
        // This is the area of the full disc of the given diameter.
        var holeSection = Area.FromSquareMeters(PI * Pow(circularSectionDiameter.Meters, 2) / 4);
        var ringSection = steelRatio * holeSection;
        var circularContour = 2 * PI * steelPositionFromCenter.Meters;
        // The ring steel area is spread along the ring circumference. For example, diameter 2 m,
        // ratio 0.01 and radius 0.95 m give 0.0314/5.97, about 0.00526 m²/m.
        return ringSection / circularContour;
    }

    /// <summary>
    /// Nominal steel total area
    /// </summary>
    public Area SteelTotalArea { get; set; }

    /// <summary>
    /// Get steel section accounting for its description method
    /// </summary>
    Area GetSteelArea(Length circularSectionDiameter)
    {
        Area result  = Area.Zero;
        switch (SteelReinforcementDistribution)
        {
            case EnumCircularSteelReinforcementDistribution.Discrete :
                // AvailableSectionRatio is indexed in step with PositionedBars, so it needs at
                // least as many entries. An empty bar list gives zero area.
                for (int i = 0; i < PositionedBars.Count; i++)
                {
                    var s = PositionedBars[i];
                    var index = AvailableSectionRatio[i];
                    result +=  index * s.BarType.NominalSection;
                }
                break;
            case EnumCircularSteelReinforcementDistribution.Continuous:
                var holeSection = Area.FromSquareMeters(PI * Pow(circularSectionDiameter.Meters, 2) / 4);
                // The total area is the steel ratio applied to the disc area. It does not depend
                // on the ring radius.
                result = ContinuousSteelRatio * holeSection;
                break;
        }
        return result;
    }
    

}
