/*
 * ULS design results for a section. It has the same shape as the SLS counterpart: calculation
 * side, positive and negative flexural results, and left and right steel areas inherited from
 * IDesign. It adds a shear result.
 */
using ScageBusinessLibrary.Results.Design.Shared;
using ScageBusinessLibrary.Results.Design.Uls.Shear;

namespace ScageBusinessLibrary.Results.Design.Uls
{
    public interface ISectionDesignResultsUls : IDesign
    {
        #region Properties

        EnumCalculationSide CalculationSide { get; set; }
        ISectionDesignResultsUlsFlexural PositiveFlexural { get; set; }
        ISectionDesignResultsUlsFlexural NegativeFlexural { get; set; }
        ISectionDesignResultsUlsShear Shear { get; set; }

        #endregion

        #region Clone Methods

        /// <summary>
        /// Copies instance
        /// </summary>
        /// <returns>ISectionDesignResultsUls.</returns>
        ISectionDesignResultsUls Copy();

        #endregion
    }
}
