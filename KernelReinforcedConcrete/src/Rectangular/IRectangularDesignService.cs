/*
 * A contract for a service that turns a rectangular section design input into section results.
 */
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Results.Design;

namespace KernelReinforcedConcrete.Rectangular;

public interface IRectangularDesignService
{
    ISectionResults Calculate(IDesignRectangularSectionInput input);
}
