/*
 * Seven line kinds, with Inclined as the zero default and None last.
 */
namespace KernelReinforcedConcrete.Circular.UlsFlexural;

public enum EnumLineType
{
    Inclined,
    Horizontal,
    Vertical,
    InclinedCentered,
    HorizontalCentered,
    VerticalCentered,
    None
}
