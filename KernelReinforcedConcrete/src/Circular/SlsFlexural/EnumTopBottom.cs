/*
 * Two section faces, Top and Bottom, with Top as the zero default.
 */
namespace KernelReinforcedConcrete.Circular.SlsFlexural;

public enum EnumTopBottom
{
    Top,
    Bottom
}
