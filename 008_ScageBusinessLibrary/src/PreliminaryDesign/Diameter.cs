namespace ScageBusinessLibrary.PreliminaryDesign;

public class Diameter : ScageBusinessLibrary.PreliminaryDesign.IDiameter
{
    /// <summary>
    /// NaN until set.
    /// </summary>
    public UnitsNet.Length Value { get; set; } = UnitsNet.Length.FromMeters(0);
}
