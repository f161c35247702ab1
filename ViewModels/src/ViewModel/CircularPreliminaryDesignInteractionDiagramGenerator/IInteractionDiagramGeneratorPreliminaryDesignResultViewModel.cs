/*
 * Declares the results of the interaction-diagram generator as a two-level selection. A view picks
 * a diameter line, then a sub-line, alongside a chosen SLS and ULS situation that feed the two
 * interaction diagrams. Two observable torsor lists hold the loads, one for SLS and one for ULS.
 * Each list has add, remove, remove-all and duplicate commands and its own Excel import wizard
 * command. Calculation, an import manual command, unit labels and ReloadResultsSync complete the
 * contract.
 */
using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Wall;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.ViewModels;
using ViewModels.Shared;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator
{
    public interface IInteractionDiagramGeneratorPreliminaryDesignResultViewModel : IDataViewModelBased, IContainsResultViewModel, IUndoableDataVm<IScageFile>
    {
        #region Properties

        List<IInteractionDiagramGeneratorPreliminaryDesignResultLineViewModel> Results { get; }

        IInteractionDiagramGeneratorPreliminaryDesignResultLineViewModel SelectedResultLine { get; set; }

        /// <summary>
        /// This read-only list sits beside the selected line's own SubLines. How it follows
        /// SelectedResultLine is left to the implementation.
        /// </summary>
        List<IInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel> SubLines { get; }

        IInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel SelectedResultSubLine { get; set; }

        List<EnumSlsSituation> SlsSituationList { get; }

        EnumSlsSituation SelectedSlsSituation { get; set; }

        string SelectedSlsSituationName { get; }

        List<EnumUlsSituation> UlsSituationList { get; }

        EnumUlsSituation SelectedUlsSituation { get; set; }

        string SelectedUlsSituationName { get; }

        IGraphWithTableViewModel UlsInteractionDiagram { get; set; }

        IGraphWithTableViewModel SlsInteractionDiagram { get; set; }

        ICommand CalculateCommand { get; }

        #region ExcelImportWizard

        ICommand UlsExcelImportWizardCommand { get; }

        ICommand SlsExcelImportWizardCommand { get; }

        ObservableCollection<IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel> SlsTorsorList { get; }

        ICommand AddSlsLineCommand { get; }

        ICommand RemoveSlsLineCommand { get; }

        /// <summary>
        /// The SLS and ULS load tables have parallel command sets. A change to one set's members
        /// usually needs the matching change on the other.
        /// </summary>
        ICommand RemoveAllSlsLineCommand { get; }

        ICommand DuplicateSlsLineCommand { get; }

        ObservableCollection<IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel> UlsTorsorList { get; }

        ICommand AddUlsLineCommand { get; }

        ICommand RemoveUlsLineCommand { get; }

        ICommand RemoveAllUlsLineCommand { get; }

        ICommand DuplicateUlsLineCommand { get; }

        /// <summary>
        /// A command despite its Show prefix, unlike the boolean Show flags elsewhere.
        /// </summary>
        ICommand ShowExcelImportManual { get; }
        #endregion ExcelImportWizard

        string LengthUnit { get; }

        string ForceUnit { get; }

        string TorqueUnit { get; }

        #endregion Properties

        #region Methods

        void ReloadResultsSync();

        #endregion Methods
    }
}
