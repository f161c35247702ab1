/*
 * Combines the positive- and negative-bending SLS flexural results of a section and derives the
 * steel area for each face from the calculation side. AsRight reads AsTop and AsLeft reads
 * AsBottom of the chosen result, or the larger of the two when the side is neither positive nor
 * negative. Copy deep-copies both results.
 */
using System;
using ScageBusinessLibrary.Results.Design.Shared;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.Sls;

public class SectionDesignResultsSls : Flexural.Interfaces.ISectionDesignResultsSls, IDesign
{
    #region Constructor

    /// <summary>
    /// The two flexural results are stored as passed, with no null check, yet the getters and Copy
    /// need both to be non-null.
    /// </summary>
    public SectionDesignResultsSls(EnumCalculationSide calculationSide,
        Flexural.Interfaces.ISectionDesignResultsSlsFlexural slsRectangularSimpleBendingPositive,
        Flexural.Interfaces.ISectionDesignResultsSlsFlexural slsRectangularSimpleBendingNegative)
    {
        PositiveFlexural = slsRectangularSimpleBendingPositive;
        NegativeFlexural = slsRectangularSimpleBendingNegative;
        CalculationSide = calculationSide;
    }

    /// <summary>
    /// Both flexural results start blank, and CalculationSide keeps the enum's default value.
    /// </summary>
    public SectionDesignResultsSls()
    {
        PositiveFlexural = new Flexural.SimpleBending.SectionDesignResultsSlsFlexural();
        NegativeFlexural = new Flexural.SimpleBending.SectionDesignResultsSlsFlexural();
    }

    #endregion

    #region Interface implementation

    /// <inheritdoc />
    public Flexural.Interfaces.ISectionDesignResultsSlsFlexural PositiveFlexural { get; set; }

    /// <inheritdoc />
    public Flexural.Interfaces.ISectionDesignResultsSlsFlexural NegativeFlexural { get; set; }

    /// <inheritdoc />
    public EnumCalculationSide CalculationSide { get; set; }

    /// <inheritdoc />
    public Area AsRight
    {
        get
        {
            // A positive side takes only the positive-bending results, and a negative side takes
            // only the negative ones.
            if (CalculationSide == EnumCalculationSide.Positive)
            {
                return PositiveFlexural.AsTop;
            }

            if (CalculationSide == EnumCalculationSide.Negative)
            {
                return NegativeFlexural.AsTop;
            }

            // Any other side is governed by the larger top area; for example, 12 cm² positive and
            // 8 cm² negative give 12 cm², returned in square meters as 0.0012 m².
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

            // Same rule as AsRight, applied to the bottom areas.
            return Area.FromSquareMeters(Math.Max(
                PositiveFlexural.AsBottom.SquareMeters, NegativeFlexural.AsBottom.SquareMeters));
        }
    }

    /// <inheritdoc />
    public Flexural.Interfaces.ISectionDesignResultsSls Copy()
    {
        // Both flexural results are copied through their own Copy, so the copy can be changed
        // without touching this instance.
        return new SectionDesignResultsSls
        {
            CalculationSide = CalculationSide,
            PositiveFlexural = PositiveFlexural.Copy(),
            NegativeFlexural = NegativeFlexural.Copy()
        };
    }
    #endregion
}
