using UnitsNet;
using DalveNo.DiagramManager;

namespace ScageBusinessLibrary.Results.Circular;

/// <summary>
/// Holds the steel section at one level. Both values default to zero (UnitsNet refuses NaN).
/// </summary>
public class CircularSteelSectionSet : ICircularSteelSectionSet, IDiagramEntry
{
    #region Interface implementation

    /// <inheritdoc />
    public ICircularSteelSectionSet Copy()
    {
        return new CircularSteelSectionSet
        {
            Level = Level,
            Section = Section
        };
    }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public double GetZ()
    {
        return Level.Meters;
    }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public Length Level { get; set; } = Length.FromMeters(0);

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public Area Section { get; set; } = Area.FromSquareMeters(0);

    #endregion
}
