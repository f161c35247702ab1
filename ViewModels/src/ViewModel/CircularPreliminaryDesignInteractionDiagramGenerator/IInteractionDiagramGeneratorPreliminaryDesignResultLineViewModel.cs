/*
 * Represents one diameter row of the interaction-diagram generator results. It wraps an
 * ICircularPreliminaryDesignDiameterAnalysisResults together with its diameter text and its list
 * of sub-line view models.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Results.Circular;
using System.Collections.Generic;
using SydeNo.ViewModels;
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator
{
    public interface IInteractionDiagramGeneratorPreliminaryDesignResultLineViewModel : IDataViewModelBased, IUndoableDataVm<IScageFile>
    {
        #region Properties

        ICircularPreliminaryDesignDiameterAnalysisResults Line { get; }

        List<IInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel> SubLines { get; }

        string Diameter { get; }

        /// <summary>
        /// A list of strings here, whereas each sub-line carries a single SteelRatio string.
        /// </summary>
        List<string> SteelRatio { get; }

        #endregion Properties
    }
}
