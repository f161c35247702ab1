namespace ScageBusinessLibrary.CircularCage;

/// <summary>
/// Input settings for generating a ring of longitudinal bars. Position and AlphaZero start at zero
/// (not yet set), and N starts at int.MaxValue.
/// </summary>
public class CircularLongitudinalBarWizard : ICircularLongitudinalBarWizard
{
    public CircularLongitudinalBarWizard(ScageBusinessLibrary.SharedCage.IBarType barType)
    {
        this.BarType = barType;
    }

    public int N { get; set; } = int.MaxValue;


    public ScageBusinessLibrary.SharedCage.IBarType BarType { get; set; }

    public UnitsNet.Length Position { get; set; } = new(0, UnitsNet.Units.LengthUnit.Meter);
    public UnitsNet.Angle AlphaZero { get; set; } = new(0, UnitsNet.Units.AngleUnit.Degree);

    public ScageBusinessLibrary.CircularCage.ICircularLongitudinalBarWizard GetCopy()
    {
        // Deep copy of the bar type; the other members are value types.
        var result = new ScageBusinessLibrary.CircularCage.CircularLongitudinalBarWizard(this.BarType.GetCopy())
        {
            N = this.N,
            Position = this.Position,
            AlphaZero = this.AlphaZero,
        };

        return result;
    }
}
