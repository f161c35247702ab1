using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Wrapper around one steel area.
    /// </summary>
    public interface ISteelSection
    {
        #region Properties

        /// <summary>
        /// Section d'acier non quantifiÃ© ou calculÃ©e directement par le solveur
        /// </summary>
        Area Section { get; set; }

        #endregion

        #region Clone Methods

        /// <summary>
        /// Copies instance.
        /// </summary>
        /// <returns>ISteelSection.</returns>
        ISteelSection Copy();

        #endregion
    }
}
