using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;
using System.Collections.Generic;

namespace ScageBusinessLibrary.CircularCage
{
    /// <summary>
    /// Classe contenant les hypothèses nécessaires pour les calculs en circulaire
    /// </summary>
    public class AvailableCircularReinforcement : IAvailableCircularReinforcement
    {
        #region Properties
        /// <summary>
        /// Propriété contenant la liste des barres longitudinales
        /// </summary>
        public IAvailableCircularLongitudinalReinforcement AvailableCircularLongitudinalReinforcement { get; set; }
        /// <summary>
        /// Propriété contenant la liste des dalots possibles
        /// </summary>
        public List<ICircularTransversalZone> CircularTransversalZone { get; set; }
        #endregion
    }
}
