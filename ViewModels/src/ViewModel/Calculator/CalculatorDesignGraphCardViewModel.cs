/*
 * Calculator variant of the design graph card. It passes its renderers and charts to the base
 * class unchanged, marks itself as calculator, and raises the calculator change message.
 */
using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Shared;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Localisation;
using ViewModels.Messages;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Results;
using ViewModels.ViewModel.Shared;
using static OxyPlot.Series.CandleStickSeries;

namespace ViewModels.ViewModel.Calculator
{
    public class
        CalculatorDesignGraphCardViewModel:
        DesignGraphCardViewModel,
        ICalculatorDesignGraphCardViewModel
    {
        public CalculatorDesignGraphCardViewModel(
            IConcreteCalcDetailedResultsViewModel detailedResults,
            IAsideDrawRenderer asideDrawRendererSls,
            IAsideDrawRenderer asideDrawRendererUls,
            IGraphWithTableViewModel asideDrawSls,
            IGraphWithTableViewModel asideDrawUls,
            IGraphWithTableViewModel strainChartUls,
            IGraphWithTableViewModel strainChartSls,
            IScageFile scageFile)
            :
            base(detailedResults,
                asideDrawRendererSls,
                asideDrawRendererUls,
                asideDrawSls,
                asideDrawUls,
                strainChartUls,
                strainChartSls,
                scageFile)
        {
        }

        /// <summary>
        /// Always true for this class; it tells the shared base logic that the card belongs to the
        /// calculator.
        /// </summary>
        protected override bool _isCalculator => true;

        /// <summary>
        /// Resolves the messenger from the service locator on each call and broadcasts
        /// DataChangedCalculatorMessage.
        /// </summary>
        public override void Notify()
        {
            ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().
                Send(new DataChangedCalculatorMessage());
        }

        /// <summary>
        /// An empty string is used when no translation is found. Left is labelled bottom to match
        /// the renderer, which draws AsLeft as the bottom bar.
        /// </summary>
        public override string LeftLegend => LocalizationProvider.Get("Bottom") ?? "";

        public override string RightLegend => LocalizationProvider.Get("Top") ?? "";
    }
}
