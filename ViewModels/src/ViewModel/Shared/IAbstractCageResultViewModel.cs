/*
 * Declares the shared contract for cage result cards. It adds a calculate command, a flag for
 * showing its button, a graph opacity and a visibility for the reloading indicator to the card,
 * layout and result-reloading contracts.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using System.Windows;
using System.Windows.Input;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Shared
{
    public interface IAbstractCageResultViewModel : ICard, IViewModelBased, ILayoutableItem, IContainsResultViewModel, IUndoableDataVm<IScageFile>
    {
        ICommand CalculateCommand { get; }
        double GraphOpacity { get; }
        bool ShowCalculateButton { get; }
        Visibility GraphReloadingVisibility { get; }
    }
}
