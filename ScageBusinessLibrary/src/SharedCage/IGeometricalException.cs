/*
 * Its ref parameter lets ApplyOn replace the caller's level list, not only edit it.
 */
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    public interface IGeometricalException
    {
        int ItemIndex { get; set; }

        void ApplyOn(ref List<Length> transversalLevelItems);
    }
}
