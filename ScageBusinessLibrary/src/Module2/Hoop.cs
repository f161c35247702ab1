/*
 * A hoop spanning from one bar group position of its rectangular cage to another. The span is read
 * from and written as a "start;end" code of 1-based indexes into the cage's BarGroupPositionItems.
 * A copy is built on another cage with the same folding and a copied bar type, then FillCopy on
 * the base completes it.
 */
using ScageBusinessLibrary.SharedCage;
using System.Globalization;

namespace ScageBusinessLibrary.Module2
{
    [System.Serializable]
    public class Hoop : AbstractHoop
    {
        public override IBarGroupPosition StartPosition { get; set; }
        public override IBarGroupPosition EndPosition { get; set; }
        public Hoop(IRectangularCage parentCage, IHoopFolding folding, IBarType barType) : base(parentCage, barType, folding)
        {
        }

        public override IHoop GetCopy(IRectangularCage parent)
        {
            Hoop newRBB = new Hoop(parent, Folding, BarType.GetCopy());
            FillCopy(newRBB);
            return newRBB;
        }

        public override string PositionCode
        {
            set
            {
                // The value must hold two ';'-separated integer parts.
                string[] positions = value.Split(';');
                // For "2;5" the start index is 1 and the end index is 4; an index outside the list
                // leaves that position unchanged.
                int index = int.Parse(positions[0], CultureInfo.InvariantCulture) - 1;
                if(index < ParentRectangularCage.BarGroupPositionItems.Count && index > -1)
                {
                    StartPosition = ParentRectangularCage.BarGroupPositionItems[index];
                }
                index = int.Parse(positions[1], CultureInfo.InvariantCulture) - 1;
                if (index < ParentRectangularCage.BarGroupPositionItems.Count && index > -1)
                {
                    EndPosition = ParentRectangularCage.BarGroupPositionItems[index];
                }
            }
            // A position not found in the list gives IndexOf -1, written as 0, so an unset start
            // with end at index 2 reads "0;3".
            get { return (ParentRectangularCage.BarGroupPositionItems.IndexOf(StartPosition) + 1).ToString(CultureInfo.InvariantCulture) + ";" + (ParentRectangularCage.BarGroupPositionItems.IndexOf(EndPosition) + 1).ToString(CultureInfo.InvariantCulture);  }
        }
    }
}
