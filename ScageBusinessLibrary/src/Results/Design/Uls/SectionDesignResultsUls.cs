using System;
using ScageBusinessLibrary.Results.Design.Shared;
using ScageBusinessLibrary.Results.Design.Uls.Shear;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.Uls;

/// <summary>
/// Holds the ultimate-load bending results for a wall section, one set per bending sign, with the
/// shear results, and reduces them to a steel area per face according to the calculation side.
/// </summary>
[Serializable]
public class SectionDesignResultsUls : ISectionDesignResultsUls
{
    #region Constructor

    public SectionDesignResultsUls(EnumCalculationSide calculationSide,
        ISectionDesignResultsUlsFlexural positiveFlexural,
        ISectionDesignResultsUlsFlexural negativeFlexural)
    {
        PositiveFlexural = positiveFlexural;
        NegativeFlexural = negativeFlexural;
        CalculationSide = calculationSide;
    }

    /// <summary>
    /// Both sides start as empty result objects, so they can be filled without null checks.
    /// </summary>
    public SectionDesignResultsUls()
    {
        PositiveFlexural = new UlsDesignRectangularBendingResults();
        NegativeFlexural = new UlsDesignRectangularBendingResults();
    }

    #endregion

    #region Interface implementation

    /// <inheritdoc />
    public EnumCalculationSide CalculationSide { get; set; }

    /// <inheritdoc />
    public ISectionDesignResultsUlsFlexural PositiveFlexural { get; set; }

    /// <inheritdoc />
    public ISectionDesignResultsUlsFlexural NegativeFlexural { get; set; }

    /// <inheritdoc />
    public ISectionDesignResultsUlsShear Shear { get; set; }

    /// <inheritdoc />
    public Area AsRight
    {
        get
        {
            // As for the SLS results: a positive side takes the positive bending, a negative side
            // the negative one, any other side the larger of the two top areas.
            if (CalculationSide == EnumCalculationSide.Positive)
            {
                return PositiveFlexural.AsTop;
            }

            if (CalculationSide == EnumCalculationSide.Negative)
            {
                return NegativeFlexural.AsTop;
            }

            return Area.FromSquareMeters(Math.Max(PositiveFlexural.AsTop.SquareMeters,
                NegativeFlexural.AsTop.SquareMeters));
        }
    }

    /// <inheritdoc />
    public Area AsLeft
    {
        get
        {
            if (CalculationSide == EnumCalculationSide.Positive)
            {
                return PositiveFlexural.AsBottom;
            }

            if (CalculationSide == EnumCalculationSide.Negative)
            {
                return NegativeFlexural.AsBottom;
            }

            return Area.FromSquareMeters(Math.Max(PositiveFlexural.AsBottom.SquareMeters,
                NegativeFlexural.AsBottom.SquareMeters));
        }
    }

    /// <inheritdoc />
    public ISectionDesignResultsUls Copy()
    {
        return new SectionDesignResultsUls
        {
            CalculationSide = CalculationSide,
            PositiveFlexural = PositiveFlexural?.Copy(),
            NegativeFlexural = NegativeFlexural?.Copy(),
            Shear = Shear?.Copy()
        };
    }

    #endregion
}
