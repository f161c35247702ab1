/*
 * Wraps one ICircularPreliminaryDesignPileAnalysisResults entry as a row of the synthesis table.
 * The pile name, diameter and both steel sections are exposed as display strings.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Results.Circular;
using SydeNo.ViewModels;
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularPreliminaryDesign
{
    public interface IPilePreliminaryDesignSynthesisLineViewModel : IDataViewModelBased, IUndoableDataVm<IScageFile>
    {
        #region Properties

        ICircularPreliminaryDesignPileAnalysisResults Line { get; }

        string PileName { get; }

        string Diameter { get; }

        string LongitudinalSteelSectionText { get; }

        string TransversalSteelSection { get; }

        /// <summary>
        /// The only boolean on the row, which the table can bind to tell rows with a solution from
        /// rows without one.
        /// </summary>
        bool IsThereASolution { get; }

        #endregion Properties
    }
}
