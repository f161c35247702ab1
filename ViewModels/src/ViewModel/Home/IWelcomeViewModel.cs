/*
 * Declares the home screen. It exposes recent files and favourite recent files, both of the nested
 * RecentFileViewModel type, and a Visibility value for the favourites area. MvvmLight relay
 * commands toggle a favourite, create a file, open from a string argument or with no argument, and
 * show the calculator or help.
 */
using GalaSoft.MvvmLight.Command;
using ScageBusinessLibrary;
using System.Collections.Generic;
using System.Windows;
using SydeNo.ViewModels;
using static ViewModels.ViewModel.Home.WelcomeViewModel;

namespace ViewModels.ViewModel.Home
{
    public interface IWelcomeViewModel : IViewModelBased, IUndoableDataVm<IScageFile>
    {
        #region Properties

        RelayCommand<RecentFileViewModel> ChangeFavorite { get; }

        IEnumerable<RecentFileViewModel> FavoritesRecentFiles { get; }

        /// <summary>
        /// Typed as WPF Visibility rather than bool, so the view can bind it directly.
        /// </summary>
        Visibility HasFavoritesVisibility { get; }

        RelayCommand NewFileCommand { get; }

        RelayCommand<string> OpenCommand { get; }

        RelayCommand OpenFileCommand { get; }

        IEnumerable<RecentFileViewModel> RecentFiles { get; }

        RelayCommand ShowCalculatorCommand { get; }

        RelayCommand ShowHelpCommand { get; }

        #endregion
    }
}
