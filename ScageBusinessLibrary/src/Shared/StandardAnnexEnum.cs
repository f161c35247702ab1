/*
 * Selects French or Belgian; French is 0, so it is the default value.
 */
namespace ScageBusinessLibrary.Shared
{
    public enum StandardAnnexEnum
    {
        French,
        Belgian
    }
}
