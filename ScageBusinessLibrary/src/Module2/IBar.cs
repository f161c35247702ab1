/*
 * Places one bar at a bar group position and at a corner slot within that group.
 */
using ScageBusinessLibrary.SharedCage;

namespace ScageBusinessLibrary.Module2;

public interface IBar 
{
    IBarGroupPosition BarGroupPosition { get; set; }
    EnumInGroupPosition PositionInGroup { get; set; }
}
