/*
 * Two search modes, Incremental and Dichotomous; Incremental is zero and so the default value.
 */
using ScageBusinessLibrary.Wall;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.SimpleBending;
using KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural;

namespace KernelReinforcedConcrete.Shared;

public enum EnumResearchType
{
    Incremental,
    Dichotomous
}
