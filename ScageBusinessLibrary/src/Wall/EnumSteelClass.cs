/*
 * Steel class A, B or C; A is 0, so it is the default value.
 */
namespace ScageBusinessLibrary.Wall
{
    public enum EnumSteelClass
    {
        A,
        B,
        C
    }
}
