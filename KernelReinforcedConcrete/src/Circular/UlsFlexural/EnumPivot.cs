/*
 * Three named pivot values, A, B and C, backed by integers 0 to 2.
 */
namespace KernelReinforcedConcrete.Circular.UlsFlexural;

public enum EnumPivot
{
    A,
    B,
    C
}
