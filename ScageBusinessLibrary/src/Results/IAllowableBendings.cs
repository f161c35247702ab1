/*
 * Allowable bending moments for the positive and negative sides as Torque values, with a Copy
 * method that returns a new IAllowableBendings.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    public interface IAllowableBendings
    {
        #region Properties

        Torque NegativeValue { get; set; }

        Torque PositiveValue { get; set; }

        #endregion

        #region Clone Methods

        /// <summary>
        /// Copies instance.
        /// </summary>
        /// <returns>IAllowableBendings.</returns>
        IAllowableBendings Copy();

        #endregion
    }
}
