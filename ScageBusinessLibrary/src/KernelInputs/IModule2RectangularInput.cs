/*
 * Extends the shared module input with a rectangular cage and a list of tuples, each pairing an
 * int with ULS and SLS situations and their SLS stress zones.
 */
using System;
using System.Collections.Generic;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary.KernelInputs;

public interface IModule2RectangularInput:IModuleInput
{
    IRectangularCage Cage { get; set; }
    List<Tuple<int, EnumUlsSituation, EnumSlsSituation, List<ISigmaSlsZone>>> SigmaSlsZones { get; set; }
}
