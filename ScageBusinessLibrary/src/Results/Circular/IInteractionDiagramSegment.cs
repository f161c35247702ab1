/*
 * One segment of an interaction diagram, stored as a list of resistant resultant torsor points.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Loads;

namespace ScageBusinessLibrary.Results.Circular
{
    public interface IInteractionDiagramSegment
    {
        #region Properties

        List<IResistantResultantTorsor> Points { get; set; }

        #endregion
    }
}
