/*
 * Declares the container for the cage checks card, adding a validity flag plus layout container
 * and result-reloading contracts.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.SlsChecks
{
    public interface IModule2ChecksViewModel : IViewModelBased, IContainsResultViewModel, ILayoutContainer, IUndoableDataVm<IScageFile>
    {
        ICageChecksViewModel CageChecksViewModel { get; }
        bool IsValid { get; }
    }
}
