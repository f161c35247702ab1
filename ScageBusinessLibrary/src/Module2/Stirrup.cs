/*
 * A stirrup in a rectangular cage, tied to at most one bar group position through a 1-based
 * PositionCode. Its needed length is its axial height plus the folding's additional length. The
 * axial height is the cage's inner thickness plus the mandrel times π. The axial width is twice
 * the overall diameter plus the inner thickness, plus half the mandrel when the position's group
 * has a nonzero width.
 */
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;
using System;
using System.Globalization;
using UnitsNet;

namespace ScageBusinessLibrary.Module2
{
    [System.Serializable]
    public class Stirrup : SteelBarObject, IStirrup
    {
        #region ctor
        public Stirrup(IRectangularCage parentCage, IStirrupFolding folding, IBarType barType) : base(parentCage, barType)
        {
            Folding = folding;
        }
        #endregion

        #region Methods
        public IStirrup GetCopy(IRectangularCage parent)
        {
            // Setting PositionCode re-resolves the position by index on the new parent cage.
            IStirrup result = new Stirrup(parent, Folding, BarType.GetCopy())
            {
                PositionCode = PositionCode
            };
            return result;
        }
        #endregion
        #region Properties
        public IRectangularCage ParentRectangularCage { get { return ParentCage as IRectangularCage; } }


        public IStirrupFolding Folding { get; set; }

        public override Length GetTotalNeededBarLength()
        {
            if (ParentCage == null || Folding == null)
            {
                return Length.Zero;
            }
            // Inner thickness 0.30 m and mandrel 0.04 m give a height of 0.4257 m; with an
            // additional length of 0.1 m the result is 0.5257 m.
            return GetAxialHeight() + Folding.AdditionalLength;
        }

        public IBarGroupPosition Position { get; set; }

        #endregion
        #region Method IRectangularStirrup

        public Length GetAxialHeight()
        {
            if (Folding == null)
            {
                return Length.Zero;
            }
            return ParentRectangularCage.GetInnerThickness() + Folding.Mandrel * Math.PI;
        }


        public Length GetAxialWidth()
        {
            return (BarType.OverallDiameter * 2) + ParentRectangularCage.GetInnerThickness() + GetAdditionnalWidthWhenDoubleGroupBar();
        }

        public Length GetAdditionnalWidthWhenDoubleGroupBar()
        {
            Length maxGroupWidth = Position != null ? Position.GetMaxGroupWidthForBothSide() : Length.Zero;
            // No position or a zero group width gives zero; otherwise half the mandrel, or zero
            // when there is no folding.
            return maxGroupWidth.Centimeters == 0 ? Length.Zero : Folding?.Mandrel / 2 ?? Length.Zero;
        }

        public string PositionCode
        {
            set
            {
                // "2" gives index 1; int.Parse throws on text that is not a number.
                int index = int.Parse(value, CultureInfo.InvariantCulture) - 1;
                if (index < ParentRectangularCage.BarGroupPositionItems.Count)
                {
                    // "0" or a negative code clears the position, and an index past the list end
                    // leaves it unchanged.
                    if (index >= 0)
                    {
                        Position = ParentRectangularCage.BarGroupPositionItems[index];
                    }
                    else
                    {
                        Position = null;
                    }
                }

            }
            // A null or unknown position reads "0".
            get { return (ParentRectangularCage.BarGroupPositionItems.IndexOf(Position) + 1).ToString(CultureInfo.InvariantCulture); }
        }
        #endregion
    }
}
