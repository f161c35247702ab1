/*
 * Two values, Design and Check; Design is zero and so the default when none is set.
 */
using ScageBusinessLibrary.Wall;
using ScageBusinessLibrary.KernelInputs;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.SimpleBending;
using ScageBusinessLibrary.Results.Checks;

namespace KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural;

public enum EnumCalculationType
{
    Design,
    Check
}
