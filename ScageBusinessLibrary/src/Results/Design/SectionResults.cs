using System;
using ScageBusinessLibrary.Results.Checks;
using ScageBusinessLibrary.Results.Design.Uls.Flexural.MuAnalysis;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design
{
    /// <summary>
    /// Results of one section: design, SLS checks, validity flags and the steel positions used.
    /// Design and SlsCheck are created here, so nested initialisers can fill them.
    /// </summary>
    [Serializable]
    public class SectionResults : ISectionResults
    {
        #region Properties

        /// <inheritdoc />
        public bool IsUlsValid { get; set; }

        /// <inheritdoc />
        public bool IsSlsValid { get; set; }

        /// <inheritdoc />
        public ISectionDesignResults Design { get; set; } = new SectionDesignResults();

        /// <inheritdoc />
        public ISectionCheckResultsSls SlsCheck { get; set; } = new SectionCheckResultsSls();

        /// <inheritdoc />
        public IMuAnalysisSideResults MuAnalysisPos { get; set; }

        /// <inheritdoc />
        public IMuAnalysisSideResults MuAnalysisNeg { get; set; }

        /// <inheritdoc />
        public double DeltaPrime { get; set; }

        /// <inheritdoc />
        public Length BottomSteelPositionFromTop { get; set; }

        /// <inheritdoc />
        public Length TopSteelPositionFromTop { get; set; }

        #endregion

        #region Clone Methods

        /// <inheritdoc />
        public ISectionResults Copy()
        {
            // The Mu analyses are shared with the source; design and checks are copied.
            return new SectionResults
            {
                IsUlsValid = IsUlsValid,
                IsSlsValid = IsSlsValid,
                Design = Design?.Copy(),
                SlsCheck = SlsCheck?.Copy(),
                MuAnalysisPos = MuAnalysisPos,
                MuAnalysisNeg = MuAnalysisNeg,
                DeltaPrime = DeltaPrime,
                BottomSteelPositionFromTop = BottomSteelPositionFromTop,
                TopSteelPositionFromTop = TopSteelPositionFromTop
            };
        }

        #endregion
    }
}
