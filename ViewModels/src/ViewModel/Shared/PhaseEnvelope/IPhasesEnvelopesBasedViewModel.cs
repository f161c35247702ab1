/*
 * Defines EnumGraphTable, the choice between showing a graph and a table. It also declares the
 * base for views built on phases and envelopes: the envelopes view model, Sls/Uls and graph/table
 * selectors, a calculate command, a settable ToReload flag and ReloadResultsSync.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Shared;
using System.Windows.Input;
using SydeNo.ViewModels;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Shared.PhaseEnvelope
{
    public enum EnumGraphTable
    {
        Graph,
        Table
    }

    public interface IPhasesEnvelopesBasedViewModel : IDataViewModelBased, IViewModelBased, IContainsResultViewModel, IUndoableDataVm<IScageFile>
    {
        IEnvelopesViewModel EnvelopesViewModel { get; }
        EnumSlsUls ShowElsElu { get; set; }
        string ElsEluLocalizedText { get; }
        EnumGraphTable ShowGraphTable { get; set; }
        /// <summary>
        /// ReloadResultsSync returns void, next to the ReloadResults inherited from
        /// IContainsResultViewModel, which returns a Task.
        /// </summary>
        void ReloadResultsSync();
        ICommand CalculateCommand { get; }
        bool ToReload { get; set; }
    }
}
