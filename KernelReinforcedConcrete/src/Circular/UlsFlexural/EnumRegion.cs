/*
 * Five regions, Region1 to Region5, backed by integers 0 to 4.
 */
namespace KernelReinforcedConcrete.Circular.UlsFlexural;

public enum EnumRegion
{
    Region1,
    Region2,
    Region3,
    Region4,
    Region5
}
