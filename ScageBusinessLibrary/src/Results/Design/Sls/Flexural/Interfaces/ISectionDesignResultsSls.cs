/*
 * SLS design results for a section. It inherits the left and right steel areas from IDesign,
 * records which moment side was calculated, and holds the positive and negative flexural results.
 */
using ScageBusinessLibrary.Results.Design.Shared;

namespace ScageBusinessLibrary.Results.Design.Sls.Flexural.Interfaces
{
    public interface ISectionDesignResultsSls : IDesign
    {
        #region Properties

        EnumCalculationSide CalculationSide { get; set; }
        ISectionDesignResultsSlsFlexural PositiveFlexural { get; set; }
        ISectionDesignResultsSlsFlexural NegativeFlexural { get; set; }

        #endregion

        #region Clone Methods

        /// <summary>
        /// Copies instance
        /// </summary>
        /// <returns>ISectionDesignResultsSls.</returns>
        ISectionDesignResultsSls Copy();

        #endregion
    }
}
