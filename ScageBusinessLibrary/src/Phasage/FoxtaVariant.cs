// ReSharper disable once CheckNamespace

using System.Collections.Generic;
using System.Linq;

namespace ScageBusinessLibrary.Phasage;

/// <summary>
/// A named, numbered variant holding Groupie piles and load cases, plus one selected pile and one
/// selected load case.
/// </summary>
public class FoxtaVariant : ScageBusinessLibrary.Phasage.IFoxtaVariant
{
    public string Name { get; set; } = "";

    public int Serial { get; set; }

    public List<ScageBusinessLibrary.Phasage.IFoxtaGroupiePile> GroupiePiles
    {
        get;
        set;
    } =
        new();

    public ScageBusinessLibrary.Phasage.IFoxtaGroupiePile? GroupiePile { get; set; }

    public List<int> GroupieLoadCases { get; set; } =
        new();

    public int GroupieLoadCase { get; set; }

    /// <summary>
    /// Deep copy: each pile is copied and the load case list is new, so changes to the copy leave
    /// this variant unchanged.
    /// </summary>
    public ScageBusinessLibrary.Phasage.IFoxtaVariant Copy()
    {
        return new ScageBusinessLibrary.Phasage.FoxtaVariant()
        {
            Name = this.Name,
            Serial = this.Serial,
            GroupiePiles = this.GroupiePiles.Select(x => x.Copy()).ToList(),
            GroupiePile =this.GroupiePile?.Copy(),
            GroupieLoadCases = new List<int>(this.GroupieLoadCases),
            GroupieLoadCase = this.GroupieLoadCase
        };
    }

    /// <summary>
    /// In case there is only one variant and no file has been loaded
    /// </summary>
    /// <returns></returns>
    public static ScageBusinessLibrary.Phasage.IFoxtaVariant GetDefaultVariant()
    {
        // Serial −1 is what IsDefaultVariant checks; GroupiePiles stays empty.
        return new FoxtaVariant()
        {
            Name = "",
            Serial = -1,
            GroupiePile = ScageBusinessLibrary.Phasage.FoxtaGroupiePile.GetDefaultVariant()
        };
    }

    public bool IsDefaultVariant()
    {
        // A variant with a null or empty name counts as default whatever its serial.
        return string.IsNullOrEmpty(this.Name) || this.Serial == -1;
    }
}
