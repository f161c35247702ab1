using DalveNo.DiagramManager;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular;

/// <summary>
/// Permet d'avoir des informations sur la section en fonction de la phase et de la profondeur
/// </summary>
public class CircularSectionValidityDomain: ICircularSectionValidityDomain, IDiagramEntry
{
    /// <summary>
    /// Gets or sets the cote.
    /// </summary>
    public Length Level { get; set; }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public IAllowedCrackOpening AllowedCrackOpening { get; set; }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public IStresses ConcreteAllowedStresses { get; set; }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public IStresses SteelAllowedStresses { get; set; }

    /// <summary>
    /// renvoi la cote de la section
    /// </summary>
    /// <returns>cote de la section</returns>
    public double GetZ()
    {
        // The Z coordinate is in metres.
        return Level.Meters;
    }
}
