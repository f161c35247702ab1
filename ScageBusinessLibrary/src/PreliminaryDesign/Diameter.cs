namespace ScageBusinessLibrary.PreliminaryDesign;

public class Diameter : ScageBusinessLibrary.PreliminaryDesign.IDiameter
{
    /// <summary>
    /// Zero until set (UnitsNet refuses NaN).
    /// </summary>
    public UnitsNet.Length Value { get; set; } = UnitsNet.Length.FromMeters(0);
}
