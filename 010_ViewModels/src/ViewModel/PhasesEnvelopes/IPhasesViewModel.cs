using GalaSoft.MvvmLight.Command;
using ScageBusinessLibrary;

namespace ViewModels.ViewModel.PhasesEnvelopes
{
    /// <summary>
    /// Commands to reload the phase list or the results.
    /// </summary>
    public interface IPhasesViewModel : ViewModels.Shared.IDataViewModelBased
    {
        RelayCommand ReloadPhasesListCommand { get; }

        RelayCommand ReloadResultsCommand { get; }
    }
}
