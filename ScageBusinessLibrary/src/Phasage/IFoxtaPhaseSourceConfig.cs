/*
 * Configures a Foxta phase source: the file, the model type and whether it may change, and the
 * Piecoef, Taspie and Groupie variant lists. It also holds the variants selected per direction,
 * the Piecoef load cases for X and Y, and operations that reset the lists or the whole config.
 */
using System.Collections.Generic;

namespace ScageBusinessLibrary.Phasage;

public interface IFoxtaPhaseSourceConfig
{
    string PhaseSourceFile { get; set; } 
    EnumFoxtaPhaseSourceModelType FoxtaPhaseSourceModelType { get; set; }
    bool CanChangePhaseSourceModelType { get; set; }
    List<IFoxtaVariant> PiecoefVariants { get; set; }
    List<IFoxtaVariant> TaspieVariants { get; set; }
    List<IFoxtaVariant> GroupieVariants { get; set; }
    IFoxtaVariant GroupieVariant { get; set; }
    IFoxtaVariant DirectionXPiecoefVariant { get; set; }
    IFoxtaVariant DirectionYPiecoefVariant { get; set; }
    IFoxtaVariant DirectionZTaspieVariant { get; set; }
    string DirectionXPiecoefLoadCase { get; set; }
    string DirectionYPiecoefLoadCase { get; set; }
    void ResetLists();
    void ResetConfig();
}
