/*
 * Shared base for circular preliminary design results, holding four interaction diagrams, one per
 * ULS or SLS combination, each a list of segments.
 */
using System.Collections.Generic;

namespace ScageBusinessLibrary.Results.Circular;

/// <summary>
/// Every diagram list starts empty rather than null, so callers can add segments at once, though a
/// setter can still replace a list with null.
/// </summary>
public abstract class AbstractCircularPreliminaryDesignAnalysisResults : IAbstractCircularPreliminaryDesignAnalysisResults
{
    /// <inheritdoc />
    public List<IInteractionDiagramSegment> UlsTransientInteractionDiagram { get; set; } = new List<IInteractionDiagramSegment>();

    /// <inheritdoc />
    public List<IInteractionDiagramSegment> UlsAccidentalInteractionDiagram { get; set; } = new List<IInteractionDiagramSegment>();

    /// <inheritdoc />
    public List<IInteractionDiagramSegment> SlsFrequentInteractionDiagram { get; set; } = new List<IInteractionDiagramSegment>();

    /// <inheritdoc />
    public List<IInteractionDiagramSegment> SlsQuasiPermanentInteractionDiagram { get; set; } = new List<IInteractionDiagramSegment>();
}
