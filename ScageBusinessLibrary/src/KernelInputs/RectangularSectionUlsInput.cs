using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using System;
using UnitsNet;

namespace ScageBusinessLibrary.KernelInputs
{
    /// <summary>
    /// Dérivation de la classe définissant les entrées du calcul de la résistance ultime
    /// </summary>
    [Serializable]
    public class RectangularSectionUlsInput : IRectangularSectionUlsInput
    {
        #region Properties
        /// <summary>
        /// Combinaison 
        /// </summary>
        public EnumSlsUls Combination { get; }

        /// <summary>
        /// Propriété contenant les résultats de calcul
        /// </summary>
        public ISectionResults DesignRectangularSectionResults { get; }

        /// <summary>
        /// Propriété qui contient les données géométriques pour le calcul à la rupture
        /// </summary>
        public IRectangularSectionGeometry RectangularSectionGeometry { get; }

        /// <summary>
        /// Propriété qui contient les matériaux utilisés et is nécessaire pour le calcul à la rupture
        /// </summary>
        public IDesignMaterials DesignMaterials { get; }

        /// <summary>
        /// Propriété avec les données de calcul à la rupture
        /// </summary>
        public EnumUlsSituation UlsSituation { get; set; }

        /// <summary>
        /// Propriété contenant la contrainte dans l'acier. C'est un retour de la fonction SLS.
        /// </summary>
        public Pressure SlsSteelStressLeft { get; set; }

        /// <summary>
        /// Propriété contenant la contrainte dans l'acier. C'est un retour de la fonction SLS.
        /// </summary>
        public Pressure SlsSteelStressRight { get; set; }

        /// <summary>
        /// Unlike the result, geometry and material properties, this one is settable after
        /// construction, as are the situation and the two stresses.
        /// </summary>
        public ISteelSectionsSet SteelSectionsSet { get; set; }
        #endregion

    }
}
