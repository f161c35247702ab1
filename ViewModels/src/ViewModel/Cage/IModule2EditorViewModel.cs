/*
 * Groups a cage editor and a cage result view model in one layout container, which also reports an
 * overall IsValid flag.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Cage
{
    public interface IModule2EditorViewModel : IViewModelBased, IContainsResultViewModel, ILayoutContainer, IUndoableDataVm<IScageFile>
    {
        ICageEditorViewModel CageEditorViewModel { get; }
        ICageResultViewModel CageResultViewModel { get; }
        bool IsValid { get; }
    }
}
