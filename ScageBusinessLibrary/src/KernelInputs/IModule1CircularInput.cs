/*
 * Settable input for a circular wall calculation. It holds the ULS and SLS situations, an offset
 * length and a maximum calculation step, and flags for recalculating shifted diagrams and for
 * running the reinforced concrete calculation. It also holds the material, the section, the
 * phases, the SLS sigma zones and the circular cage.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary.KernelInputs
{
    public interface IModule1CircularInput
    {
        EnumUlsSituation UlsSituation { get; set; }
        EnumSlsSituation SlsSituation { get; set; }
        Length OffsetLength { get; set; }
        Length MaxCalculationStep { get; set; }
        bool RecalculateShiftedDiagrams { get; set; }
        bool DoReinforcedConcreteCalculation { get; set; }
        IWallMaterial WallMaterial { get; set; }
        ICircularSectionGeometry CircularSection { get; set; }
        List<IPhase> PhasesItems { get; set; }
        List<ISigmaSlsZone> SigmaSlsZones { get; set; }
        ICircularCage CircularCage { get; set; }
    }
}
