/*
 * Adapts the shared design graph card to the calculation details window. It passes every
 * constructor dependency to the base class, reports that it is not the calculator variant, and
 * takes both legends from the current case's phasage parameters.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using ScageBusinessLibrary;
using SydeNo.GraphWithTable.ViewModel;
using ViewModels.Messages;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Calculator;
using ViewModels.ViewModel.Results;

namespace ViewModels.ViewModel.CalculationDetails
{
    /// <summary>
    /// Concrete Card displaying design graph on calculation details window
    /// </summary>
    public class CalculationDetailsDesignGraphCardViewModel : DesignGraphCardViewModel, ICalculationDetailsDesignGraphCardViewModel
    {
        public CalculationDetailsDesignGraphCardViewModel(IConcreteCalcDetailedResultsViewModel detailedResults,
            IAsideDrawRenderer asideDrawRendererSls, IAsideDrawRenderer asideDrawRendererUls,
            IGraphWithTableViewModel asideDrawSls,
            IGraphWithTableViewModel asideDrawUls, IGraphWithTableViewModel strainChartUls, IGraphWithTableViewModel strainChartSls, IScageFile scageFile) : base(detailedResults, asideDrawRendererSls, asideDrawRendererUls, asideDrawSls, asideDrawUls, strainChartUls, strainChartSls, scageFile)
        {
        }

        /// <summary>
        /// Tells the base class that this card is not the calculator variant.
        /// </summary>
        protected override bool _isCalculator => false;

        /// <summary>
        /// Send message to update all graph
        /// </summary>
        public override void Notify()
        {
            // The messenger is looked up on each call; any recipient registered for
            // DataChangedCalculationDetailsMessage gets it.
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedCalculationDetailsMessage());
        }

        /// <summary>
        /// Read on every access, so the legend follows whichever case is current when the graph
        /// asks.
        /// </summary>
        public override string LeftLegend => _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.PhasageParameters.LeftLegendOfGraph;

        /// <summary>
        /// Same lookup as the left legend, for the right axis.
        /// </summary>
        public override string RightLegend => _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.PhasageParameters.RightLegendOfGraph;
    }
}
