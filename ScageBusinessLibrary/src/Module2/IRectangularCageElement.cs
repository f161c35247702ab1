/*
 * Describes one element of a rectangular cage that is tied to its parent cage and can be copied
 * onto another. It holds the section zone it displays and answers queries for the largest overall
 * or overlapping diameter and mandrel, by group position, slot and side.
 */
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;
using UnitsNet;

namespace ScageBusinessLibrary.Module2;

public interface IRectangularCageElement : ICageElement<IRectangularTransversalZone, IRectangularLongitudinalBar>
{
    IRectangularCage ParentRectangularCage { get; }
    IRectangularCageElement GetCopy(IRectangularCage parent);
    EnumSectionZone SelectedSectionZoneDisplayed { get; set; }
    Length GetMaxOverallDiameter(IBarGroupPosition barGroupPosition, EnumInGroupPosition positionInGroup, EnumSide onSide);
    Length GetMaxOverlappingOverallDiameter();
    Length GetMaxOverlappingMandrel();
    IRectangularLongitudinalBar GetLongitudinalBarWithMaxOverallDiameter(IBarGroupPosition barGroupPosition, EnumInGroupPosition positionInGroup, EnumSide onSide, Length fromTop, Length toBottom);
}
