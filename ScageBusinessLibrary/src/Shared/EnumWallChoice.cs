/*
 * Picks Wall1 or Wall2; Wall1 is 0, so it is the default value.
 */
namespace ScageBusinessLibrary.Shared
{
    public enum EnumWallChoice
    {
        Wall1,
        Wall2
    }
}
