/*
 * Pairs the ULS and SLS design results of one section. Copy returns another ISectionDesignResults;
 * how deeply the nested results are duplicated depends on the implementing class.
 */
using ScageBusinessLibrary.Print;

namespace ScageBusinessLibrary.Results.Design
{
    public interface ISectionDesignResults
    {
        #region Properties

        ScageBusinessLibrary.Results.Design.Uls.ISectionDesignResultsUls Uls { get; set; }
        ScageBusinessLibrary.Results.Design.Sls.Flexural.Interfaces.ISectionDesignResultsSls Sls { get; set; }

        #endregion

        #region Clone Methods

        /// <summary>
        /// Copies instance.
        /// </summary>
        /// <returns>ISectionDesignResults.</returns>
        ISectionDesignResults Copy();

        #endregion
    }
}
