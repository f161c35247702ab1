/*
 * Pairs a resisting axial force with a resisting moment.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Loads;

public interface IResistantResultantTorsor
{
    Force N { get; set; }
    Torque M { get; set; }
}
