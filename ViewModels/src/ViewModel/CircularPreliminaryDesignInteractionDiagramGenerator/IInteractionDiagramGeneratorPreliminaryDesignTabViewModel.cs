/*
 * Groups the interaction-diagram generator tab into its search parameters and results view models.
 * ReloadResultsSync has the same signature as on the results view model.
 */
using ScageBusinessLibrary;
using SydeNo.ViewModels;
using ViewModels.Shared;
using ViewModels.ViewModel.CircularPreliminaryDesign;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator
{
    public interface IInteractionDiagramGeneratorPreliminaryDesignTabViewModel : IDataViewModelBased, IContainsResultViewModel, IUndoableDataVm<IScageFile>
    {
        #region Properties

        /// <summary>
        /// Both children have setters, so the tab may replace either object as a whole.
        /// </summary>
        IInteractionDiagramGeneratorPreliminaryDesignSearchParametersViewModel SearchParameters { get; set; }

        IInteractionDiagramGeneratorPreliminaryDesignResultViewModel Results { get; set; }

        #endregion Properties

        #region Methods

        void ReloadResultsSync();

        #endregion Methods


    }
}
