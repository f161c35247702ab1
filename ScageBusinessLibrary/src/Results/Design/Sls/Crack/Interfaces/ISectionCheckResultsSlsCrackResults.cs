using ScageBusinessLibrary.Results.Design.Uls;

namespace ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces
{
    /// <summary>
    /// Crack results for both sides of a wall section.
    /// </summary>
    public interface ISectionCheckResultsSlsCrackResults
    {
        #region Properties

        /// <summary>
        /// Read only; when false the side results need not be read.
        /// </summary>
        bool CrackRequested { get; }

        /// <summary>
        /// Résultats de calcul à l'état limite de fissuration pour le côté positif du mur.
        /// </summary>
        ISlsCrackSideResults Positive { get; set; }

        /// <summary>
        /// Résultats de calcul à l'état limite de fissuration pour le côté negatif du mur.
        /// </summary>
        ISlsCrackSideResults Negative { get; set; }

        #endregion

        #region Clone Methods

        /// <summary>
        /// Copies instance.
        /// </summary>
        /// <returns>ISectionCheckResultsSlsCrackResults.</returns>
        ISectionCheckResultsSlsCrackResults Copy();

        #endregion
    }
}
