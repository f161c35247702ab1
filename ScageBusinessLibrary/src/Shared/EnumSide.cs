/*
 * Selects Left or Right; Left is 0, so it is the default value.
 */
namespace ScageBusinessLibrary.Shared
{
    public enum EnumSide
    {
        Left,
        Right
    }
}
