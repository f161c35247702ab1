using ScageBusinessLibrary.Loads;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Loads of a section with the steel required for ULS and for SLS.
    /// </summary>
    public interface ILoadsSectionResultsModule1
    {
        /// <summary>
        /// Gets or sets the loads.
        /// </summary>
        /// <value>The loads.</value>
        ILoadsSection Loads { get; set; }
        /// <summary>
        /// ULS and SLS needs are kept apart; the governing one is not picked here.
        /// </summary>
        ISteelSectionsSet RequiredSteelSectionsUls { get; set; }
        ISteelSectionsSet RequiredSteelSectionsSls { get; set; }
    }
}
