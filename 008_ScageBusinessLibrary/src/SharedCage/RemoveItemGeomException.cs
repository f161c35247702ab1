using System;
using System.Collections.Generic;

namespace ScageBusinessLibrary.SharedCage
{
    [Serializable()]
    public class RemoveItemGeomException : IGeometricalException
    {
        public int ItemIndex { get; set; }

        /// <summary>
        /// The index is not checked, so an index outside the list throws.
        /// </summary>
        public void ApplyOn(ref List<UnitsNet.Length> transversalLevelItems)
        {
            transversalLevelItems.RemoveAt(ItemIndex);
        }
    }
}
