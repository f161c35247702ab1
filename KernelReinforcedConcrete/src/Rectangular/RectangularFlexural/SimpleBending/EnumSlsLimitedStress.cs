/*
 * Names which SLS stress limit applies, concrete or steel; ConcreteLimitedStress is zero and so
 * the default.
 */
using ScageBusinessLibrary.Wall;
using ScageBusinessLibrary.KernelInputs;
using KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.SimpleBending;

public enum EnumSlsLimitedStress
{
    ConcreteLimitedStress,
    SteelLimitedStress
}
