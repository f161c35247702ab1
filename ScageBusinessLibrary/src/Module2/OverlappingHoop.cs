/*
 * A hoop that always spans the whole cage. Its start is the first entry of the cage's
 * BarGroupPositionItems and its end is the last, read fresh on each access. Setters for both
 * positions and for PositionCode discard their value. Copying works as for Hoop: new instance on
 * the target cage, copied bar type, then FillCopy.
 */
using ScageBusinessLibrary.SharedCage;
using System.Globalization;

namespace ScageBusinessLibrary.Module2
{
    [System.Serializable]
    public class OverlappingHoop : AbstractHoop
    {
        public OverlappingHoop(IRectangularCage parentCage, IHoopFolding folding, IBarType barType) : base(parentCage, barType, folding)
        {
        }

        public override IHoop GetCopy(IRectangularCage parent)
        {
            OverlappingHoop newRBB = new OverlappingHoop(parent, Folding, BarType.GetCopy());
            FillCopy(newRBB);
            return newRBB;
        }

        public override IBarGroupPosition StartPosition
        {
            get
            {
                // With no group positions there is nothing to span, so both ends are null.
                if (ParentRectangularCage.BarGroupPositionItems.Count <= 0)
                {
                    return null;
                }
                return ParentRectangularCage.BarGroupPositionItems[0];
            }

            set
            {
            }
        }

        public override IBarGroupPosition EndPosition
        {
            get
            {
                if (ParentRectangularCage.BarGroupPositionItems.Count <= 0)
                {
                    return null;
                }
                return ParentRectangularCage.BarGroupPositionItems[ParentRectangularCage.BarGroupPositionItems.Count - 1];
            }

            set
            {
            }
        }
        /// <summary>
        /// With n positions this reads "1;n"; an empty list gives null ends, whose IndexOf of -1
        /// yields "0;0".
        /// </summary>
        public override string PositionCode
        {
            get { return (ParentRectangularCage.BarGroupPositionItems.IndexOf(StartPosition) + 1).ToString(CultureInfo.InvariantCulture) + ";" + (ParentRectangularCage.BarGroupPositionItems.IndexOf(EndPosition) + 1).ToString(CultureInfo.InvariantCulture); }
            set
            {
            }
        }
    }
}
