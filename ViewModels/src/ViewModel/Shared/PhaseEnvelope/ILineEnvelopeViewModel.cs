/*
 * Declares one envelope row. It holds a number, a name, the Uls and Sls situations, the related
 * phases with one selected, the wrapped IEnvelope, separate Uls and Sls graph results and its
 * SigmaSls zone rows.
 */
using Common;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Wall;
using SydeNo.ViewModels;
using ViewModels.ObservableModels;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Shared.PhaseEnvelope
{
    public interface ILineEnvelopeViewModel : IDataViewModelBased, IViewModelBased, IUndoableDataVm<IScageFile>
    {
        int Number { get; set; }
        string Name { get; set; }
        EnumUlsSituation UlsSituation { get; set; }
        EnumSlsSituation SlsSituation { get; set; }
        RangeObservableCollection<ILinePhaseViewModel> RelatedPhases { get; }
        ILinePhaseViewModel SelectedPhase { get; set; }
        IEnvelope Envelope { get; }
        /// <summary>
        /// ResultsUls and ResultsSls are settable, so graph results computed outside the row can be
        /// stored on it.
        /// </summary>
        EnvelopeGraphResult ResultsUls { get; set; }
        EnvelopeGraphResult ResultsSls { get; set; }
        RangeObservableCollection<ILineSigmaSlsZoneViewModel> LineSigmaSlsZones { get; }
        /// <summary>
        /// ResetPhaseSelection sits beside the settable SelectedPhase and takes no arguments.
        /// </summary>
        void ResetPhaseSelection();
    }
}
