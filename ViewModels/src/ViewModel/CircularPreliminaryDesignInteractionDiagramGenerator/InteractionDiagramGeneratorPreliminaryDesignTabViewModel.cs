/*
 * Hosts the interaction-diagram preliminary design tab, combining a search-parameters view model
 * and a results view model that are supplied through the constructor. SetDatas, Update and Refresh
 * each run the base step first and then forward to the search parameters and then the results, in
 * that order. Result reloading is pushed onto the thread pool, and there is also a blocking
 * wrapper for synchronous callers.
 */
using ScageBusinessLibrary;
using System.Threading.Tasks;
using SydeNo;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Shared;
using Unity;

namespace ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator
{
    public class InteractionDiagramGeneratorPreliminaryDesignTabViewModel : UndoableDataVm<IScageFile>, IInteractionDiagramGeneratorPreliminaryDesignTabViewModel
    {


        #region Properties
        /// <inheritdoc cref= "IInteractionDiagramGeneratorPreliminaryDesignTabViewModel.SearchParameters">
        public IInteractionDiagramGeneratorPreliminaryDesignSearchParametersViewModel SearchParameters { get; set; }

        /// <inheritdoc cref= "IInteractionDiagramGeneratorPreliminaryDesignTabViewModel.Results">
        public IInteractionDiagramGeneratorPreliminaryDesignResultViewModel Results { get; set; }

        /// <summary>The current unit system </summary>
        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;
        #endregion


        #region Constructors
        /// <summary>
        /// Marks this as the constructor Unity uses when resolving the tab, with the two child view
        /// models injected.
        /// </summary>
        [InjectionConstructor]
        public InteractionDiagramGeneratorPreliminaryDesignTabViewModel(
            IScageFile context,
            IInteractionDiagramGeneratorPreliminaryDesignSearchParametersViewModel searchParameters,
            IInteractionDiagramGeneratorPreliminaryDesignResultViewModel results) : base(context)
        {
            SearchParameters = searchParameters;
            Results = results;
        }
        #endregion


        #region IContainsResultViewModel implementation
        /// <inheritdoc cref= "IContainsResultViewModel.ReloadResults">
        public void ReloadResultsSync() => ReloadResults().Wait();

        /// <inheritdoc cref= "IContainsResultViewModel.ReloadResults">
        public async Task ReloadResults() => await Task.Run(() => Results.ReloadResults()).ConfigureAwait(false);

        /// <inheritdoc cref= "IContainsResultViewModel.WaitForResults">
        public void WaitForResults() => Results.WaitForResults();

        #endregion


        #region IUndoableVm implementation
        /// <inheritdoc cref= "IUndoableVm.SetDatas">
        public override void SetDatas(IScageFile context)
        {
            // Hands the same file to both children after the base has taken it, so all three refer
            // to one context.
            base.SetDatas(context);
            SearchParameters.SetDatas(context);
            Results.SetDatas(context);
        }

        /// <inheritdoc cref= "IUndoableVm.Update">
        public override void Update()
        {
            base.Update();
            SearchParameters.Update();
            Results.Update();
        }

        /// <inheritdoc cref= "IUndoableVm.Refresh">
        public override void Refresh()
        {
            base.Refresh();
            SearchParameters.Refresh();
            Results.Refresh();
        }
        #endregion
    }
}
