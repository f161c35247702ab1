// ReSharper disable once CheckNamespace

namespace ScageBusinessLibrary.CircularCage;

/// <summary>
/// A band of rings along the cage: NumberOfBars rings at each transversal level, with mass and
/// section derived from the single Ring.
/// </summary>
public class CircularTransversalZone
    : ScageBusinessLibrary.SharedCage.TransversalZone
    , ScageBusinessLibrary.CircularCage.ICircularTransversalZone
{
    public CircularTransversalZone(
        ScageBusinessLibrary.CircularCage.ICircularCageElement parentCageElement,
        ScageBusinessLibrary.CircularCage.IRing ring
    ) : base(parentCageElement)
    {
        //Always to be declared in constructor
        this.Ring = ring;
    }

    public int NumberOfBars { get; set; } = 1;


    /// <summary>
    /// Null when there is no parent cage or when it is not an ICircularCage.
    /// </summary>
    public ScageBusinessLibrary.CircularCage.ICircularCage? ParentCircularCage
    {
        get
        {
            if (this.ParentCage == null)
            {
                return null;
            }

            return this.ParentCage as ScageBusinessLibrary.CircularCage.ICircularCage;
        }
    }

    /// <summary>
    /// Same rule for the parent element: null when it is absent or of another type.
    /// </summary>
    public ScageBusinessLibrary.CircularCage.ICircularCageElement? ParentCircularCageElement
    {
        get
        {
            if (this.ParentCageElement == null)
            {
                return null;
            }

            return this.ParentCageElement as
                ScageBusinessLibrary.CircularCage.ICircularCageElement;
        }
    }


    //Always to be declared in constructor
    public ScageBusinessLibrary.CircularCage.IRing Ring { get; }

    /// <summary>
    /// Copies Ztop, Spacing and NumberOfBars, and gives the ring copy the new parent's circular
    /// cage, or null when parent is null.
    /// </summary>
    public ScageBusinessLibrary.CircularCage.ICircularTransversalZone GetCopy(
        ScageBusinessLibrary.CircularCage.ICircularCageElement? parent)
    {
        var result = new ScageBusinessLibrary.CircularCage.CircularTransversalZone(parent,
            this.Ring.GetCopy(parent?.ParentCircularCage))
        {
            Ztop = this.Ztop,
            Spacing = this.Spacing,
            NumberOfBars = this.NumberOfBars,
        };

        return result;
    }

    public override UnitsNet.Mass GetMass()
    {
        var n = this.GetTransversalLevels().Count;
        // One ring's mass times NumberOfBars times the number of levels returned by
        // GetTransversalLevels.
        var result = this.Ring.GetMass() * this.NumberOfBars * n;
        return result;
    }

    public override UnitsNet.Area GetTranversalAvailableSection()
    {
        // Each ring counts twice and is divided by Spacing in metres; e.g. one ring of 1.131 cm²
        // at 0.2 m spacing gives 2 × 1.131 / 0.2 = 11.31 cm².
        return UnitsNet.Area.FromSquareCentimeters(this.NumberOfBars * 2 *
                                                   this.Ring.BarType.NominalSection.SquareCentimeters /
                                                   this.Spacing.Meters);
    }
}
