using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Steel stress pair; Copy returns the steel type.
    /// </summary>
    public interface ISteelStresses:IMaterialStress
    {
        #region Clone Methods

        /// <summary>
        /// Copies Steel Stresses instance.
        /// </summary>
        /// <returns>ISteelStresses.</returns>
        ISteelStresses Copy();

        #endregion
    }
}
