/*
 * Chooses whether the work width is the cage or a unit length.
 */
namespace ScageBusinessLibrary.Options;

public enum EnumWorkWidth
{
    Cage,
    UnitLength
}
