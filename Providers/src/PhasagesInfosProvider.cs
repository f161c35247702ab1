using System.Collections.Generic;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Loads;
using UnitsNet;

namespace Providers
{
    /// <summary>
    /// Provider for the IPhAsage containing the phases.
    /// </summary>
    public interface IPhasagesInfosProvider
    {
        /// <summary>
        /// Give if the project IP is a DoubleWall project.
        /// </summary>
        bool IsDoubleWall { get; }

        /// <summary>
        /// the source phase.
        /// </summary>
        IPhaseSource PhaseSource { get; }

        /// <summary>
        /// isDepth reports how the extracted phases are positioned.
        /// </summary>
        IList<IPhase> ExtractPhases(out bool isDepth);

        /// <summary>
        /// Loads for a phase, scaled by multiplicator; failures are reported through error.
        /// </summary>
        IList<ILoadsSection> GetResults(IPhase phase, Length multiplicator, out string error);

        /// <summary>
        /// Results for circular
        /// </summary>
        IList<ICircularLoadsSection> GetCircularResults(IPhase phase, Length multiplicator, Length maxStep, out string error);
    }

    /// <summary>
    /// Describe a phase.
    /// </summary>
    public interface IPhaseDescription
    {
        /// <summary>
        /// The name of the phase.
        /// </summary>
        string PhaseName { get; }

        /// <summary>
        /// The number of the phase.
        /// </summary>
        int PhaseNumber { get; }
    }
}
