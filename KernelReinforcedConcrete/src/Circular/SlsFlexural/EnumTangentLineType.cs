/*
 * Two values, Regular and Opposite, with Regular as the zero default.
 */
namespace KernelReinforcedConcrete.Circular.SlsFlexural;

public enum EnumTangentLineType
{
    Regular,
    Opposite
}
