/*
 * Describes a named, numbered envelope with flags for changes and for changed shifted curves, its
 * ULS and SLS situations and its SLS stress zones. It looks up the SLS stress and WkMax by level
 * and side, and carries module 2 and circular results.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary.Phasage;

public interface IEnvelope
{
    string Name { get; set; }
    int Number { get; set; }
    bool HasChanged { get; set; }
    bool HasChangedShiftedCurves { get; set; }
    
    EnumUlsSituation UlsSituation { get; set; }
    EnumSlsSituation SlsSituation { get; set; }
    List<ISigmaSlsZone> SigmaSlsZones { get; }

    Pressure GetSigmaSls(Length atLevel, EnumSide onSide);
    Length GetWkMax(Length atLevel, EnumSide onSide);

    List<IPhaseResult> Module2Results { get; set; }
    Results.Circular.ICircularCageResults CircularResults { get; set; }
}
