/*
 * Serializable SLS simple-bending design result for one section: the loads, the status, several
 * coefficients, steel areas by role and by face, moments, concrete and steel stresses, and the
 * lengths Zc and X. Copy duplicates it so that editing the copy leaves the source alone.
 */
using System;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.Sls.Flexural.SimpleBending;

/// <summary>
/// AsTraction and AsCompression hold steel by role, while AsTop and AsBottom hold it by face; the
/// owning SLS design result reads only AsTop and AsBottom.
/// </summary>
[Serializable]
public class SectionDesignResultsSlsFlexural : Flexural.Interfaces.ISectionDesignResultsSlsFlexural
{
    /// <inheritdoc />
    public Loads.ILoadsSection LoadsSection { get; set; }

    /// <inheritdoc />
    public Wall.EnumCompoundBendingStatus FlexuralSectionStatus { get; set; }

    /// <inheritdoc />
    public double AlphaE { get; set; }

    /// <inheritdoc />
    public double AlphaS { get; set; }

    /// <inheritdoc />
    public double AlphaSLimite { get; set; }

    /// <inheritdoc />
    public bool As2Needed { get; set; }

    /// <inheritdoc />
    public Area AsTraction { get; set; }

    /// <inheritdoc />
    public Area AsCompression { get; set; }

    /// <inheritdoc />
    public Area AsBottom { get; set; }

    /// <inheritdoc />
    public Area AsTop { get; set; }

    /// <inheritdoc />
    public Torque Mrc { get; set; }

    /// <inheritdoc />
    public Torque MR { get; set; }

    /// <inheritdoc />
    public double MuCs { get; set; }

    /// <inheritdoc />
    public Pressure SigmaConcreteMax { get; set; }

    /// <inheritdoc />
    public Pressure SigmaConcreteMin { get; set; }

    /// <inheritdoc />
    public Pressure SigmaS1 { get; set; }

    /// <inheritdoc />
    public Pressure SigmaS2 { get; set; }

    /// <inheritdoc />
    public Pressure SigmaSteelTop { get; set; }

    /// <inheritdoc />
    public Length Zc { get; set; }

    /// <inheritdoc />
    public Length X { get; set; }

    /// <inheritdoc />
    public Flexural.Interfaces.ISectionDesignResultsSlsFlexural Copy()
    {
        // All 20 properties are carried over. Value types are copied directly, and LoadsSection
        // goes through its own Copy, staying null when the source has none. A property added to
        // the class must be added here too, or copies will hold its default.
        return new SectionDesignResultsSlsFlexural
        {
            AlphaE = AlphaE,
            AlphaS = AlphaS,
            AlphaSLimite = AlphaSLimite,
            As2Needed = As2Needed,
            AsBottom = AsBottom,
            AsCompression = AsCompression,
            AsTop = AsTop,
            AsTraction = AsTraction,
            FlexuralSectionStatus = FlexuralSectionStatus,
            LoadsSection = LoadsSection?.Copy(),
            MR = MR,
            Mrc = Mrc,
            MuCs = MuCs,
            SigmaConcreteMax = SigmaConcreteMax,
            SigmaConcreteMin = SigmaConcreteMin,
            SigmaS1 = SigmaS1,
            SigmaS2 = SigmaS2,
            SigmaSteelTop = SigmaSteelTop,
            X = X,
            Zc = Zc,
        };
    }
}
