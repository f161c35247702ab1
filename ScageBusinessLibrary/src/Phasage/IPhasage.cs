/*
 * Manages a project's phases, phase sources and envelopes. Phases are read-only through this
 * contract, so they change only through its add and remove methods. Envelopes gather phases, and
 * the phases not yet in any envelope can be listed. A selected envelope, a selected phase and the
 * displayed graphs are also tracked.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Results;

namespace ScageBusinessLibrary.Phasage;

public interface IPhasage
{
    IPhasageParameters PhasageParameters { get; set; }
    IReadOnlyList<IPhase> Phases { get; }
    List<IPhaseSource> PhaseSources { get; set; }
    List<IEnvelope> Envelopes { get; }
    IEnvelope SelectedEnvelope { get; set; }
    IPhase SelectedPhase { get; set; }
    List<EnumGraph> DisplayedGraphs { get; set; }
    IList<IPhase> GetPhasesForEnvelope(IEnvelope envelope);
    IEnumerable<IPhase> GetUnassignedPhases();
    void AddPhaseSource();
    void AddPhaseSource(IPhaseSource phaseSource);
    void RemovePhaseSourceAt(int index);
    void AddPhaseRange(IList<IPhase> extractPhases);
    void AddPhase(IPhase phase);
    void RemovePhase(IPhase phase);
    void AddEnvelope(IEnvelope envelope);
    void RemoveEnvelope(IEnvelope envelope);
    void RemoveAllPhases();
}
