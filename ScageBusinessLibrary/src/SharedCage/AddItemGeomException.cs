/*
 * Inserts Level into a list of levels kept in descending order. It walks past the levels above
 * Level, does nothing if it lands on an equal level, and otherwise inserts there or appends at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    [Serializable]
    public class AddItemGeomException : IGeometricalException
    {
        public int ItemIndex { get; set; }
        public Length Level { get; set; } = Length.Zero;

        public void ApplyOn(ref List<Length> transversalLevelItems)
        {
            int index = 0;
            // For [3, 2, 1] and Level 1.5, the walk stops at index 2, giving [3, 2, 1.5, 1].
            while (index < transversalLevelItems.Count && Level < transversalLevelItems[index])
            {
                index++;
            }
            if (index < transversalLevelItems.Count && Level.Meters == transversalLevelItems[index].Meters)
            {
                return;
            }
            if (index == transversalLevelItems.Count)
            {
                transversalLevelItems.Add(Level);
            }
            else
            {
                transversalLevelItems.Insert(index, Level);
            }
        }
    }
}
