using System;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.Uls;

/// <summary>
/// Holds the result of one ultimate-load bending calculation of a rectangular section. The ratios
/// and strains that only some design zones compute start at NaN (the pivot unset); their Show flag
/// tells whether the calculation gave them. A steel stress is shown with its strain, the lever arm
/// Zc with AlphaU, from which it is computed.
/// </summary>
[Serializable]
public class UlsDesignRectangularBendingResults : ISectionDesignResultsUlsFlexural
{
    private EnumPivot? _pivot;

    /// <inheritdoc />
    public ILoadsSection LoadsSection { get; set; }

    /// <inheritdoc />
    public EnumCompoundBendingStatus CompoundBendingStatus { get; set; }

    /// <inheritdoc />
    public double AlphaAB { get; set; } = double.NaN;

    /// <inheritdoc />
    public bool ShowAlphaAB => !double.IsNaN(AlphaAB);

    /// <inheritdoc />
    public double AlphaLu { get; set; }

    /// <inheritdoc />
    public double AlphaU { get; set; } = double.NaN;

    /// <inheritdoc />
    public bool ShowAlphaU => !double.IsNaN(AlphaU);

    /// <inheritdoc />
    public Length AlphaUd { get; set; }

    /// <inheritdoc />
    public double AlphaUls { get; set; }

    /// <inheritdoc />
    public double AlphaR { get; set; } = double.NaN;

    /// <inheritdoc />
    public bool ShowAlphaR => !double.IsNaN(AlphaR);

    /// <inheritdoc />
    public bool As2Needed { get; set; }

    /// <inheritdoc />
    public Area As1Uls { get; set; }

    /// <inheritdoc />
    public Area As2Uls { get; set; }

    /// <inheritdoc />
    public Area AsBottom { get; set; }

    /// <inheritdoc />
    public Area AsTop { get; set; }

    /// <inheritdoc />
    public bool CalculationValide { get; set; }

    /// <inheritdoc />
    public Length CompressedConcreteHeightReal { get; set; }

    /// <inheritdoc />
    public Length CompressedConcreteHeightRectangular { get; set; }

    /// <inheritdoc />
    public double EpsilonConcreteMax { get; set; } = double.NaN;

    /// <inheritdoc />
    public double EpsilonConcreteMin { get; set; }

    /// <inheritdoc />
    public bool ShowEpsilonC => !double.IsNaN(EpsilonConcreteMax);

    /// <inheritdoc />
    public double EpsilonS1 { get; set; } = double.NaN;

    /// <inheritdoc />
    public bool ShowEpsilonS1 => !double.IsNaN(EpsilonS1);

    /// <inheritdoc />
    public double EpsilonS2u { get; set; } = double.NaN;

    /// <inheritdoc />
    public bool ShowEpsilonS2 => !double.IsNaN(EpsilonS2u);

    /// <inheritdoc />
    public double EpsilonTop { get; set; }

    /// <inheritdoc />
    public double EpsilonBottom { get; set; }

    /// <inheritdoc />
    public double MuAB { get; set; } = double.NaN;

    /// <inheritdoc />
    public bool ShowMuAB => !double.IsNaN(MuAB);

    /// <inheritdoc />
    public Torque Mab { get; set; }

    /// <inheritdoc />
    public double MuCu { get; set; } = double.NaN;

    /// <inheritdoc />
    public double MuCuFirstValue { get; set; }

    /// <inheritdoc />
    public bool ShowMuCu => !double.IsNaN(MuCu);

    /// <inheritdoc />
    public Torque MR { get; set; }

    /// <inheritdoc />
    public double MuLs { get; set; }

    /// <inheritdoc />
    public double MuR { get; set; } = double.NaN;

    /// <inheritdoc />
    public bool ShowMuR => !double.IsNaN(MuR);

    /// <inheritdoc />
    public EnumPivot Pivot
    {
        get => _pivot ?? default;
        set => _pivot = value;
    }

    /// <inheritdoc />
    public bool ShowPivot => _pivot.HasValue;

    /// <inheritdoc />
    public Pressure SigmaAs1 { get; set; }

    /// <inheritdoc />
    public Pressure SigmaAs1e { get; set; }

    /// <inheritdoc />
    public bool ShowSigmaS1 => ShowEpsilonS1;

    /// <inheritdoc />
    public Pressure SigmaAs2 { get; set; }

    /// <inheritdoc />
    public Pressure SigmaAs2u { get; set; }

    /// <inheritdoc />
    public bool ShowSigmaS2 => ShowEpsilonS2;

    /// <inheritdoc />
    public Length Zc { get; set; }

    /// <inheritdoc />
    public bool ShowZc => ShowAlphaU;

    /// <inheritdoc />
    public ISectionDesignResultsUlsFlexural Copy()
    {
        // Only LoadsSection is copied through Copy; the quantities are structs and copy by value.
        return new UlsDesignRectangularBendingResults
        {
            _pivot = _pivot,
            LoadsSection = LoadsSection?.Copy(),
            CompoundBendingStatus = CompoundBendingStatus,
            AlphaAB = AlphaAB,
            AlphaLu = AlphaLu,
            AlphaU = AlphaU,
            AlphaUd = AlphaUd,
            AlphaUls = AlphaUls,
            AlphaR = AlphaR,
            As2Needed = As2Needed,
            As1Uls = As1Uls,
            As2Uls = As2Uls,
            AsBottom = AsBottom,
            AsTop = AsTop,
            CalculationValide = CalculationValide,
            CompressedConcreteHeightReal = CompressedConcreteHeightReal,
            CompressedConcreteHeightRectangular = CompressedConcreteHeightRectangular,
            EpsilonConcreteMax = EpsilonConcreteMax,
            EpsilonConcreteMin = EpsilonConcreteMin,
            EpsilonS1 = EpsilonS1,
            EpsilonS2u = EpsilonS2u,
            EpsilonTop = EpsilonTop,
            EpsilonBottom = EpsilonBottom,
            MuAB = MuAB,
            Mab = Mab,
            MuCu = MuCu,
            MuCuFirstValue = MuCuFirstValue,
            MR = MR,
            MuLs = MuLs,
            MuR = MuR,
            SigmaAs1 = SigmaAs1,
            SigmaAs1e = SigmaAs1e,
            SigmaAs2 = SigmaAs2,
            SigmaAs2u = SigmaAs2u,
            Zc = Zc
        };
    }
}
