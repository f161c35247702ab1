/*
 * Base settings for reading phases from a source file: the file path, candidate variant lists for
 * Piecoef, Taspie and Groupie, the variant chosen for each direction, and the load case names. The
 * constructor runs ResetConfig. That first reseeds each list with one default variant and then
 * gives each chosen variant its own default. Derived classes use CopyInto to carry these settings
 * over to another configuration.
 */
using System.Collections.Generic;

namespace ScageBusinessLibrary.Phasage;

public abstract class FoxtaPhaseSourceConfig
    : IFoxtaPhaseSourceConfig
{
    public string PhaseSourceFile { get; set; } = "";

    public List<IFoxtaVariant> PiecoefVariants { get; set; } = new();

    public List<IFoxtaVariant> TaspieVariants { get; set; } = new();

    public List<IFoxtaVariant> GroupieVariants { get; set; } = new();
    public IFoxtaVariant GroupieVariant { get; set; } = new FoxtaVariant();
    private IFoxtaVariant _directionXPiecoefVariant = new FoxtaVariant();

    public IFoxtaVariant DirectionYPiecoefVariant { get; set; } = new FoxtaVariant();

    public IFoxtaVariant DirectionZTaspieVariant { get; set; } = new FoxtaVariant();

    public string DirectionXPiecoefLoadCase { get; set; } = "";
    public string DirectionYPiecoefLoadCase { get; set; } = "";

    public FoxtaPhaseSourceConfig()
    {
        // ResetConfig is virtual, so an override in a derived class runs here, before that class's
        // constructor body.
        this.ResetConfig();
    }

    public bool CanChangePhaseSourceModelType { get; set; }
    public EnumFoxtaPhaseSourceModelType FoxtaPhaseSourceModelType { get; set; }

    public IFoxtaVariant DirectionXPiecoefVariant
    {
        get => this._directionXPiecoefVariant;
        set => this._directionXPiecoefVariant = value;
    }

    protected void CopyInto(IFoxtaPhaseSourceConfig toCopy)
    {
        toCopy.PhaseSourceFile = this.PhaseSourceFile;
        toCopy.CanChangePhaseSourceModelType = this.CanChangePhaseSourceModelType;
        toCopy.FoxtaPhaseSourceModelType = this.FoxtaPhaseSourceModelType;

        // Chosen variants are deep copied through Copy, and a null one stays null; the three lists
        // are not copied.
        toCopy.GroupieVariant = this.GroupieVariant?.Copy();
        toCopy.DirectionXPiecoefVariant = this.DirectionXPiecoefVariant?.Copy();
        toCopy.DirectionYPiecoefVariant = this.DirectionYPiecoefVariant?.Copy();
        toCopy.DirectionZTaspieVariant = this.DirectionZTaspieVariant?.Copy();

        toCopy.DirectionXPiecoefLoadCase = this.DirectionXPiecoefLoadCase;
        toCopy.DirectionYPiecoefLoadCase = this.DirectionYPiecoefLoadCase;
    }

    /// <summary>
    /// Afterwards each list holds exactly one default variant.
    /// </summary>
    public void ResetLists()
    {
        this.PiecoefVariants.Clear();
        this.PiecoefVariants.Add(FoxtaVariant.GetDefaultVariant());
        this.TaspieVariants.Clear();
        this.TaspieVariants.Add(FoxtaVariant.GetDefaultVariant());
        this.GroupieVariants.Clear();
        this.GroupieVariants.Add(FoxtaVariant.GetDefaultVariant());
    }

    public virtual void ResetConfig()
    {
        //First reset the Lists. This is because Piecoef etc, attribute a variant to this variables,
        //so that we don't have null references errors
        this.ResetLists();
        this.CanChangePhaseSourceModelType = true;


        // Fresh defaults, which are separate objects from the ones placed in the lists.
        this.GroupieVariant = FoxtaVariant.GetDefaultVariant();
        this.DirectionXPiecoefVariant = FoxtaVariant.GetDefaultVariant();
        this.DirectionYPiecoefVariant = FoxtaVariant.GetDefaultVariant();
        this.DirectionZTaspieVariant = FoxtaVariant.GetDefaultVariant();

        this.DirectionXPiecoefLoadCase = "";
        this.DirectionYPiecoefLoadCase = "";
    }
}
