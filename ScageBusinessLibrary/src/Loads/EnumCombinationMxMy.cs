/*
 * Lists the four sign pairings of Mx and My that a circular torsor reports.
 */
namespace ScageBusinessLibrary.Loads;

public enum EnumCombinationMxMy
{
    MxPosMyPos,
    MxPosMyNeg,
    MxNegMyPos,
    MxNegMyNeg
}
