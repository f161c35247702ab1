/*
 * Holds the dimensions and checking settings of one rectangular cage, bound to the cage given at
 * construction; GetCopy duplicates every setting onto a new instance bound to another cage.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Module2
{
    public class CageProperties : ICageProperties
    {
        /// <summary>
        /// Dimensions start at zero until set (UnitsNet refuses NaN).
        /// </summary>
        public Length Width { get; set; } = Length.FromMeters(0);

        public Length Thickness { get; set; } = Length.FromMeters(0);
        
        public Length MaxElementLength { get; set; } = Length.FromMeters(0);

        public Length MaxLongitudinalBarLength { get; set; } = Length.FromMeters(0);

        public Length MinimalDistanceBetweenTransversalZoneLevels { get; set; } = Length.FromMeters(.1);

        public int NumberOfBarEndsToBeChecked { get; set; } = 2;

        public CageProperties(IRectangularCage parent)
        {
            ParentCage = parent;
        }

        /// <summary>
        /// The copy gets the given parent, not this instance's, so a cage copying its properties
        /// passes itself. Length values are structs and are copied by value.
        /// </summary>
        public ICageProperties GetCopy(IRectangularCage parent)
        {
            return new CageProperties(parent)
            {
                Width = Width,
                Thickness = Thickness,
                MaxElementLength = MaxElementLength,
                MaxLongitudinalBarLength = MaxLongitudinalBarLength,
                MinimalDistanceBetweenTransversalZoneLevels = MinimalDistanceBetweenTransversalZoneLevels,
                NumberOfBarEndsToBeChecked = NumberOfBarEndsToBeChecked,
                Offset = Offset,
                Dtop = Dtop,
                DBottom = DBottom
            };
        }

        public IRectangularCage ParentCage { get; }

        /// <summary>
        /// Offset, Dtop and DBottom have no initial value and hold the default Length until set.
        /// </summary>
        public Length Offset { get; set; }
        public Length Dtop { get; set; }
        public Length DBottom { get; set; }
    }
}
