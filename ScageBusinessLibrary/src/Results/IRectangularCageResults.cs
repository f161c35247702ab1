using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Rectangular cage results: envelope, per-phase results and practical steel diagrams.
    /// </summary>
    public interface IRectangularCageResults
    {
        #region Properties

        IEnvelopeResults EnvelopeResults { get; set; }

        /// <summary>
        /// Level offset that applies to the cage results.
        /// </summary>
        Length OffsetLength { get; set; }

        /// <summary>
        /// One entry per phase.
        /// </summary>
        List<IPhaseResult> PhaseResults { get; set; }

        /// <summary>
        /// Gets or sets the practical steel sections.
        /// </summary>
        /// <value>The practical steel sections.</value>
        IAvailableSteelSectionsDiagrams PracticalSteelSections { get; set; }

        #endregion
    }
}
