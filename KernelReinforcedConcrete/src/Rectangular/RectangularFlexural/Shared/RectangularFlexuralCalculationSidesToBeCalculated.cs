/*
 * Holds two flags telling the rectangular flexural design which bending signs, positive and
 * negative, to design and check.
 */
using ScageBusinessLibrary.Loads;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.Shared
{
    public class RectangularFlexuralCalculationSidesToBeCalculated
    {

        public RectangularFlexuralCalculationSidesToBeCalculated(bool positiveSideHasToBeCalculated, bool negativeSideHasToBeCalculated)
        {
            Positive = positiveSideHasToBeCalculated;
            Negative = negativeSideHasToBeCalculated;
        }

        public bool Positive { get; set; }
        public bool Negative { get; set; }
    }
}
