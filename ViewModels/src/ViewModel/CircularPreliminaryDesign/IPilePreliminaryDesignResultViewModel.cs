/*
 * Declares the result side of the pile preliminary design. It holds a synthesis table of per-pile
 * lines with one selectable line, plus the pile diameter and longitudinal steel ratio as text. It
 * also holds an SLS and a ULS interaction diagram, each paired with a situation picked from its
 * own list. Unit labels are plain strings for captions. CalculateCommand and
 * ExportSynthesisToExcelCommand are the commands, and ReloadResultsSync is the only method.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Wall;
using System.Collections.Generic;
using System.Windows.Input;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using ViewModels.Shared;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.CircularPreliminaryDesign
{
    public interface IPilePreliminaryDesignResultViewModel : IDataViewModelBased, IContainsResultViewModel, IUndoableDataVm<IScageFile>
    {
        #region Properties

        string LengthUnit { get; }

        string AreaUnit { get; }

        string AreaPerLengthUnit { get; }

        ICommand ExportSynthesisToExcelCommand { get; }

        List<IPilePreliminaryDesignSynthesisLineViewModel> SynthesisTable { get; }

        /// <summary>
        /// The setter lets the view change which synthesis row is selected. Every other member of
        /// the table is read-only through this interface.
        /// </summary>
        IPilePreliminaryDesignSynthesisLineViewModel SelectedResultLine { get; set; }

        string PileDiameter { get; }

        string PileLongitudinalSteelRatio { get; }

        List<EnumSlsSituation> SlsSituationList { get; }

        string SelectedSlsSituationName { get; }

        EnumSlsSituation SelectedSlsSituation { get; set; }

        /// <summary>
        /// SeveralSlsSituation and ShowSlsInteractionDiagram are read-only. Whether the selector
        /// and the diagram appear is decided by the implementation, not by the view.
        /// </summary>
        bool SeveralSlsSituation { get; }

        bool ShowSlsInteractionDiagram { get; }

        List<EnumUlsSituation> UlsSituationList { get; }

        string SelectedUlsSituationName { get; }

        EnumUlsSituation SelectedUlsSituation { get; set; }

        bool SeveralUlsSituation { get; }

        bool ShowUlsInteractionDiagram { get; }

        /// <summary>
        /// Both diagram properties have setters, so an implementation may replace the whole graph
        /// object. Bindings must therefore track the property itself, not a cached graph instance.
        /// </summary>
        IGraphWithTableViewModel UlsInteractionDiagram { get; set; }

        IGraphWithTableViewModel SlsInteractionDiagram { get; set; }

        ICommand CalculateCommand { get; }

        #endregion Properties

        #region Methods

        void ReloadResultsSync();

        #endregion Methods
    }
}
