/*
 * Holds the graph legends, the maximum calculation step, display flags, and the top, bottom and
 * offset lengths used for phasage.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Phasage;

public interface IPhasageParameters
{
    string LeftLegendOfGraph { get; set; }
    string RightLegendOfGraph { get; set; }
    Length MaxCalculationStep { get; set; }
    bool ShowPhasesGraph { get; set; }
    bool ShowInitialMoment{ get; set; }

    Length Dbottom { get; set; }
    Length Dtop { get; set; }
    Length Offset { get; set; }

}
