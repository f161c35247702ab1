/*
 * Computes the cut length of a rectangular stirrup wrapped around a rectangular cage. The height
 * comes from the cage's inner thickness plus one bar diameter. The width comes from the horizontal
 * distance between the start and end bar-group positions. The folding adds an extra length.
 * Subclasses supply the positions, the position code and copying.
 */
using System;
using SydeNo.ModelUtils;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Shared;
using UnitsNet;

namespace ScageBusinessLibrary.Module2
{
    /// <summary>
    /// A 2D stirrup
    /// </summary>
    [Serializable]
    public abstract class AbstractHoop : SteelBarObject, IHoop
    {
        public abstract IHoop GetCopy(IRectangularCage parent);
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentCage">The parent cage</param>
        /// <param name="barType">The current Bar Type</param>
        /// <param name="folding">The folding</param>
        protected AbstractHoop(IRectangularCage parentCage, IBarType barType, IHoopFolding folding) : base(parentCage, barType)
        {
            Folding = folding;
        }

        public IRectangularCage ParentRectangularCage => ParentCage as IRectangularCage;

        protected void FillCopy(IHoop hoop)
        {
            hoop.PositionCode = PositionCode;
        }

        public abstract IBarGroupPosition StartPosition
        {
            get; set;
        }

        public abstract IBarGroupPosition EndPosition
        {
            get; set;
        }

        /// <summary>
        /// The stirrup folding
        /// </summary>
        public IHoopFolding Folding { get; set; }

        /// <summary>
        /// Calculates the total needed length
        /// </summary>
        /// <returns></returns>
        public override Length GetTotalNeededBarLength()
        {
            if (Folding == null) return Length.Zero;
            if (ParentCage == null) return Length.Zero;

            // This is the perimeter traced by the bar axis, plus the folding's extra length.
            // Example: inner thickness 0.30 m, diameter 0.01 m, axial width 0.50 m and extra 0.20
            // m give 2·0.31 + 2·0.50 + 0.20 = 1.82 m.
            return (ParentRectangularCage.GetInnerThickness() + BarType.OverallDiameter) * 2 + GetAxialWidth(ParentRectangularCage, StartPosition, EndPosition) * 2 + Folding.AdditionalLength;
        }

        private Length GetAxialWidth(IRectangularCage cage, IBarGroupPosition position1, IBarGroupPosition position2)
        {
            if (Folding == null) return Length.Zero;
            // A missing position gives a zero width rather than an exception.
            if (position1 == null | position2 == null) return Length.Zero;

            // The distance between the left positions is taken as absolute, so start and end may
            // be in either order. The end group's width on both sides, the mandrel and one bar
            // diameter are then added.
            return Length.FromMeters(Math.Abs(position1.LeftPosition.Meters - position2.LeftPosition.Meters)) + position2.GetMaxGroupWidthForBothSide() + Folding.Mandrel + BarType.OverallDiameter;
        }

        public Length GetAxialHeight()
        {
            return ParentRectangularCage.GetInnerThickness() + BarType.OverallDiameter;
        }

        public Length GetAxialWidth()
        {
            return GetAxialWidth(ParentRectangularCage, StartPosition, EndPosition);
        }

        public abstract string PositionCode { get; set; }
    }
}
