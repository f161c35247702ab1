using System.Collections.Generic;
using System.Linq;
using ScageBusinessLibrary.Phasage;
using DalveNo.DiagramManager;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Holds the results of each load section of one phase. GetValues returns LoadResults itself,
    /// not a copy.
    /// </summary>
    public class PhaseResult : IPhaseResult
    {
        #region Constructor

        public PhaseResult()
        {
        }

        /// <summary>
        /// Keeps the phase; LoadResults starts empty until GenerateLoadsResultsFromPhase or the
        /// caller fills it.
        /// </summary>
        public PhaseResult(IPhase phase)
        {
            Phase = phase;
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public IPhase Phase { get; set; }

        /// <inheritdoc />
        public List<ILoadsSectionResults> LoadResults { get; set; } = new List<ILoadsSectionResults>();

        #endregion

        #region Functions

        /// <inheritdoc />
        public void GenerateLoadsResultsFromPhase()
        {
            // One result per load section of the phase, in the phase's order.
            LoadResults = Phase.LoadsSection
                .Select(loads => (ILoadsSectionResults)new LoadsSectionResults { Loads = loads })
                .ToList();
        }

        /// <inheritdoc />
        public List<ILoadsSectionResults> GetValues()
        {
            return LoadResults;
        }

        #endregion
    }
}
