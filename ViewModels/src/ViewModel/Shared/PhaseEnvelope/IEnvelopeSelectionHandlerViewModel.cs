/*
 * Declares envelope selection: a list of envelope line view models and the settable selected line.
 */
using Common;
using ScageBusinessLibrary;
using SydeNo.ViewModels;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Shared.PhaseEnvelope
{
    public interface IEnvelopeSelectionHandlerViewModel : IDataViewModelBased, IViewModelBased, IUndoableDataVm<IScageFile>
    {
        /// <summary>
        /// The list is read-only as a property, but its contents can change.
        /// </summary>
        RangeObservableCollection<ILineEnvelopeViewModel> EnvelopeLines { get; }
        ILineEnvelopeViewModel SelectedEnvelope { get; set; }
    }
}
