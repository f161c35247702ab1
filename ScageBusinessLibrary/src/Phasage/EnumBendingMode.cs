/*
 * Lists the simple, compound, per-axis and biaxial bending modes a phase can use.
 */
namespace ScageBusinessLibrary.Phasage;

public enum EnumBendingMode
{
    Simple,
    Compound,
    SimpleFlexionX,
    SimpleFlexionY,
    CompoundFlexionX,
    CompoundFlexionY,
    BiaxialFlexion,
    CombinedBiaxialFlexion
}
