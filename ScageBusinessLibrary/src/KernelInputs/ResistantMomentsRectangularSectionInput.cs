using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using System;
using UnitsNet;

namespace ScageBusinessLibrary.KernelInputs
{
    /// <summary>
    /// Dérivation de la classe définissant les entrées du calcul des moments résistants
    /// </summary>
    [Serializable]
    public class ResistantMomentsRectangularSectionInput : IResistantMomentsRectangularSectionInput
    {
        #region Properties
        /// <summary>
        /// Combinaison 
        /// </summary>
        public EnumSlsUls Combination { get; set; }

        /// <summary>
        /// Propriété qui contient les données géométriques pour le calcul à la rupture
        /// </summary>
        public IRectangularSectionGeometry RectangularSectionGeometry { get; set; }

        /// <summary>
        /// Propriété qui contient les matériaux utilisés et is nécessaire pour le calcul à la rupture
        /// </summary>
        public IDesignMaterials DesignMaterials { get; set; }

        /// <summary>
        /// Propriété avec les données de calcul à la rupture
        /// </summary>
        public EnumUlsSituation UlsSituation { get; set; }

        /// <summary>
        /// Propriété contenant la contrainte dans l'acier gauche. C'est nécéssaire si le designMaterials
        /// ne contient pas la contrainte en service
        /// </summary>
        public Pressure SlsSteelStressLeft { get; set; }

        /// <summary>
        /// Propriété contenant la contrainte dans l'acier droite. C'est nécéssaire si le designMaterials
        /// ne contient pas la contrainte en service
        /// </summary>
        public Pressure SlsSteelStressRight { get; set; }
        /// <summary>
        /// Propriété interne pour garder en mémoire les résultats de la simulation servant à la justification des sections
        /// </summary>
        public ISteelSectionsSet SteelSectionsSet { get; set; }
        /// <summary>
        /// Hauteur utile de l'acier vertical
        /// </summary>
        public ISteelPositions SteelPosition { get; set; }
        #endregion
    }
}
