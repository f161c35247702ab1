using System;
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    [Serializable()]
    public class MoveItemGeomException : IGeometricalException
    {
        public int ItemIndex { get; set; }
        public Length Offset { get; set; } = Length.Zero;

        /// <summary>
        /// It shifts one level by Offset only if the result stays strictly between its neighbours,
        /// since the list runs from top to bottom. Otherwise nothing happens, with no error.
        /// </summary>
        public void ApplyOn(ref List<Length> transversalLevelItems)
        {
            // We cannot put the transversal bar outside of the current transversal zone
            if (ItemIndex < 0 || ItemIndex > transversalLevelItems.Count - 1)
            {
                return;
            }

            var newValue = transversalLevelItems[ItemIndex] + Offset;

            // We cannot put the bar over his upper bar
            if (ItemIndex > 0 && newValue >= transversalLevelItems[ItemIndex - 1])
            {
                return;
            }

            // We cannot put the bar below his lower bar
            if (ItemIndex < transversalLevelItems.Count - 1 && newValue <= transversalLevelItems[ItemIndex + 1])
            {
                return;
            }

            transversalLevelItems[ItemIndex] = newValue;
        }
    }
}
