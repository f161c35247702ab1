/*
 * Results for one loaded circular section, stored as a diagram entry. It holds the section loads
 * plus ULS and SLS results, each kept three ways: a main result, a regular flexion variant and an
 * inversed flexion variant.
 */
using DalveNo.DiagramManager;
using Unity;

namespace ScageBusinessLibrary.Results.Circular
{
    public interface ICircularLoadSectionResult : IDiagramEntry
    {
        #region Properties

        Loads.ICircularLoadsSection Loads { get; set; } // Loads are to be considered for one side riser only for Circular case

        ICircularResultsUls UlsCircularResults { get; set; }

        ICircularResultsSls SlsCircularResults { get; set; }

        ICircularResultsUls UlsCircularResultsRegularFlexion { get; set; }

        ICircularResultsSls SlsCircularResultsRegularFlexion { get; set; }

        ICircularResultsUls UlsCircularResultsInversedFlexion { get; set; }

        ICircularResultsSls SlsCircularResultsInversedFlexion { get; set; }

        #endregion
    }
}
