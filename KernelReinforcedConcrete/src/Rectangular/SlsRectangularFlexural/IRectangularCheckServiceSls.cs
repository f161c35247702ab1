/*
 * A contract with one parameterless call that returns the SLS flexural check results.
 */
using ScageBusinessLibrary.Results.Checks;

namespace KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural;

public interface IRectangularCheckServiceSls
{
    ISectionCheckResultsSlsFlexural GetSlsCheckResults();
}
