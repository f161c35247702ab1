/*
 * Selects Inclined or Horizontal; Inclined is 0, so it is the default.
 */
namespace ScageBusinessLibrary.Wall
{
    public enum EnumSteelBranch
    {
        Inclined,
        Horizontal
    }
}
