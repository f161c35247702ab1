/*
 * Represents one steel-ratio entry under a diameter row. It wraps an
 * ICircularPreliminaryDesignSteelRatioAnalysisResults and its ratio as text.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Results.Circular;
using SydeNo.ViewModels;
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator
{
    public interface IInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel : IDataViewModelBased, IUndoableDataVm<IScageFile>
    {
        #region Properties

        ICircularPreliminaryDesignSteelRatioAnalysisResults SubLine { get; }
        /// <summary>
        /// Only the text form is exposed; the result data stays on SubLine.
        /// </summary>
        string SteelRatio { get; }

        #endregion Properties
    }
}
