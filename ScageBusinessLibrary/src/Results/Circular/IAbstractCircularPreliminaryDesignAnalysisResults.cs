/*
 * Four interaction diagrams shared by the pile and steel-ratio analysis results, one for each load
 * combination: ULS transient, ULS accidental, SLS frequent and SLS quasi-permanent. Each diagram
 * is a list of segments.
 */
using System.Collections.Generic;

namespace ScageBusinessLibrary.Results.Circular
{
    public interface IAbstractCircularPreliminaryDesignAnalysisResults
    {
        #region Properties

        List<IInteractionDiagramSegment> UlsTransientInteractionDiagram { get; set; }

        List<IInteractionDiagramSegment> UlsAccidentalInteractionDiagram { get; set; }

        List<IInteractionDiagramSegment> SlsFrequentInteractionDiagram { get; set; }

        List<IInteractionDiagramSegment> SlsQuasiPermanentInteractionDiagram { get; set; }

        #endregion
    }
}
