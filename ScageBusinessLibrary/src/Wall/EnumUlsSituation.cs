/*
 * Selects Transient or Accidental; Transient is 0, so it is the default.
 */
namespace ScageBusinessLibrary.Wall
{
    public enum EnumUlsSituation
    {
        Transient,
        Accidental
    }
}
