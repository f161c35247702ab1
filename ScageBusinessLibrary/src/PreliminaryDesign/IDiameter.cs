/*
 * Wraps one candidate diameter as a UnitsNet Length so that it can be held in a list.
 */
using UnitsNet;

namespace ScageBusinessLibrary.PreliminaryDesign
{
    public interface IDiameter
    {
        #region Properties

        Length Value { get; set; }

        #endregion
    }
}
