/*
 * Stores, at one level, the SLS stress and WkMax limits for the left and right sides.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Phasage;

public interface ISigmaSlsZone
{
    Length Level { get; set; }
    Pressure SigmaSlsLeft { get; set; }
    Pressure SigmaSlsRight { get; set; }
    Length WkMaxLeft { get; set; }
    Length WkMaxRight { get; set; }
}
