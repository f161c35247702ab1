/*
 * Declares one SigmaSls zone row, which exposes only its observable zone through a read-only
 * property.
 */
using ScageBusinessLibrary;
using SydeNo.ViewModels;
using ViewModels.ObservableModels;

namespace ViewModels.ViewModel.Shared.PhaseEnvelope
{
    public interface ILineSigmaSlsZoneViewModel : IViewModelBased, IUndoableDataVm<IScageFile>
    {
        IObservableSigmaSlsZone ValidatableSigmaSlsZone { get; }
    }
}
