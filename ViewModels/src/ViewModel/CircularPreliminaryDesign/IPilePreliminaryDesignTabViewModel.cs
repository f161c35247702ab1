/*
 * Ties the pile preliminary design tab together. It holds the search parameters and results view
 * models, plus an observable list of torsor rows with add, remove and duplicate commands. Force
 * and torque unit labels are provided for the load columns. ReloadResultsSync has the same
 * signature as the method on the results view model.
 */
using ScageBusinessLibrary;
using System.Collections.ObjectModel;
using System.Windows.Input;
using SydeNo.ViewModels;
using ViewModels.Shared;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.CircularPreliminaryDesign
{
    public interface IPilePreliminaryDesignTabViewModel : IDataViewModelBased, IContainsResultViewModel, IUndoableDataVm<IScageFile>
    {
        #region Properties

        /// <summary>
        /// SearchParameters and Results both have setters, so the tab may swap either child object.
        /// Views bound to their members must follow the parent property.
        /// </summary>
        IPilePreliminaryDesignSearchParametersViewModel SearchParameters { get; set; }

        IPilePreliminaryDesignResultViewModel Results { get; set; }

        ObservableCollection<IPilePreliminaryDesignTorsorViewModel> TorsorList { get; }

        string ForceUnit { get; }

        string TorqueUnit { get; }

        ICommand AddLineCommand { get; }

        ICommand RemoveLineCommand { get; }

        ICommand DuplicateLineCommand { get; }

        #endregion Properties

        #region Methods

        void ReloadResultsSync();

        #endregion Methods
    }
}
