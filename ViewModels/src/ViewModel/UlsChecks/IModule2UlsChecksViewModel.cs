/*
 * Declares the container for the Uls cage checks card. It has layout container and
 * result-reloading contracts and, unlike IModule2ChecksViewModel, no validity flag.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.UlsChecks
{
    public interface IModule2UlsChecksViewModel : IViewModelBased, IContainsResultViewModel, ILayoutContainer, IUndoableDataVm<IScageFile>
    {
        ICageUlsChecksViewModel CageUlsChecksViewModel { get; }
    }
}
