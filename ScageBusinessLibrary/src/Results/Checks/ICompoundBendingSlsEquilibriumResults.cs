using System.Linq;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Checks
{
    /// <summary>
    /// Describes all Sls results from compound bending resolution
    /// </summary>
    public interface ICompoundBendingSlsEquilibriumResults
    {
        #region Properties

        /// <summary>
        /// Read only stresses at top and bottom fibres of the concrete and the steel.
        /// </summary>
        Pressure ConcreteTopStress { get; }

        Pressure SteelTopStress { get; }

        Pressure SteelBottomStress { get; }

        /// <summary>
        /// Contrainte en bas (béton/Betonspannung_S) dans le mur
        /// </summary>
        Pressure ConcreteBottomStress { get; }

        /// <summary>
        /// Pente du diagramme de contrainte dans le béton ou dans l'acier
        /// </summary>
        double SlopeStressDiagram { get; }

        /// <summary>
        /// Position image de la limite supérieure de la zone en compression
        /// </summary>
        Length X1 { get; }
        /// <summary>
        /// Paired with X1, which marks the top of the compressed zone.
        /// </summary>
        Length X2 { get; }
        /// <summary>
        /// U, W and T are read-only dimensionless values from the equilibrium solution.
        /// </summary>
        double U { get; }
        double W { get; }
        double T { get; }

        #endregion
    }
}
