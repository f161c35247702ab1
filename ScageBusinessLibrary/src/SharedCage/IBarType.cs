/*
 * Describes one steel bar type with unit-typed diameters, mandrel, section and linear mass;
 * IsFoldingCompatible checks an IFolding against the bar, and GetCopy returns an IBarType.
 */
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    public interface IBarType
    {
        string Name { get; }

        string Type { get; }

        Length NominalDiameter { get; }

        Length OverallDiameter { get; }

        Length MinimalMandrel { get; }

        Area NominalSection { get; }

        Mass LinearMass { get; }

        bool IsFoldingCompatible(IFolding folding);

        IBarType GetCopy();
    }
}
