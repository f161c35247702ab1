/*
 * ULS results for a circular section: the shared circular results plus shear results and the ULS
 * interaction diagram.
 */
using Unity;

namespace ScageBusinessLibrary.Results.Circular
{
    public interface ICircularResultsUls : ICircularResults
    {
        #region Properties

        IShearResultsUls UlsShearResults { get; set; }

        /// <summary>
        /// Diagramme pour chaque sollicitation générique
        /// </summary>
        IInteractionDiagramUls UlsInteractionDiagram { get; set; }

        #endregion
    }
}
