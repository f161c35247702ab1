/*
 * A circular hoop bar of a circular cage, with a folding that adds extra length. Its needed length
 * is the circumference at the bar's centreline plus the folding's additional length. That
 * centreline radius is the wall radius minus the minimal distance to the wall and half the overall
 * bar diameter.
 */
using System;

namespace ScageBusinessLibrary.CircularCage;

public class Ring :
    ScageBusinessLibrary.SharedCage.SteelBarObject,
    ScageBusinessLibrary.CircularCage.IRing
{
    public Ring(
        ScageBusinessLibrary.CircularCage.ICircularCage parentCage
        , ScageBusinessLibrary.CircularCage.IRingFolding folding
        , ScageBusinessLibrary.SharedCage.IBarType barType
    ) : base(parentCage, barType)
    {
        this.Folding = folding;
    }

    public ScageBusinessLibrary.CircularCage.ICircularCage? ParentCircularCage =>
        this.ParentCage as ScageBusinessLibrary.CircularCage.ICircularCage;

    public ScageBusinessLibrary.CircularCage.IRingFolding Folding { get; set; }

    public ScageBusinessLibrary.CircularCage.IRing GetCopy(
        ScageBusinessLibrary.CircularCage.ICircularCage? parent)
    {
        // The copy shares this Folding object and gets a copy of the bar type.
        var result = new ScageBusinessLibrary.CircularCage.Ring(parent, this.Folding, this.BarType.GetCopy());
        return result;
    }

    public override UnitsNet.Length GetTotalNeededBarLength()
    {
        if (this.ParentCage == null || this.Folding == null)
        {
            return UnitsNet.Length.Zero;
        }

        // Formula b.1 Annex B EC2
        var result =
            2 * Math.PI
               * (this.ParentCircularCage.WallGeom.Diameter / 2
                  - this.ParentCircularCage.CageProperties.MinimalDistanceWithWall
                  - this.BarType.OverallDiameter / 2)
            + this.Folding.AdditionalLength
            ;
        // Example: a 1.0 m wall diameter, 0.05 m distance and 12 mm bar give 2π × 0.444 ≈ 2.790 m,
        // plus the folding length.
        return result;
    }
}
