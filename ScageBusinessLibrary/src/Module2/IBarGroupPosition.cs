/*
 * Describes one bar group position across the cage width, with its left location and its distance
 * from the side. It also answers queries for the group width on one side or over both sides, and
 * for the largest overall bar diameter per corner slot and side, optionally within a
 * from-top/to-bottom level range.
 */
using ScageBusinessLibrary.Shared;
using UnitsNet;

namespace ScageBusinessLibrary.Module2;

public interface IBarGroupPosition
{
    /// <summary>
    ///  Location from X-Axis
    /// </summary>
    Length LeftPosition { get; set; }
    Length DistanceFromSide { get; set; }  
    Length GetMaxOverallDiameter(EnumInGroupPosition positionInGroup, EnumSide onSide);
    IRectangularLongitudinalBar GetLongitudinalBarWithMaxOverallDiameter(EnumInGroupPosition positionInGroup, EnumSide onSide, Length fromTop, Length toBottom);
    Length GetGroupWidth(EnumSide onSide);
    Length GetMaxGroupWidthForBothSide();
    Length GetMaxOverallDiameterForBothSide(EnumInGroupPosition inGroupPosition);
    EnumInGroupPosition[] GetPositionningOrder(EnumSide side);
    Length GetMaxGroupOverallWidthForBothSide(Length fromTop, Length toBottom);
}
