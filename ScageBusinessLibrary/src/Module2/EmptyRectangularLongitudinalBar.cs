/*
 * A placeholder longitudinal bar for a rectangular cage element that holds no bars. Its bar type
 * has empty name and type strings and zero dimensions, section and mass, and both levels are zero,
 * so length and height queries give zero. Every group-position test answers true and every bar
 * position code is "0". Copying gives another empty bar tied to the new parent.
 */
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Module2
{
    [System.Serializable]
    public class EmptyRectangularLongitudinalBar : SharedCage.SteelBarObject, IRectangularLongitudinalBar
    {
        /// <summary>
        /// The base gets the element's cage and a bar type whose diameters, mandrel, section and
        /// linear mass are all zero.
        /// </summary>
        public EmptyRectangularLongitudinalBar(SharedCage.ICageElement parentCageElement) : base(parentCageElement.ParentCage, new SharedCage.BarType("", "", Length.Zero, Length.Zero, Length.Zero, Area.Zero, Mass.Zero))
        {
            ParentCageElement = parentCageElement;
            BarItems = new List<IBar>();
            Ztop = Length.Zero;
            Zbottom = Length.Zero;
        }

        public IRectangularCage ParentRectangularCage { get { return ParentCage as IRectangularCage; } }
        public SharedCage.ICageElement ParentCageElement { get; }
        public IRectangularCageElement ParentRectangularCageElement { get { return ParentCageElement as IRectangularCageElement; } }

        public override Length GetTotalNeededBarLength()
        {
            return Length.Zero;
        }
        public string PositionCode { get; set; }
        public Shared.EnumSide Side { get; set; }
        public List<IBar> BarItems { get; }

        public Length Ztop { get; set; }
        public Length Zbottom { get; set; }

        /// <summary>
        /// Answers true for any position and corner, whatever BarItems holds.
        /// </summary>
        public bool IsInGroupPosition(IBarGroupPosition barGroupPosition, EnumInGroupPosition positionInGroup)
        {
            return true;
        }
        public string GetBarPositionCode(IBar longitudinalBarBarItem)
        {
            return "0";
        }
        public Length GetHeight()
        {
            return Length.Zero;
        }

        /// <summary>
        /// Only the parent carries over; PositionCode, Side and levels start fresh on the copy.
        /// </summary>
        public IRectangularLongitudinalBar GetCopy(IRectangularCageElement parent)
        {
            return new EmptyRectangularLongitudinalBar(parent);
        }
    }
}
