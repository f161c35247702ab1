/*
 * Names the up, reference and down diagram variants, plus an interpolated one.
 */
namespace ScageBusinessLibrary.Loads;

public enum EnumDiagram
{
    Up,
    Ref,
    Down,
    Interpolated
}
