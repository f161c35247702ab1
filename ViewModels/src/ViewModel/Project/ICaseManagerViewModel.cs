/*
 * Declares the case manager. It splits case view models into favorite and non-favorite lists,
 * exposes MvvmLight commands for single cases and accepts drag-and-drop drops through IDropTarget.
 */
using GalaSoft.MvvmLight.Command;
using GongSolutions.Wpf.DragDrop;
using ScageBusinessLibrary;
using System.Collections.ObjectModel;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Project
{
    public interface ICaseManagerViewModel : IViewModelBased, IDropTarget, IUndoableDataVm<IScageFile>
    {
        ObservableCollection<IScageCaseViewModel> FavoriteCases { get; }
        ObservableCollection<IScageCaseViewModel> NotFavoriteCases { get; }
        /// <summary>
        /// NewCase takes no parameter. Delete, Clone, ChangeFavorite and SetCurrent each receive
        /// the case view model they act on.
        /// </summary>
        RelayCommand NewCase { get; }
        RelayCommand<IScageCaseViewModel> Delete { get; }
        RelayCommand<IScageCaseViewModel> Clone { get; }
        RelayCommand<IScageCaseViewModel> ChangeFavorite { get; }
        RelayCommand<IScageCaseViewModel> SetCurrent { get; }
        IScageCaseViewModel CurrentCase { get; }
        bool ShowSeparator { get; }
    }
}
