/*
 * Holds the members shared by the module inputs that extend it: phases, rectangular section
 * geometry, wall material, offset and maximum calculation step lengths, and a read-only steel
 * position.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary.KernelInputs;

public interface IModuleInput
{
    List<IPhase> PhasesItems { get; set; }
    IRectangularSectionGeometry RectangularSection { get; set; }
    IWallMaterial WallMaterial { get; set; }
    
    Length OffsetLength { get; set; }
    Length MaxCalculationStep { get; set; }
    ISteelPositions SteelPosition { get; }
}
