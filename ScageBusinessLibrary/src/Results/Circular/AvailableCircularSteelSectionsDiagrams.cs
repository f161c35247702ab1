/*
 * Groups a longitudinal and a transversal steel-section diagram for a circular section.
 */
namespace ScageBusinessLibrary.Results.Circular;

public class AvailableCircularSteelSectionsDiagrams : IAvailableCircularSteelSectionsDiagrams
{
    /// <summary>
    /// Both diagrams are created empty here, so neither is null until a setter replaces it.
    /// </summary>
    public AvailableCircularSteelSectionsDiagrams()
    {
        LongitudinalDiagram = new CircularSteelSectionsDiagram();
        TransversalDiagram = new CircularSteelSectionsDiagram();
    }

    /// <inheritdoc />
    public ICircularSteelSectionsDiagram LongitudinalDiagram { get; set; }

    /// <inheritdoc />
    public ICircularSteelSectionsDiagram TransversalDiagram { get; set; }
}
