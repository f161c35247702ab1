/*
 * Chooses whether steel bars are drawn with their overall or their nominal diameter.
 */
namespace ScageBusinessLibrary.Options;

public enum EnumDiameterSteelBarRepresentation
{
    OverallDiameter,
    NominalDiameter
}
