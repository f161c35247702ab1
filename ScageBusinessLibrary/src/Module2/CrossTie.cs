/*
 * Models a cross tie of a rectangular cage. Its bar length is the axial height plus the folding's
 * extra length, and its width comes from the inner thickness and its group position. The position
 * is held as a reference, but it is copied and exchanged as a one-based index into the parent
 * cage's group position list.
 */
using ScageBusinessLibrary.SharedCage;
using System;
using System.Globalization;
using UnitsNet;

namespace ScageBusinessLibrary.Module2
{
    [Serializable]
    public class CrossTie : SteelBarObject, ICrossTie
    {
        public CrossTie(IRectangularCage parentCage, ICrossTieFolding folding, IBarType barType) : base(parentCage, barType)
        {
            Folding = folding;
        }
        public IRectangularCage ParentRectangularCage => ParentCage as IRectangularCage;
        /// <summary>
        /// The folding object is shared, the bar type is copied, and the position is found again by
        /// index in the new parent, so that parent's group positions must already exist.
        /// </summary>
        public ICrossTie GetCopy(IRectangularCage parent)
        {
            return new CrossTie(parent, Folding, BarType.GetCopy())
            {
                PositionCode = PositionCode
            };
        }
        public ICrossTieFolding Folding { get; set; }
        public override Length GetTotalNeededBarLength()
        {
            if (ParentCage == null || Folding == null)
                return Length.Zero;

            return GetAxialHeight() + Folding.AdditionalLength;
        }
        public IBarGroupPosition Position { get; set; }
        public Length GetAxialHeight()
        {
            if (Folding == null) return Length.Zero;
            // Example: an inner thickness of 0.2 m and a mandrel of 0.04 m give 0.4 + 0.1257 =
            // 0.5257 m.
            return ParentRectangularCage.GetInnerThickness() * 2 + Folding.Mandrel * Math.PI;
        }

        public Length GetAxialWidth()
        {
            return BarType.OverallDiameter * 2 + ParentRectangularCage.GetInnerThickness() +
                GetAdditionnalWidthWhenDoubleGroupBar();
        }

        public string PositionCode
        {
            // Yields "0" when Position is null or not in the list, since IndexOf returns -1.
            get { return (ParentRectangularCage.BarGroupPositionItems.IndexOf(Position) + 1).ToString(CultureInfo.InvariantCulture); }
            set
            {
                // int.Parse throws on non-numeric text; an index outside the list leaves Position
                // unchanged.
                var i = int.Parse(value, CultureInfo.InvariantCulture) - 1;
                if (i < ParentRectangularCage.BarGroupPositionItems.Count && i > -1)
                    Position = ParentRectangularCage.BarGroupPositionItems[i];
            }
        }

        /// <summary>
        /// If the primary and the secondary group bar are both hooped, this methode will return a correction that should be added to the length of the cross tie.
        /// </summary>
        /// <returns></returns>
        public Length GetAdditionnalWidthWhenDoubleGroupBar()
        {
            var groupWidth = Position?.GetMaxGroupWidthForBothSide() ?? Length.Zero;
            // Example: a 0.04 m mandrel adds 0.02 m whenever the group has a non-zero width.
            return groupWidth.Centimeters == 0 ? Length.Zero : Folding?.Mandrel / 2 ?? Length.Zero;
        }
    }
}
