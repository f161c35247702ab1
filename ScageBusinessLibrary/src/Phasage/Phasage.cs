/*
 * Holds the phase model of a project: numbered phase sources, phases, and envelopes that phases
 * may reference. A phase points to its envelope through RefEnvelope, so the phases of an envelope
 * and the unassigned phases are both found by filtering the phase list. Selecting an envelope can
 * also move the selected phase to that envelope's first phase. Phase source numbers stay 1-based
 * and gapless as long as sources are added and removed through the methods here.
 */
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;

namespace ScageBusinessLibrary.Phasage
{
    public class Phasage : IPhasage
    {
        public List<IPhaseSource> PhaseSources { get; set; } = new List<IPhaseSource>();
        /// <summary>
        /// Phases are private and exposed read-only through Phases, so changes go through the Add
        /// and Remove methods below.
        /// </summary>
        readonly IList<IPhase> _phases;
        readonly List<IEnvelope> _envelopes;
        public List<EnumGraph> DisplayedGraphs { get; set; } = new List<EnumGraph>
        {
            EnumGraph.Bending,
            EnumGraph.Shear,
            EnumGraph.Axial,
            EnumGraph.Longitudinal,
            EnumGraph.Transversal,
            EnumGraph.CageLongitudinal,
            EnumGraph.CageTransversal,
            EnumGraph.UlsAllowableBending,
            EnumGraph.UlsDeltaAllowableBending,
            EnumGraph.UlsAllowableShear,
            EnumGraph.UlsDeltaAllowableShear,
            EnumGraph.SlsAllowableBending,
            EnumGraph.SlsDeltaAllowableBending,
            EnumGraph.SlsSteelStress,
            EnumGraph.SlsConcreteStress,
            EnumGraph.SlsCrack,
            EnumGraph.BendingX,
            EnumGraph.BendingY,
            EnumGraph.ShearX,
            EnumGraph.ShearY
        };

        public Phasage()
        {
            _phases = new List<IPhase>();
            _envelopes = new List<IEnvelope>();
            PhasageParameters = new PhasageParameters();
        }

        public IReadOnlyList<IPhase> Phases => (IReadOnlyList<IPhase>)_phases;
        public IPhasageParameters PhasageParameters { get; set; }

        /// <summary>
        /// Returns the live list, so adding to it directly has the same effect as AddEnvelope.
        /// </summary>
        public List<IEnvelope> Envelopes => _envelopes;

        private IEnvelope _selectedEnvelope;
        public IEnvelope SelectedEnvelope
        {
            get => _selectedEnvelope;
            set
            {
                _selectedEnvelope = value;
                // If no phase is selected, or the selected phase references another envelope, the
                // first phase of the new envelope is chosen. If that envelope has no phases, the
                // previous selection stays. A null envelope finds no phases.
                if (SelectedPhase == null || SelectedPhase.RefEnvelope != _selectedEnvelope)
                {
                    IList<IPhase> phases = GetPhasesForEnvelope(_selectedEnvelope);
                    if (phases.Count > 0)
                    {
                        SelectedPhase = phases[0];
                    }
                }
            }
        }

        public IPhase SelectedPhase { get; set; }
        public void AddPhaseSource()
        {
            // Resolves a new phase source from the service locator, so IPhaseSource must be
            // registered before this call.
            AddPhaseSource(ServiceLocator.Current.GetInstance<IPhaseSource>());
        }
        public void AddPhaseSource(IPhaseSource phaseSource)
        {
            PhaseSources.Add(phaseSource);
            // Numbers are 1-based and match the list position plus one, so the third source added
            // gets 3.
            phaseSource.Number = PhaseSources.Count;
        }
        public void RemovePhaseSourceAt(int index)
        {
            // An index past the end of the list is ignored.
            if (index >= PhaseSources.Count)
            {
                return;
            }
            PhaseSources.RemoveAt(index);
            // Later sources shift down by one to keep numbering gapless. For example, removing
            // index 1 from sources numbered 1, 2, 3 leaves 1, 2.
            for (int i = index; i < PhaseSources.Count; i++)
            {
                PhaseSources[i].Number--;
            }
        }

        public IList<IPhase> GetPhasesForEnvelope(IEnvelope envelope)
        {
            // Phases with no envelope never match, even when the envelope passed in is null.
            return _phases.Where(n => n.RefEnvelope != null && n.RefEnvelope.Equals(envelope)).ToList();
        }

        public void AddPhaseRange(IList<IPhase> extractPhases)
        {
            // Appends each phase in order, with no duplicate check.
            extractPhases.ToList().ForEach(n => _phases.Add(n));
        }

        public void AddPhase(IPhase phase)
        {
            _phases.Add(phase);
        }

        public void RemovePhase(IPhase phase)
        {
            _phases.Remove(phase);
        }

        public void AddEnvelope(IEnvelope envelope)
        {
            _envelopes.Add(envelope);
        }
        public void RemoveEnvelope(IEnvelope envelope)
        {
            // Phases are detached first so that none keeps a reference to the removed envelope;
            // they then appear in GetUnassignedPhases.
            foreach (var phase in GetPhasesForEnvelope(envelope)) phase.RefEnvelope = null;
            _envelopes.Remove(envelope);
        }
        public void RemoveAllPhases()
        {
            // Clears the phases only; envelopes, phase sources and both selections stay as they
            // are.
            _phases.Clear();
        }

        public IEnumerable<IPhase> GetUnassignedPhases()
        {
            // A lazy query that reflects the phase list at the time it is enumerated, not at the
            // time of the call.
            return _phases.Where(n => n.RefEnvelope == null);
        }
    }
}
