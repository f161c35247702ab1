/*
 * Lists every graph kind the program knows, covering loads, cage quantities, mobilised stresses,
 * and ULS and SLS allowable values, stresses and cracks; IPhasage keeps the ones currently
 * displayed.
 */
namespace ScageBusinessLibrary.Phasage;

public enum EnumGraph
{
    Bending, 
    Shear, 
    Axial,
    Longitudinal, 
    Transversal, 
    CageLongitudinal,
    CageTransversal,
    BendingX,
    BendingY,
    ShearX,
    ShearY,
    TauFlexuralMobilised, 
    MCombined,
    TauShearMobilised, 
    VCombined,
    TensileSteelStress, 
    ConcreteCompressiveStress, 
    CircularSlsCrack,
    /// <summary>
    /// These entries and the ones below pair each allowable quantity with a delta variant, followed
    /// by SLS stresses and crack.
    /// </summary>
    UlsAllowableBending,
    UlsDeltaAllowableBending,
    UlsAllowableShear,
    UlsDeltaAllowableShear,
    SlsAllowableBending,
    SlsDeltaAllowableBending,
    SlsSteelStress,
    SlsConcreteStress,
    SlsCrack
}
