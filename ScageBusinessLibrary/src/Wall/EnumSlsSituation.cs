/*
 * Selects Frequent or Permanent; Frequent is 0, so it is the default.
 */
namespace ScageBusinessLibrary.Wall
{
    public enum EnumSlsSituation
    {
        Frequent,
        Permanent
    }
}
