/*
 * Holds resistant bending moments; the empty constructor never assigns the getter-only property,
 * so it stays null.
 */
using ScageBusinessLibrary.Results;


namespace KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural
{
    public class RectangularResistantMoments : IRectangularResistantMoments
    {
        public RectangularResistantMoments()
        {
        }

        public IResistantBending AllowableBendingMomentsResults { get; }
    }
}
