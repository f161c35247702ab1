/*
 * Declares the design graph card. It holds five graph-with-table view models for the aside
 * drawings and strain charts, plus a nested detailed results panel, all read-only. Refresh feeds
 * the card from section results, calculation parameters and rectangular design parameters.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Results;

namespace ViewModels.ViewModel.Shared
{
    public interface IDesignGraphCardViewModel : ICard, IViewModelBased, ILayoutableItem, IUndoableDataVm<IScageFile>
    {
        IGraphWithTableViewModel AsideDrawSls { get; }
        IGraphWithTableViewModel AsideDrawUls { get; }
        IGraphWithTableViewModel StrainChart { get; }
        IGraphWithTableViewModel StrainChartUls { get; }
        IGraphWithTableViewModel StrainChartSls { get; }
        /// <summary>
        /// The nested panel's own Refresh needs a file and a calculator flag, and this card's
        /// Refresh receives neither.
        /// </summary>
        IConcreteCalcDetailedResultsViewModel ReinforcedConcreteCalcViewModel { get; }
        bool IsDetailsExpanded { get; set; }
        void Refresh(ISectionResults results, ICalculationParameters calcParameters, IRectangularDesignParameters designParameters);
        /// <summary>
        /// SelectedGraph is an EnumSlsUls. The card holds separate Sls and Uls variants of the
        /// aside drawings and strain charts.
        /// </summary>
        EnumSlsUls SelectedGraph { get; set; }
        bool ShowDetails { get; set; }
    }
}
