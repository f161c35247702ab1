/*
 * A contract with a single parameterless call that returns the SLS equilibrium results for
 * compound bending.
 */
using ScageBusinessLibrary.Results.Checks;
using ScageBusinessLibrary.Wall;

namespace KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural;

public interface IRectangularCompoundBendingSlsEquilibriumService
{
    ICompoundBendingSlsEquilibriumResults GetSlsEquilibrium();
}
