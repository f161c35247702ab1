/*
 * A contract that computes the resistant bending moments from a rectangular section input passed
 * on each call.
 */
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Results;

namespace KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural;

public interface IRectangularResistantMomentsService
{
    IResistantBending GetResistantBendingMoments(IResistantMomentsRectangularSectionInput input);
}
