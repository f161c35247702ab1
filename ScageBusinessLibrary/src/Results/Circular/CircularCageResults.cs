/*
 * Gathers the cage-level results of a circular section: envelope, offset length, practical
 * steel-section diagrams, minimum and maximum steel sections, and the section geometry.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular;

public class CircularCageResults : ICircularCageResults
{
    /// <summary>
    /// Only the steel-section diagrams are created here; EnvelopeResult and CircularSection stay
    /// null, and the quantities keep their default values until assigned.
    /// </summary>
    public CircularCageResults()
    {
        PracticalSteelSections = new AvailableCircularSteelSectionsDiagrams();
    }

    /// <inheritdoc />
    public ICircularEnvelopeResult EnvelopeResult { get; set; }

    /// <inheritdoc />
    public Length OffsetLength { get; set; }
    
    /// <inheritdoc />
    public IAvailableCircularSteelSectionsDiagrams PracticalSteelSections { get; set; }

    /// <inheritdoc />
    public Area MinimalLongitudinalSteelSection { get; set; }

    /// <inheritdoc />
    public Area MinimalTransversalSteelSection { get; set; }

    /// <inheritdoc />
    public CircularSection CircularSection { get; set; }

    /// <inheritdoc />
    public Area MaximalLongitudinalSteelSection { get; set; }
}
