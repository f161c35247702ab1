using UnitsNet;

namespace ScageBusinessLibrary.Phasage;

public class PhasageParameters : IPhasageParameters
{
    /// <summary>
    /// Dtop and Dbottom start at zero, meaning not set (UnitsNet refuses NaN); the calculation step is 0.5 m and the offset
    /// zero.
    /// </summary>
    public PhasageParameters()
    {
        this.ShowPhasesGraph = false;

        this.LeftLegendOfGraph = "A";
        this.RightLegendOfGraph = "B";
        this.MaxCalculationStep = Length.FromMeters(0.5);
        this.Dbottom = Length.FromMeters(0);
        this.Dtop = Length.FromMeters(0);
        this.Offset = Length.FromMeters(0.0);
    }

    public string LeftLegendOfGraph { get; set; }
    public string RightLegendOfGraph { get; set; }
    public bool ShowPhasesGraph { get; set; }
    public bool ShowInitialMoment { get; set; }
    public Length MaxCalculationStep { get; set; }
    public Length Dbottom { get; set; }
    public Length Dtop { get; set; }
    public Length Offset { get; set; }
}
