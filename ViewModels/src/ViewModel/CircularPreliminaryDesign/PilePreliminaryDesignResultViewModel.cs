/*
 * Presents the stored preliminary design results for circular piles as a per-pile synthesis table,
 * one selected pile, and a ULS and an SLS interaction diagram for that pile. ShowResults rebuilds
 * the table from the current case's results, keeps the previously selected pile by name, forces
 * the situation choices to ones that have data, then rebuilds both diagrams. The selection and
 * situation setters repeat the last two steps for a single change. When the stored results are out
 * of date, the view offers a calculate command and dims the graph instead of showing them. Refresh
 * re-raises every computed property so bindings read the new state.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using Providers;
using Providers.DataFormater;
using Providers.Excel;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Wall;
using SydeNo.Localisation;
using SydeNo.Logging;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.Shared;
using Resources;
using SydeNo.GraphWithTable.ViewModel;
using System.Diagnostics;

#endregion

namespace ViewModels.ViewModel.CircularPreliminaryDesign
{
    public class PilePreliminaryDesignResultViewModel : UndoableDataVm<IScageFile>, IPilePreliminaryDesignResultViewModel
    {
        /// <summary>
        /// Situations offered for choice; RefreshSituationsChoice can force either value when only
        /// one combination set has items.
        /// </summary>
        public List<EnumSlsSituation> SlsSituationList { get; } = new List<EnumSlsSituation>() { EnumSlsSituation.Frequent, EnumSlsSituation.Permanent };
        public List<EnumUlsSituation> UlsSituationList { get; } = new List<EnumUlsSituation>() { EnumUlsSituation.Transient, EnumUlsSituation.Accidental };
        public IExcelPreliminaryDesignSynthesisTableProvider _excelExportProvider;

        /// <summary>
        /// The reloading indicator starts Hidden; WaitForResults makes it Visible and ShowResults
        /// collapses it. Tooltips label X as N and Y as M, matching the (N, Mres) pairs the chart
        /// helpers plot.
        /// </summary>
        public PilePreliminaryDesignResultViewModel(IScageFile context, IExcelPreliminaryDesignSynthesisTableProvider excelExportProvider, IGraphWithTableViewModel ulsInteractionDiagram, IGraphWithTableViewModel slsInteractionDiagram)
            : base(context)
        {
            GraphReloadingVisibility = Visibility.Hidden;
            UlsInteractionDiagram = ulsInteractionDiagram;
            SlsInteractionDiagram = slsInteractionDiagram;
            UlsInteractionDiagram.GraphXTooltipDataLabel = "N:";
            UlsInteractionDiagram.GraphYTooltipDataLabel = "M:";
            SlsInteractionDiagram.GraphXTooltipDataLabel = "N:";
            SlsInteractionDiagram.GraphYTooltipDataLabel = "M:";
            _excelExportProvider = excelExportProvider;
        }

        #region Units

        /// <summary>
        /// Unit getters read the project's unit system on each access, so the notifications in
        /// Refresh pick up a change of system.
        /// </summary>
        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;

        /// <summary>
        /// Falls back to an empty string so the bound label never receives null.
        /// </summary>
        public string LengthUnit => MeterLengthDataFormater.GetUnit(_context.ProjectInfos.UnitSystem) ?? "";

        public string AreaUnit => SquareCentimeterAreaDataFormater.GetUnit(_context.ProjectInfos.UnitSystem) ?? "";

        public string AreaPerLengthUnit => DataFormatToStringConverter.Convert(EnumDataFormat.RatioSafety,
            _context.ProjectInfos.UnitSystem);

        #endregion

        #region Excel

        private ICommand _exportSynthesisToExcelCommand;

        /// <summary>
        /// The command is created on first read and then reused.
        /// </summary>
        public ICommand ExportSynthesisToExcelCommand
        {
            get
            {
                if (_exportSynthesisToExcelCommand == null)
                {
                    _exportSynthesisToExcelCommand = new RelayCommand(() =>
                    {
                        // Exports the raw result items from the project, not the synthesis lines
                        // built for display.
                        var currentResults =
                            _context.ProjectCaseManager.CurrentCase.ScageProject.CircularPreliminaryDesign?.PilePreliminaryDesignResults
                                ?.PileAnalysisResultItems;
                        // Export is refused while there are no results or while the stored results
                        // are out of date, and the user is asked to reload instead.
                        if (currentResults == null || _hasChanged)
                        {
                            MessageBox.Show(LocalizationProvider.Get("PleaseReloadResult"), "Scage", MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }

                        var dlg = new SaveFileDialog
                        {
                            Filter = $"{Strings.ExcelFiles} (*.csv)|*.csv",
                        };
                        // ShowDialog returns a nullable bool; only a confirmed save (true)
                        // exports, while cancel (false) or null does nothing.
                        var result = dlg.ShowDialog();
                        if (result == true)
                            _excelExportProvider.Export(dlg.FileName, currentResults, _context.ProjectInfos.UnitSystem);
                    },false);
                }

                return _exportSynthesisToExcelCommand;
            }
        }

        #endregion

        #region Synthesis

        /// <summary>
        /// False before the first ShowResults, while the table is null; otherwise true as soon as
        /// one pile has no solution.
        /// </summary>
        public bool ShowNoSolutionPileDetails => SynthesisTable != null && SynthesisTable.Any(x => x.IsThereASolution == false);

        public string NoSolutionPileDetailsText
        {
            get
            {
                if (SynthesisTable == null) return "";
                // The number of piles without a solution is formatted into the localized message,
                // so three failed piles give the message with 3 in it.
                var nombreNoSolitionDetails = SynthesisTable.Count(x => x.IsThereASolution == false);
                return string.Format(LocalizationProvider.Get("NoSolutionFoundReviewParameters"), nombreNoSolitionDetails);
            }
        }

        /// <summary>
        /// Rebuilt as a new list on each successful ShowResults and null before that; the early
        /// exits of ShowResults leave the old list in place.
        /// </summary>
        public List<IPilePreliminaryDesignSynthesisLineViewModel> SynthesisTable { get; private set; }

        private IPilePreliminaryDesignSynthesisLineViewModel _selectedResultLine;

        public IPilePreliminaryDesignSynthesisLineViewModel SelectedResultLine
        {
            get => _selectedResultLine;
            // Setting the selection runs the whole chain: undo entry, situation forcing, diagram
            // reload, notifications.
            set
            {
                // A null selection is ignored, which keeps _selectedResultLine non-null once
                // ShowResults has set it to a pile; RefreshSituationsChoice relies on that.
                if (value == null) return;
                // The previous line is handed to StackUndo from the base class, and its result
                // becomes the selection.
                _selectedResultLine = StackUndo(value, _selectedResultLine);

                // Situations must be forced before the reload because ReloadInteractionDiagrams
                // reads them. The reload task is not awaited, so Refresh runs before the diagrams
                // are finished.
                RefreshSituationsChoice();
                ReloadInteractionDiagrams();
                Refresh();
            }
        }

        /// <summary>
        /// Both texts are null when no pile is selected.
        /// </summary>
        public string PileDiameter => _selectedResultLine?.Diameter;

        public string PileLongitudinalSteelRatio => _selectedResultLine?.LongitudinalSteelSectionText;

        #endregion

        /// <summary>
        /// Resolved through the current case on every access, so switching case changes which
        /// project is read.
        /// </summary>
        protected IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;
        /// <summary>
        /// The changed flag only counts once results exist: with no results it is false, so
        /// ShowCalculateButton stays false.
        /// </summary>
        protected bool _hasChanged => _project.CircularPreliminaryDesign.PilePreliminaryDesignResults != null && _project.CircularPreliminaryDesign.PilePreliminaryDesignHasChanged;

        #region SlsSituation

        private EnumSlsSituation _selectedSlsSituation;

        /// <summary>
        /// The localisation key joins the enum type name and value, for example
        /// EnumSlsSituation_Frequent.
        /// </summary>
        public string SelectedSlsSituationName => LocalizationProvider.Get($"{nameof(EnumSlsSituation)}_{_selectedSlsSituation}");

        public EnumSlsSituation SelectedSlsSituation
        {
            get => _selectedSlsSituation;
            set
            {
                // Same pattern as SelectedResultLine, without re-forcing the situation; the
                // diagram reload is not awaited.
                _selectedSlsSituation = StackEnumUndo(value, _selectedSlsSituation);
                ReloadInteractionDiagrams();
                Refresh();
            }
        }

        /// <summary>
        /// True only when both SLS combination sets have items, which is when a choice between
        /// Frequent and Permanent is meaningful.
        /// </summary>
        public bool SeveralSlsSituation =>
            _selectedResultLine?.Line != null && _selectedResultLine.Line.SlsFrequentResultantTorsorItems.Count > 0 && _selectedResultLine.Line.SlsQuasiPermanentResultantTorsorItems.Count > 0;

        /// <summary>
        /// Shown when either SLS set has items. For example, 2 frequent items and 0 quasi-permanent
        /// items give true here, false for SeveralSlsSituation, and Frequent is forced.
        /// </summary>
        public bool ShowSlsInteractionDiagram => _selectedResultLine?.Line != null &&
                                                 (_selectedResultLine.Line.SlsFrequentResultantTorsorItems.Count > 0 ||
                                                  _selectedResultLine.Line.SlsQuasiPermanentResultantTorsorItems.Count > 0);


        #endregion

        #region UlsSituation

        private EnumUlsSituation _selectedUlsSituation;

        public string SelectedUlsSituationName => LocalizationProvider.Get($"{nameof(EnumUlsSituation)}_{_selectedUlsSituation}");

        public EnumUlsSituation SelectedUlsSituation
        {
            get => _selectedUlsSituation;
            set
            {
                _selectedUlsSituation = StackEnumUndo(value, _selectedUlsSituation);
                ReloadInteractionDiagrams();
                Refresh();
            }
        }

        /// <summary>
        /// ULS counterpart, where the Transient choice is backed by the persistent torsor items.
        /// </summary>
        public bool SeveralUlsSituation =>
            _selectedResultLine?.Line != null && _selectedResultLine.Line.UlsPersistentResultantTorsorItems.Count > 0 && _selectedResultLine.Line.UlsAccidentalResultantTorsorItems.Count > 0;

        public bool ShowUlsInteractionDiagram => _selectedResultLine?.Line != null &&
                                                 (_selectedResultLine.Line.UlsPersistentResultantTorsorItems.Count > 0 ||
                                                  _selectedResultLine.Line.UlsAccidentalResultantTorsorItems.Count > 0);
        #endregion

        #region Graphs

        /// <summary>
        /// Injected through the constructor and filled in place by the chart helpers in
        /// ReloadInteractionDiagrams.
        /// </summary>
        public IGraphWithTableViewModel UlsInteractionDiagram { get; set; }
        public IGraphWithTableViewModel SlsInteractionDiagram { get; set; }

        #endregion

        #region Command

        private ICommand _calculateCommand;

        public ICommand CalculateCommand
        {
            get
            {
                if (_calculateCommand == null)
                {
                    // No calculation happens here: a PilePreliminaryDesign DataChangedMessage with
                    // its flag set to true is broadcast through the messenger for whichever
                    // receiver handles it.
                    _calculateCommand = new RelayCommand(() => { ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.PilePreliminaryDesign, true)); }, false);
                }

                return _calculateCommand;
            }
        }

        #endregion

        #region Results

        public async Task ShowResults()
        {
            // Both early exits only collapse the reloading indicator and leave the table,
            // selection and diagrams as they were.
            if (_hasChanged)
            {
                GraphReloadingVisibility = Visibility.Collapsed;
                RaisePropertyChanged(nameof(GraphReloadingVisibility));
                return;
            }
            var currentResults =
                _context.ProjectCaseManager.CurrentCase.ScageProject.CircularPreliminaryDesign?.PilePreliminaryDesignResults?.PileAnalysisResultItems;
            if (currentResults == null)
            {
                GraphReloadingVisibility = Visibility.Collapsed;
                RaisePropertyChanged(nameof(GraphReloadingVisibility));
                return;
            }
            var watch = Stopwatch.StartNew();
            // Lines are rebuilt as new objects, so the selection can only be carried over by pile
            // name.
            var currentSelectedPileName = _selectedResultLine?.PileName;
            SynthesisTable = new List<IPilePreliminaryDesignSynthesisLineViewModel>();
            foreach (var result in currentResults)
            {

                var newLine = new PilePreliminaryDesignSynthesisLineViewModel(_context, result);
                SynthesisTable.Add(newLine);
            }

            // If pile P2 was selected and the new results still contain P2, it stays selected;
            // otherwise the first line is taken. The field is assigned directly, so no undo entry
            // is stacked.
            if ((!String.IsNullOrEmpty(currentSelectedPileName)) && SynthesisTable
                    .Exists(x => x.PileName == currentSelectedPileName))
            {
                _selectedResultLine = SynthesisTable.Find(x => x.PileName == currentSelectedPileName);
            }
            else
            {
                // An empty result list leaves no pile selected.
                _selectedResultLine = SynthesisTable.FirstOrDefault();
            }

            // RefreshSituationsChoice dereferences the selection, hence the guard.
            if (_selectedResultLine != null)
                RefreshSituationsChoice();
            // Awaited here, unlike in the setters, so the indicator is collapsed only after both
            // diagrams are updated and the logged time includes them.
            await ReloadInteractionDiagrams();
            GraphReloadingVisibility = Visibility.Collapsed;
            ServiceLocator.Current.GetInstance<ILoggerService>().Info($"Preliminary design results refreshed in {watch.ElapsedMilliseconds} ms");
            Refresh();
        }

        /// <summary>
        /// Forces each situation to the one that has data, keeping the current choice when both
        /// sets have items. When both SLS sets are empty, the first branch wins and Frequent is
        /// set. Fields are written directly, so no undo entry is made. Callers must ensure a pile
        /// is selected.
        /// </summary>
        private void RefreshSituationsChoice()
        {
            if (_selectedResultLine.Line.SlsQuasiPermanentResultantTorsorItems.Count == 0)
                _selectedSlsSituation = EnumSlsSituation.Frequent;
            else if (_selectedResultLine.Line.SlsFrequentResultantTorsorItems.Count == 0)
                _selectedSlsSituation = EnumSlsSituation.Permanent;

            // Same rule for ULS: Transient is forced when there are no accidental items,
            // Accidental when there are no persistent items, otherwise the current choice is kept.
            if (_selectedResultLine.Line.UlsAccidentalResultantTorsorItems.Count == 0)
                _selectedUlsSituation = EnumUlsSituation.Transient;
            else if (_selectedResultLine.Line.UlsPersistentResultantTorsorItems.Count == 0)
                _selectedUlsSituation = EnumUlsSituation.Accidental;
        }

        /// <summary>
        /// ShowResults awaits it; the selection setters start it without waiting. The two
        /// diagrams are rebuilt one after the other, ULS first then SLS, each off the UI thread.
        /// </summary>
        private async Task ReloadInteractionDiagrams()
        {
            // The selected pile's result is read once here, so a selection change during the
            // reload does not mix two piles. With nothing selected, the diagrams keep their
            // previous content.
            var resDiagram = _selectedResultLine?.Line;
            if (resDiagram == null) return;
            // Each helper takes two selectors: the positive interaction diagram, and the list of
            // (N, Mres) points to plot against it.
            var helperUls =
                new InteractionDiagramChartHelper<ICircularPreliminaryDesignPileAnalysisResults>(_context.ProjectInfos);
            if (_selectedUlsSituation == EnumUlsSituation.Transient)
            {
                helperUls.GetPositiveInteractionDiagram = x => x.UlsTransientInteractionDiagram;
                helperUls.GetEquivalentTorsor = x => x.UlsPersistentResultantTorsorItems.Select(y=>new Tuple<UnitsNet.Force, UnitsNet.Torque >(y.N, y.Mres)).ToList();
            }
            else
            {
                helperUls.GetPositiveInteractionDiagram = x => x.UlsAccidentalInteractionDiagram;
                helperUls.GetEquivalentTorsor = x => x.UlsAccidentalResultantTorsorItems.Select(y=>new Tuple<UnitsNet.Force, UnitsNet.Torque >(y.N, y.Mres)).ToList();
            }
            var helperSls =  new InteractionDiagramChartHelper<ICircularPreliminaryDesignPileAnalysisResults>(_context.ProjectInfos);
            // Frequent uses the frequent items; the other choice, Permanent, maps to the
            // quasi-permanent diagram and items.
            if (_selectedSlsSituation == EnumSlsSituation.Frequent)
            {
                helperSls.GetPositiveInteractionDiagram = x => x.SlsFrequentInteractionDiagram;
                helperSls.GetEquivalentTorsor = x => x.SlsFrequentResultantTorsorItems.Select(y=>new Tuple<UnitsNet.Force, UnitsNet.Torque >(y.N, y.Mres)).ToList();
            }
            else
            {
                helperSls.GetPositiveInteractionDiagram = x => x.SlsQuasiPermanentInteractionDiagram;
                helperSls.GetEquivalentTorsor = x => x.SlsQuasiPermanentResultantTorsorItems.Select(y=>new Tuple<UnitsNet.Force, UnitsNet.Torque >(y.N, y.Mres)).ToList();
            }
            // The two rebuilds run one after the other, each off the calling thread.
            await Task.Run(() => helperUls.UpdateInteractionDiagram(UlsInteractionDiagram, resDiagram));
            await Task.Run(() => helperSls.UpdateInteractionDiagram(SlsInteractionDiagram, resDiagram));
        }

        #endregion


        public void WaitForResults()
        {
            // Expected before ReloadResults, since ShowResults is what collapses the indicator
            // again.
            GraphReloadingVisibility = Visibility.Visible;
            RaisePropertyChanged(nameof(GraphReloadingVisibility));
        }

        public void ReloadResultsSync()
        {
            // Blocks the calling thread until the whole reload, diagrams included, has finished.
            ReloadResults().Wait();
        }

        public async Task ReloadResults()
        {
            // Task.Run with an async delegate unwraps the inner task, so this waits for all of
            // ShowResults, and its synchronous part, including the table build, runs off the
            // caller's thread.
            await Task.Run(ShowResults);
            RaisePropertyChanged(nameof(ShowCalculateButton));
            RaisePropertyChanged(nameof(GraphOpacity));
        }

        #region ShowButtonCalculate

        private Visibility _graphReloadingVisibility;

        public Visibility GraphReloadingVisibility
        {
            get => _graphReloadingVisibility;
            set => Set(ref _graphReloadingVisibility, value, nameof(GraphReloadingVisibility));
        }

        /// <summary>
        /// The button only appears when automatic calculation is off and the stored results are out
        /// of date.
        /// </summary>
        public virtual bool ShowCalculateButton
        {
            get
            {
                if (ServiceLocator.Current.GetInstance<IOptionFile>().CalculateAutomatically) return false;
                if (_hasChanged) return true;

                return false;
            }
        }

        public double GraphOpacity
        {
            get
            {
                // Dims the graph to 0.2 while the calculate button is shown, that is while the
                // displayed results are stale, and shows it fully otherwise.
                if (ShowCalculateButton) return 0.2;

                return 1;
            }
        }

        #endregion

        public override void Refresh()
        {
            // Most properties here are computed getters with no notification of their own, so they
            // are all re-announced after any state change.
            base.Refresh();

            RaisePropertyChanged(nameof(ShowCalculateButton));
            RaisePropertyChanged(nameof(GraphOpacity));
            RaisePropertyChanged(nameof(GraphReloadingVisibility));
            RaisePropertyChanged(nameof(LengthUnit));
            RaisePropertyChanged(nameof(AreaUnit));

            RaisePropertyChanged(nameof(SelectedResultLine));
            RaisePropertyChanged(nameof(SynthesisTable));
            RaisePropertyChanged(nameof(ShowNoSolutionPileDetails));
            RaisePropertyChanged(nameof(NoSolutionPileDetailsText));
            RaisePropertyChanged(nameof(PileDiameter));
            RaisePropertyChanged(nameof(PileLongitudinalSteelRatio));

            RaisePropertyChanged(nameof(SeveralUlsSituation));
            RaisePropertyChanged(nameof(SelectedUlsSituation));
            RaisePropertyChanged(nameof(SelectedUlsSituationName));
            RaisePropertyChanged(nameof(ShowUlsInteractionDiagram));
            RaisePropertyChanged(nameof(SeveralSlsSituation));
            RaisePropertyChanged(nameof(SelectedSlsSituation));
            RaisePropertyChanged(nameof(SelectedSlsSituationName));
            RaisePropertyChanged(nameof(ShowSlsInteractionDiagram));

            RaisePropertyChanged(nameof(SlsInteractionDiagram));
            RaisePropertyChanged(nameof(UlsInteractionDiagram));
        }
    }
}
