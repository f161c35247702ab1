/*
 * Geometrical exception that deletes one computed transversal level, picked by its index in the
 * list given to ApplyOn.
 */
using System;
using System.Collections.Generic;

namespace ScageBusinessLibrary.SharedCage
{
    [Serializable()]
    public class RemoveItemGeomException : IGeometricalException
    {
        public int ItemIndex { get; set; }

        /// <summary>
        /// An index outside the list is ignored.
        /// </summary>
        public void ApplyOn(ref List<UnitsNet.Length> transversalLevelItems)
        {
            // Removal shifts the later levels up one index, so any exception applied after this
            // one sees the shortened list.
            if (ItemIndex >= 0 && ItemIndex < transversalLevelItems.Count)
                transversalLevelItems.RemoveAt(ItemIndex);
        }
    }
}
