using UnitsNet;
using UnitsNet.Units;

namespace ScageBusinessLibrary.Results.Circular
{
    /// <summary>
    /// Reinforced concrete results for the whole circular cage, across all its levels.
    /// </summary>
    public interface ICircularCageResults
    {
        #region Properties

        /// <summary>
        /// Envelope of validity domains over all levels, as opposed to per-phase results.
        /// </summary>
        ICircularEnvelopeResult EnvelopeResult { get; set; }

        /// <summary>
        /// Level offset that applies to the cage results.
        /// </summary>
        Length OffsetLength { get; set; }

        /// <inheritdoc cref="ScageBusinessLibrary.Results.Circular.IAvailableCircularSteelSectionsDiagrams"/>
        IAvailableCircularSteelSectionsDiagrams PracticalSteelSections { get; set; }

        /// <summary>
        /// Gets or sets the minimal longitudinal steel section.
        /// </summary>
        /// <value>The minimal longitudinal steel section.</value>
        Area MinimalLongitudinalSteelSection { get; set; }

        /// <summary>
        /// Gets or sets the minimal transversal steel section.
        /// </summary>
        /// <value>The minimal transversal steel section.</value>
        Area MinimalTransversalSteelSection { get; set; }

        /// <summary>
        /// Gets or sets the circular section.
        /// </summary>
        /// <value>The circular section.</value>
        ScageBusinessLibrary.Results.Circular.CircularSection CircularSection { get; set; }

        /// <summary>
        /// Gets or sets the maximal longitudinal steel section.
        /// </summary>
        /// <value>The maximal longitudinal steel section.</value>
        Area MaximalLongitudinalSteelSection { get; set; }

        #endregion
    }
}
