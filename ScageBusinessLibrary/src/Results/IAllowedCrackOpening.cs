/*
 * Allowed crack opening widths as lengths, one for each bending side.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    public interface IAllowedCrackOpening
    {
        #region Properties

        Length Negative { get; set; }

        Length Positive { get; set; }

        #endregion
    }
}
