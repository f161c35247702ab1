using ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular
{
    /// <summary>
    /// Service check results for a circular section: stresses, their positions and crack data.
    /// </summary>
    public interface ICircularResultsSls:ICircularResults
    {
        #region Properties

        /// <summary>
        /// Highest concrete stress; ConcreteStressPosition gives where it occurs.
        /// </summary>
        Pressure ConcreteStress { get; set; }

        Length ConcreteStressPosition { get; set; }

        /// <summary>
        /// C'est la deuxième contrainte quand il y en a une
        /// </summary>
        Pressure LowerStress { get; set; }
        
        /// <summary>
        /// C'est la position de la deuxième contrainte quand il y en a une
        /// </summary>
        Length LowerStressLevel { get; set; }

        /// <summary>
        /// Steel stress as computed, before homogenization.
        /// </summary>
        Pressure SteelStress { get; set; }

        /// <summary>
        /// Same steel stress on the homogenized section, to compare with
        /// SteelHomogenizedAllowableStress.
        /// </summary>
        Pressure SteelHomogenizedStress { get; set; }

        Length SteelStressPosition { get; set; }

        /// <summary>
        /// Compare SteelStress with this, and homogenized with homogenized; the two pairs are not
        /// interchangeable.
        /// </summary>
        Pressure SteelAllowableStress { get; set; }

        Pressure SteelHomogenizedAllowableStress { get; set; }

        // Chapitre SLS - Tracé des diagrammes d'interaction Sls

        /// <summary>
        /// Diagramme pour chaque sollicitation générique
        /// </summary>
        IInteractionDiagramSls SlsInteractionDiagram { get; set; }


        /// <summary>
        /// Read SlsCrackSideResults only when this is true.
        /// </summary>
        bool IsThereSlsCrackSideResults { get; set; }

        /// <inheritdoc cref="ISlsCrackSideResults"/>
        ISlsCrackSideResults SlsCrackSideResults { get; set; }

        #endregion
    }
}
