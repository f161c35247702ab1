/*
 * Builds one EnvelopeGraphResult from a list of requested EnumGraph kinds and two flags about
 * showing phases.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Phasage;
using ViewModels.ViewModel.Shared.PhaseEnvelope;

namespace ViewModels.Shared;

public interface IGraphGenerationService
{
	EnvelopeGraphResult GetGraphResults(List<EnumGraph> graphAsked, bool showPhases, bool showPhasesGraph);
}
