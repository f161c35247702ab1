/*
 * Declares the editor view model for a cage. It exposes the list of element editors and the one
 * being edited, the concreting columns, unit labels and text values for display, and relay
 * commands to add, select, remove and clone elements and to add or remove concreting columns.
 * RefreshResults and RefreshCalculated let callers ask for values to be recomputed after edits.
 */
using GalaSoft.MvvmLight.Command;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SydeNo.ViewModels;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Cage
{
    public interface ICageEditorViewModel : ICard, IViewModelBased, ILayoutableItem, IDataViewModelBased, IUndoableDataVm<IScageFile>
    {
        bool IsValid { get; }
        List<ICageElementEditorViewModel> CageElementItems { get; }
        /// <summary>
        /// Settable, like SetCurrentElement, so that either a binding or code can change which
        /// element editor is current.
        /// </summary>
        ICageElementEditorViewModel CurrentCageElementEditorViewModel { get; set; }
        string LengthUnit { get; }
        string MassUnit { get; }
        string SteelConcreteRatio { get; }
        string LeftSideToDisplay { get; }
        string RightSideToDisplay { get; }
        /// <summary>
        /// Observable, so the view follows the additions and removals made through the column
        /// commands.
        /// </summary>
        ObservableCollection<ConcretingColumnViewModel> ConcretingColumnItems { get; }
        RelayCommand AddConcretingColumnCommand { get; }
        RelayCommand<ConcretingColumnViewModel> RemoveConcretingColumn { get; }
        RelayCommand AddElementCommand { get; }
        RelayCommand<ICageElementEditorViewModel> SelectElement { get; }
        RelayCommand<ICageElementEditorViewModel> RemoveElement { get; }
        RelayCommand<ICageElementEditorViewModel> CloneElement { get; }
        string SaveIcon { get; }

        /// <summary>
        /// Action demandant le rafraichissement du résultat
        /// </summary>
        void RefreshResults();

        /// <summary>
        /// Définis l'élément courant
        /// </summary>
        /// <param name="cageElementItem">Elément de la cage</param>
        void SetCurrentElement(ICageElementEditorViewModel cageElementItem);

        void RefreshCalculated();
    }
}
