/*
 * Phases view model with two MvvmLight relay commands, one reloading the phases list and one
 * reloading results.
 */
using GalaSoft.MvvmLight.Command;
using ScageBusinessLibrary;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.PhasesEnvelopes
{
    public interface IPhasesViewModel : ViewModels.Shared.IDataViewModelBased, IUndoableDataVm<IScageFile>
    {
        RelayCommand ReloadPhasesListCommand { get; }

        RelayCommand ReloadResultsCommand { get; }
    }
}
