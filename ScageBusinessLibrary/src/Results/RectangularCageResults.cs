using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Results of a rectangular cage: available steel, envelope and one result per phase.
    /// </summary>
    public class RectangularCageResults : IRectangularCageResults
    {
        /// <inheritdoc />
        public IEnvelopeResults EnvelopeResults { get; set; } = new EnvelopeResults();

        /// <inheritdoc />
        public Length OffsetLength { get; set; }

        /// <inheritdoc />
        public List<IPhaseResult> PhaseResults { get; set; } = new List<IPhaseResult>();

        /// <inheritdoc />
        public IAvailableSteelSectionsDiagrams PracticalSteelSections { get; set; } = new AvailableSteelSectionsDiagrams();
    }
}
