using ScageBusinessLibrary.Results.Checks;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Uls.Flexural.MuAnalysis;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.Interfaces;

namespace ScageBusinessLibrary.Results.Design
{
    /// <summary>
    /// Full results of one section: validity flags, design, SLS checks and Mu analysis per side.
    /// </summary>
    public interface ISectionResults : IGeometryAnalysis
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether section is valid under ultimate limits state.
        /// </summary>
        /// <value><c>true</c> if this instance is ULS check is valid; otherwise, <c>false</c>.</value>
        bool IsUlsValid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether section is valid under service limits state.
        /// </summary>
        /// <value><c>true</c> if this instance is SLS check is valid; otherwise, <c>false</c>.</value>
        bool IsSlsValid { get; set; }

        /// <summary>
        /// Design gives the needed steel; SlsCheck checks the stresses with the steel in place.
        /// </summary>
        ScageBusinessLibrary.Results.Design.ISectionDesignResults Design { get; set; }
        ScageBusinessLibrary.Results.Checks.ISectionCheckResultsSls SlsCheck { get; set; }
        /// <summary>
        /// Mu analysis kept per bending sign.
        /// </summary>
        ScageBusinessLibrary.Results.Design.Uls.Flexural.MuAnalysis.IMuAnalysisSideResults MuAnalysisPos { get; set; }
        ScageBusinessLibrary.Results.Design.Uls.Flexural.MuAnalysis.IMuAnalysisSideResults MuAnalysisNeg { get; set; }

        #endregion

        #region Clone Methods

        /// <summary>
        /// Copies instance
        /// </summary>
        /// <returns>ISectionResults.</returns>
        ISectionResults Copy();

        #endregion
    }
}
