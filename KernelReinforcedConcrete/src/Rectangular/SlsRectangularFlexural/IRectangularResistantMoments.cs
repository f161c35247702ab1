/*
 * Exposes the allowable bending moment results through one read-only property.
 */
using ScageBusinessLibrary.Results;

namespace KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural;

public interface IRectangularResistantMoments
{
    IResistantBending AllowableBendingMomentsResults { get; }
}
