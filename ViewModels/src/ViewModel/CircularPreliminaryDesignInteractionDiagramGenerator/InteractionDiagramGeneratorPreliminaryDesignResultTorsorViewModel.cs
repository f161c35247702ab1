/*
 * A results-table torsor row that reuses the tab's row behaviour but reports edits to its owner
 * through the onChanged callback instead of broadcasting a DataChangedMessage.
 */
using SydeNo.ModelUtils;
using Providers.DataFormater;
using UnitsNet;
using ViewModels.Shared;
using ScageBusinessLibrary.Loads;
using ViewModels.ViewModel.CircularPreliminaryDesign;
using ScageBusinessLibrary;

namespace ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator
{
    public class InteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel : 
        PilePreliminaryDesignTorsorViewModel, IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel
    {
        private System.Action _onChanged;

        public InteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel(IScageFile context, ICircularTorsorPreliminaryDesign torsor, System.Action onChanged) : 
            base(context, torsor)
        {
            _onChanged = onChanged;
        }

        /// <summary>
        /// Replaces the base broadcast, and is reached both from the setters and from force and
        /// moment edits made through the observable wrapper.
        /// </summary>
        protected override void RefreshValues()
        {
            _onChanged.Invoke();
        }
    }
}
