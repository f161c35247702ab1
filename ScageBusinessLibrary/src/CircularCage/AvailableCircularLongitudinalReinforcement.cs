using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;
using System.Collections.Generic;

namespace ScageBusinessLibrary.CircularCage
{
    /// <summary>
    /// Classe contenant les hypothèses nécessaires pour les calculs en circulaire
    /// </summary>
    public class AvailableCircularLongitudinalReinforcement : IAvailableCircularLongitudinalReinforcement
    {
        #region Properties
        /// <summary>
        /// Propriété contenant la liste des barres longitudinales
        /// </summary>
        public List<ICircularLongitudinalBar> CircularLongitudinalBars { get; set; }
        /// <summary>
        /// Propriété contenant la liste des rapports de sections possibles
        /// </summary>
        public List<List<double>> AvailableSectionRatio { get; set; } 
        #endregion
    }
}
