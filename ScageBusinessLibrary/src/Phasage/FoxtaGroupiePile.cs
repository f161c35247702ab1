/*
 * Holds a named pile with X, Y and Z coordinates for Groupie variants. It provides a value copy, a
 * field-by-field comparison and a blank marker used as the default pile. GetDefaultVariant builds
 * that marker, and FoxtaVariant.GetDefaultVariant attaches it to a default variant. Variants use
 * Copy and IsEqual to duplicate and compare their piles.
 */
namespace ScageBusinessLibrary.Phasage;

public class 
    FoxtaGroupiePile : IFoxtaGroupiePile
{
    public string Name { get; set; }
    public UnitsNet.Length X { get; set; }
    public UnitsNet.Length Y { get; set; }
    public UnitsNet.Length Z { get; set; }
    
    /// <summary>
    /// True for the marker of GetDefaultVariant when it held NaN X, Y and Z; UnitsNet now refuses NaN, so
    /// the marker holds zeros and only the variant's own IsDefaultVariant is used.
    /// </summary>
    public bool IsDefaultVariant()
    {
        if (this.Name == "")
        {
            if (double.IsNaN(this.X.Meters))
            {
                if (double.IsNaN(this.Y.Meters))
                {
                    if (double.IsNaN(this.Z.Meters))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public ScageBusinessLibrary.Phasage.IFoxtaGroupiePile Copy()
    {
       return new ScageBusinessLibrary.Phasage.FoxtaGroupiePile()
        {
            Name = this.Name,
            X = this.X,
            Y = this.Y,
            Z = this.Z
        };
    }

    /// <summary>
    /// False for null; otherwise the name, X, Y and Z must all match, with the name compared by
    /// ordinal string equality.
    /// </summary>
    public bool IsEqual(IFoxtaGroupiePile? other)
    {
        if (other == null)
        {
            return false;
        }

        if (other.Name == this.Name)
        {
            if (other.X.Equals(this.X))
            {
                if (other.Y.Equals(this.Y))
                {
                    if (other.Z.Equals(this.Z))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns a new object on each call, so a caller can change it without affecting other
    /// defaults.
    /// </summary>
    public static ScageBusinessLibrary.Phasage.IFoxtaGroupiePile GetDefaultVariant()
    {
        return new ScageBusinessLibrary.Phasage.FoxtaGroupiePile()
        {
            Name = "",
            X = UnitsNet.Length.FromMeters(0),
            Y = UnitsNet.Length.FromMeters(0),
            Z = UnitsNet.Length.FromMeters(0)
        };
    }
}
