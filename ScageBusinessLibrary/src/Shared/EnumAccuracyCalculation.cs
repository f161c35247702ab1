/*
 * Chooses Rigorous or Approached; Rigorous is 0, so it is the default.
 */
namespace ScageBusinessLibrary.Shared
{
    public enum EnumAccuracyCalculation
    {
        Rigorous,
        Approached
    }
}
