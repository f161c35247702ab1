/*
 * Extends the shared module input with flags for recalculating shifted diagrams and steel
 * sections, the ULS and SLS situations, and the SLS stress zones.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary.KernelInputs;

public interface IModule1RectangularInput : IModuleInput
{
    bool RecalculateShiftedDiagrams { get; set; }
    bool RecalculateSteelSections { get; set; }
    EnumUlsSituation UlsSituation { get; set; }
    EnumSlsSituation SlsSituation { get; set; }
    List<ISigmaSlsZone> SigmaSlsZones { get; set; }
}
