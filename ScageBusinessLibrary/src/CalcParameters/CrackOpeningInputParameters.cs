using ScageBusinessLibrary.Wall;
using System;

namespace ScageBusinessLibrary.CalcParameters
{
    /// <summary>
    /// Classe de gestion des entrées nécessaires au calcul de l'ouverture de fissure
    /// </summary>
    [Serializable]
    public class CrackOpeningInputParameters : ICrackOpeningInputParameters
    {
        /// <summary>
        /// The diameters set is created here so it is never null by default.
        /// </summary>
        public CrackOpeningInputParameters()
        {
            EquivalentDiametersSet = new EquivalentDiametersSet();
        }

        #region Properties
        public Boolean CrackOpeningRequested { get; set; }
        public IEquivalentDiametersSet EquivalentDiametersSet { get; set; }
        #endregion
    }
}
