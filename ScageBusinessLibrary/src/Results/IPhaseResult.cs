using System.Collections.Generic;
using System.Linq;
using ScageBusinessLibrary.Phasage;
using Unity;
using DalveNo.DiagramManager;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Describes all loads values issued from a given phase
    /// </summary>
    public interface IPhaseResult : IDiagram<ILoadsSectionResults>
    {
        #region Properties

        /// <inheritdoc cref="ScageBusinessLibrary.Phasage.IPhase"/>
        IPhase Phase { get; set; }

        /// <summary>
        /// Filled by GenerateLoadsResultsFromPhase from Phase, so set Phase first.
        /// </summary>
        List<ILoadsSectionResults> LoadResults { get; set; }

        #endregion


        #region Functions

        /// <summary>
        /// Builds LoadResults from Phase.
        /// </summary>
        void GenerateLoadsResultsFromPhase();

        #endregion
    }
}
