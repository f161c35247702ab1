/*
 * Names the four corner slots a bar can occupy within a bar group.
 */
namespace ScageBusinessLibrary.Module2;

public enum EnumInGroupPosition
{
    UpperLeft,
    UpperRight,
    LowerLeft,
    LowerRight
}
