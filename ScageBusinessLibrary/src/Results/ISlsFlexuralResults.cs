using ScageBusinessLibrary.Results.Checks;

using ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces;


namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Service flexural check results, one set per wall side.
    /// </summary>
    public interface ISlsFlexuralResults
    {
        #region Properties

        // Resultats SLS

        // VERIF CONCRETE 
        // Valorisation des diagrammes de traction et compression SLS
        /// <summary>
        /// Résultats de calcul Sls pour le côté negatif du mur.
        /// </summary>
        ScageBusinessLibrary.Results.Checks.ISectionCheckResultsSlsFlexural Negative { get; set; } // Negative is acahcé depuis la face positive

        /// <summary>
        /// Résultats de calcul Sls pour le côté positif du mur.
        /// </summary>
        ScageBusinessLibrary.Results.Checks.ISectionCheckResultsSlsFlexural Positive { get; set; }

        #endregion

        #region Clone Methods

        /// <summary>
        /// Copies instance.
        /// </summary>
        /// <returns>ISlsFlexuralResults.</returns>
        ISlsFlexuralResults Copy();

        #endregion
    }
}
