/*
 * Names the two bending signs, positive and negative, used by the SLS section input.
 */
namespace ScageBusinessLibrary.Loads;

public enum EnumBendingSign
{
    Positive,
    Negative
}
