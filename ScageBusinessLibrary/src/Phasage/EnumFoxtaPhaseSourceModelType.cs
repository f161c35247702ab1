/*
 * Names the two Foxta model types a phase source config can select.
 */
namespace ScageBusinessLibrary.Phasage;

public enum EnumFoxtaPhaseSourceModelType
{
    Piecoef_Taspie, Groupie
}
