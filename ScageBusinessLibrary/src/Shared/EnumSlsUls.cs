/*
 * Selects Uls or Sls; Uls is 0, so it is the default value.
 */
namespace ScageBusinessLibrary.Shared
{
    public enum EnumSlsUls
    {
        Uls,
        Sls
    }
}
