/*
 * Shows circular preliminary-design results as ULS and SLS interaction diagrams, with the user's
 * torsors (N, Mres) drawn as points over them. ShowResults builds one line per diameter from the
 * current case's results. It keeps the previous diameter and steel-ratio choice where it can, then
 * redraws both diagrams with chart helpers set up for the chosen ULS and SLS situations. The ULS
 * and SLS torsor lists live in the model; commands add, remove, duplicate or import them from
 * Excel, then rebuild the row view-models and send a DataChangedMessage. WaitForResults shows the
 * reloading indicator, which ShowResults hides when it finishes or has nothing to show.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Providers.DataFormater;
using Providers.Excel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Wall;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Logging;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using UnitsNet;
using UnitsNet.Units;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModel.CircularPreliminaryDesign;
using ViewModels.ViewModel.Shared;
using static ViewModels.ViewModel.Charts.InteractionDiagramChartHelper<ScageBusinessLibrary.Results.Circular.ICircularPreliminaryDesignDiameterAnalysisResults>;
using SydeNo.Localisation;
using ViewModels.ViewModel.Charts;
using System.Windows;
using System;
using System.IO;

namespace ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator
{
    public class InteractionDiagramGeneratorPreliminaryDesignResultViewModel
        : UndoableDataVm<IScageFile>, IInteractionDiagramGeneratorPreliminaryDesignResultViewModel, IContainsResultViewModel
    {
        /// <summary>
        /// Source of the torsors read from an Excel file; the ULS and SLS import commands use it.
        /// </summary>
        private IExcelPreliminaryDesignTorsorProvider _excelTorsorProvider;

        private ICommand _showExcelImportManual;

        private ICommand _ulsExcelImportWizardCommand;


        private ICommand _slsExcelImportWizardCommand;

        private ICommand _addSlsLineCommand;

        private ICommand _removeSlsLineCommand;

        private ICommand _removeAllSlsLineCommand;

        private ICommand _duplicateSlsLineCommand;

        private ICommand _addUlsLineCommand;

        private ICommand _removeUlsLineCommand;

        private ICommand _removeAllUlsLineCommand;

        private ICommand _duplicateUlsLineCommand;

        private ICommand _calculateCommand;

        /// <summary>
        /// View-models for the SLS torsor rows, built in the model's list order;
        /// RefreshTorsorListSls replaces the whole collection rather than clearing it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel> SlsTorsorList { get; protected set; } = new System.Collections.ObjectModel.ObservableCollection<IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel>();

        /// <summary>
        /// View-models for the ULS torsor rows, in the same order as the model's ULS torsor list;
        /// DuplicateLineUls depends on that shared order.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel> UlsTorsorList { get; protected set; } = new System.Collections.ObjectModel.ObservableCollection<IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel>();

        private IInteractionDiagramGeneratorPreliminaryDesignResultLineViewModel _selectedResultLine;

        private IInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel _selectedResultSubLine;

        private EnumSlsSituation _selectedSlsSituation;

        private EnumUlsSituation _selectedUlsSituation;

        /// <summary>
        /// The two SLS situations offered for choice; any value other than Frequent makes
        /// GetSlsDiagramChartHelper draw the quasi-permanent diagram.
        /// </summary>
        public List<EnumSlsSituation> SlsSituationList { get; } = new List<EnumSlsSituation>()
        {
            EnumSlsSituation.Frequent,
            EnumSlsSituation.Permanent,
        };

        /// <summary>
        /// The two ULS situations offered for choice; any value other than Transient makes
        /// GetUlsDiagramChartHelper draw the accidental diagram.
        /// </summary>
        public List<EnumUlsSituation> UlsSituationList { get; } = new List<EnumUlsSituation>()
        {
            EnumUlsSituation.Transient,
            EnumUlsSituation.Accidental
        };

        /// <summary>
        /// Both diagram view-models are supplied from outside and kept for the object's lifetime;
        /// the torsor lists are not built here but in SetDatas.
        /// </summary>
        public InteractionDiagramGeneratorPreliminaryDesignResultViewModel(IScageFile context, IExcelPreliminaryDesignTorsorProvider excelTorsorProvider, IGraphWithTableViewModel ulsInteractionDiagram, IGraphWithTableViewModel slsInteractionDiagram) : base(context)
        {
            // The reloading indicator starts hidden; WaitForResults makes it visible before a
            // reload.
            GraphReloadingVisibility = Visibility.Hidden;
            UlsInteractionDiagram = ulsInteractionDiagram;
            SlsInteractionDiagram = slsInteractionDiagram;
            // Both diagrams plot axial force on X and moment on Y, so their tooltips are labelled
            // N and M.
            UlsInteractionDiagram.GraphXTooltipDataLabel = "N:";
            UlsInteractionDiagram.GraphYTooltipDataLabel = "M:";
            SlsInteractionDiagram.GraphXTooltipDataLabel = "N:";
            SlsInteractionDiagram.GraphYTooltipDataLabel = "M:";
            _excelTorsorProvider = excelTorsorProvider;
        }


        /// <summary>
        /// Read through the context on each access, so after a change of current case it points at
        /// that case's design without any cached copy.
        /// </summary>
        private ICircularPreliminaryDesign _model
        {
            get
            {
                return _context.ProjectCaseManager.CurrentCase.ScageProject.CircularPreliminaryDesign;
            }
        }

        public ICommand ShowExcelImportManual
        {
            get
            {
                if (_showExcelImportManual == null)
                    _showExcelImportManual = new RelayCommand(() =>
                    {
                        try
                        {
                            // CodeBase is a URI, so the directory string can come back as file:\
                            // followed by the path; the six-character prefix is cut off to leave a
                            // plain local path.
                            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
                            var file = "circular_interaction_diagram_torsors_excel_import_description .html";
                            if (path.StartsWith(@"file:\"))
                                path = path.Substring(6);
                            // Looks first for the manual in the folder named after the UI
                            // culture's two-letter code (for French, Manual\fr\...), and falls
                            // back to Manual\en when that file does not exist.
                            if (System.IO.File.Exists(path + @"\Manual\" + WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture.TwoLetterISOLanguageName + @"\" + file))
                                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(path + @"\Manual\" + WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture.TwoLetterISOLanguageName + @"\" + file) { UseShellExecute = true });
                            else
                                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(path + @"\Manual\en\" + file) { UseShellExecute = true });

                        }
                        catch (Exception e)
                        {
                            // A missing file or a failed shell launch is only logged; the user
                            // sees no message.
                            ServiceLocator.Current.GetInstance<ILoggerService>().Error(e.Message + ": " + e.StackTrace);
                        }
                    });

                return _showExcelImportManual;
            }
        }

        public ICommand UlsExcelImportWizardCommand
        {
            get
            {
                if (_ulsExcelImportWizardCommand == null)
                    _ulsExcelImportWizardCommand = new RelayCommand(() =>
                    {
                        // Limits the dialog to .xls and .xlsx files; the label comes from
                        // localized resources.
                        var fileDialog = new Microsoft.Win32.OpenFileDialog() { Filter = Resources.Strings.ExcelFiles + " (*.xls; *.xlsx) | *.xls; *.xlsx" };

                        // Only an explicit false means cancel here; in that case nothing is
                        // imported.
                        if (fileDialog.ShowDialog() == false)
                            return;

                        string file = fileDialog.FileName;
                        var errorMessage = string.Empty;
                        var torsors = _excelTorsorProvider.ImportTorsorsUls(file, out errorMessage);

                        // A non-empty error message from the provider stops the import: the dialog
                        // is shown and the model's ULS torsors stay untouched.
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            ServiceLocator.Current.GetInstance<IMessenger>().Send(new OnErrorDialogMessage(errorMessage));
                            return;
                        }                        

                        // The imported list replaces the existing ULS torsors as a whole instead
                        // of being appended, then the rows are rebuilt and a data change is
                        // announced.
                        _model.InteractionDiagramGeneratorCircularPreliminaryDesignUlsResultTorsors = torsors;
                        RefreshTorsorListUls();
                        RefreshValues();
                    });

                return _ulsExcelImportWizardCommand;
            }
        }

        public ICommand SlsExcelImportWizardCommand
        {
            get
            {
                // Same flow as the ULS import, but it reads through ImportTorsorsSls and replaces
                // the SLS torsor list.
                if (_slsExcelImportWizardCommand == null)
                    _slsExcelImportWizardCommand = new RelayCommand(() =>
                    {
                        var fileDialog = new Microsoft.Win32.OpenFileDialog() { Filter = Resources.Strings.ExcelFiles + " (*.xls; *.xlsx) | *.xls; *.xlsx" };

                        if (fileDialog.ShowDialog() == false)
                            return;

                        string file = fileDialog.FileName;
                        var errorMessage = string.Empty;
                        var torsors = _excelTorsorProvider.ImportTorsorsSls(file, out errorMessage);

                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            ServiceLocator.Current.GetInstance<IMessenger>().Send(new OnErrorDialogMessage(errorMessage));
                            return;
                        }

                        // Replaces all SLS torsors with the imported ones; any rows the user
                        // entered earlier are dropped.
                        _model.InteractionDiagramGeneratorCircularPreliminaryDesignSlsResultTorsors = torsors;
                        RefreshTorsorListSls();
                        RefreshValues();
                    });

                return _slsExcelImportWizardCommand;
            }
        }

        public ICommand AddSlsLineCommand
        {
            get
            {
                if (_addSlsLineCommand == null)
                    _addSlsLineCommand = new RelayCommand(() =>
                    {
                        // A new default torsor is appended at the end of the model list; the rows
                        // are then rebuilt from the model, so the new row shows last.
                        var newLine = new CircularTorsorPreliminaryDesign();
                        _model.InteractionDiagramGeneratorCircularPreliminaryDesignSlsResultTorsors.Add(newLine);
                        RefreshTorsorListSls();
                        RefreshValues();
                    });

                return _addSlsLineCommand;
            }
        }

        public ICommand RemoveSlsLineCommand
        {
            get
            {
                if (_removeSlsLineCommand == null)
                    _removeSlsLineCommand = new RelayCommand<IPilePreliminaryDesignTorsorViewModel>((x) =>
                    {
                        // Removes the row's torsor object from the model by reference, then
                        // rebuilds the rows from what remains.
                        _model.InteractionDiagramGeneratorCircularPreliminaryDesignSlsResultTorsors.Remove(x.Torsor);
                        RefreshTorsorListSls();
                        RefreshValues();
                    });

                return _removeSlsLineCommand;
            }
        }

        public ICommand RemoveAllSlsLineCommand
        {
            get
            {
                if (_removeAllSlsLineCommand == null)
                    _removeAllSlsLineCommand = new RelayCommand(() =>
                    {
                        // With no SLS torsors there is nothing to confirm, so the prompt is
                        // skipped.
                        if (_model.InteractionDiagramGeneratorCircularPreliminaryDesignSlsResultTorsors.Count == 0)
                            return;

                        // A Yes/No box returns only Yes or No; answering No leaves the list as it
                        // is.
                        if (System.Windows.MessageBox.Show(LocalizationProvider.Get("AskDeleteAllTorsors"), "Scage", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Asterisk) == MessageBoxResult.No)
                            return;

                        _model.InteractionDiagramGeneratorCircularPreliminaryDesignSlsResultTorsors.Clear();
                        RefreshTorsorListSls();
                        RefreshValues();
                    });

                return _removeAllSlsLineCommand;
            }
        }

        public ICommand DuplicateSlsLineCommand
        {
            get
            {
                // Receives the clicked row view-model; DuplicateLineSls inserts the copy right
                // after it.
                if (_duplicateSlsLineCommand == null)
                    _duplicateSlsLineCommand = new RelayCommand<IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel>((x) => { DuplicateLineSls(x); });

                return _duplicateSlsLineCommand;
            }
        }

        public ICommand AddUlsLineCommand
        {
            get
            {
                if (_addUlsLineCommand == null)
                    _addUlsLineCommand = new RelayCommand(() =>
                    {
                        // Appends a default ULS torsor; the new row appears at the end once the
                        // list is rebuilt.
                        var newLine = new CircularTorsorPreliminaryDesign();
                        _model.InteractionDiagramGeneratorCircularPreliminaryDesignUlsResultTorsors.Add(newLine);
                        RefreshTorsorListUls();
                        RefreshValues();
                    });

                return _addUlsLineCommand;
            }
        }

        public ICommand RemoveUlsLineCommand
        {
            get
            {
                if (_removeUlsLineCommand == null)
                    _removeUlsLineCommand = new RelayCommand<IPilePreliminaryDesignTorsorViewModel>((x) =>
                    {
                        // The removed torsor is matched by reference in the model's ULS list; the
                        // view list is then rebuilt in full.
                        _model.InteractionDiagramGeneratorCircularPreliminaryDesignUlsResultTorsors.Remove(x.Torsor);
                        RefreshTorsorListUls();
                        RefreshValues();

                    });

                return _removeUlsLineCommand;
            }
        }

        public ICommand RemoveAllUlsLineCommand
        {
            get
            {
                if (_removeAllUlsLineCommand == null)
                    _removeAllUlsLineCommand = new RelayCommand(() =>
                    {
                        // An empty ULS list returns before the confirmation box is shown.
                        if (_model.InteractionDiagramGeneratorCircularPreliminaryDesignUlsResultTorsors.Count == 0)
                            return;

                        if (System.Windows.MessageBox.Show(LocalizationProvider.Get("AskDeleteAllTorsors"), "Scage", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Asterisk) == MessageBoxResult.No)
                            return;

                        // Clears the model list itself; the rows and the diagram points follow
                        // once the list is rebuilt and a change is sent.
                        _model.InteractionDiagramGeneratorCircularPreliminaryDesignUlsResultTorsors.Clear();
                        RefreshTorsorListUls();
                        RefreshValues();
                    });

                return _removeAllUlsLineCommand;
            }
        }

        public ICommand DuplicateUlsLineCommand
        {
            get
            {
                // Row duplication for ULS goes through DuplicateLineUls with the row as command
                // parameter.
                if (_duplicateUlsLineCommand == null)
                    _duplicateUlsLineCommand = new RelayCommand<IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel>((x) => { DuplicateLineUls(x); });

                return _duplicateUlsLineCommand;
            }
        }

        /// <summary>
        /// Read live from the project infos, so the unit strings below follow any unit-system
        /// change once Refresh raises them again.
        /// </summary>
        public EnumUnitSystem UnitSystem
        {
            get
            {
                return _context.ProjectInfos.UnitSystem;
            }
        }

        public string LengthUnit
        {
            get
            {
                // The formatter's null result becomes an empty string, so the bound label shows
                // nothing instead of failing.
                var unit = MeterLengthDataFormater.GetUnit(_context.ProjectInfos.UnitSystem);
                return unit != null ? unit : "";
            }
        }

        public string ForceUnit
        {
            get
            {
                // Force and torque labels are converted from the kN and kN·m formats into the
                // project's unit system.
                return DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonForce, _context.ProjectInfos.UnitSystem);

            }
        }

        public string TorqueUnit
        {
            get
            {
                return DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonMeterTorque, _context.ProjectInfos.UnitSystem);

            }
        }

        /// <summary>
        /// One line per diameter, rebuilt by ShowResults; it stays null until results have been
        /// shown once.
        /// </summary>
        public List<IInteractionDiagramGeneratorPreliminaryDesignResultLineViewModel> Results { get; private set; }

        public IInteractionDiagramGeneratorPreliminaryDesignResultLineViewModel SelectedResultLine
        {
            get
            {
                return _selectedResultLine;
            }
            set
            {
                // A null selection is ignored, as in the pile results, so _selectedResultLine stays set.
                if (value == null || SelectedResultLine == value)
                    return;

                // The old sub-line is saved before the line changes, because SubLines reads from
                // the new line once _selectedResultLine is set.
                var currentSelectedSubLine = _selectedResultSubLine;
                // StackUndo receives the new and previous values and returns the value that is
                // stored.
                _selectedResultLine = StackUndo(value, _selectedResultLine);

                // Keeps the same steel ratio when moving to another diameter: with 1.5 % selected
                // and a new diameter that also has 1.5 %, that sub-line stays selected.
                if (currentSelectedSubLine != null && SubLines.Exists(x => x.SteelRatio == currentSelectedSubLine.SteelRatio))
                {
                    _selectedResultSubLine = SubLines.Find(x => x.SteelRatio == currentSelectedSubLine.SteelRatio);
                }
                else
                {
                    // SubLines[0] is the "All" entry, which every line has.
                    _selectedResultSubLine = SubLines[0];
                }
                // The returned task is not awaited, so the setter returns before the diagrams are
                // redrawn.
                ReloadInteractionDiagrams();
                Refresh();
            }
        }

        /// <summary>
        /// Sub-lines of the selected diameter, or null while no diameter is selected; callers that
        /// index it first make sure a line is selected.
        /// </summary>
        public List<IInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel> SubLines
        {
            get
            {
                return _selectedResultLine?.SubLines;
            }
        }

        public IInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel SelectedResultSubLine
        {
            get
            {
                return _selectedResultSubLine;
            }
            set
            {
                // Setting the same sub-line again does nothing, so no undo entry or redraw is
                // made.
                if (_selectedResultSubLine == value)
                    return;
                // Switching to the "All" sub-line draws every steel ratio; any other sub-line
                // draws only its own result.
                _selectedResultSubLine = StackUndo(value, _selectedResultSubLine);
                ReloadInteractionDiagrams();
                Refresh();
            }
        }

        /// <summary>
        /// The current case's project, read fresh on each access like _model.
        /// </summary>
        protected IScageProject _project
        {
            get
            {
                return _context.ProjectCaseManager.CurrentCase.ScageProject;
            }
        }

        /// <summary>
        /// While PilePreliminaryDesignResults is null this reports no pending change, so neither
        /// the calculate button nor the stale-results early exit in ShowResults applies.
        /// </summary>
        protected bool _hasChanged
        {
            get
            {
                if (_project.CircularPreliminaryDesign.PilePreliminaryDesignResults == null)
                    return false;

                return _project.CircularPreliminaryDesign.CircularPreliminaryDesignInteractionDiagramHasChanged;

            }
        }


        /// <summary>
        /// Builds the localization key from the enum type name and value, for example
        /// EnumSlsSituation_Frequent.
        /// </summary>
        public string SelectedSlsSituationName
        {
            get
            {
                return LocalizationProvider.Get(string.Format("{0}_{1}", nameof(EnumSlsSituation), _selectedSlsSituation));
            }
        }

        public EnumSlsSituation SelectedSlsSituation
        {
            get
            {
                return _selectedSlsSituation;
            }
            // There is no equality check, so every assignment goes through StackEnumUndo and
            // redraws the diagrams, even one with the current value.
            set
            {
                _selectedSlsSituation = StackEnumUndo(value, _selectedSlsSituation);
                ReloadInteractionDiagrams();
                Refresh();
            }
        }

        public string SelectedUlsSituationName
        {
            get
            {
                // Same key pattern as the SLS name, for example EnumUlsSituation_Transient, read
                // through the public property.
                return LocalizationProvider.Get(string.Format("{0}_{1}", nameof(EnumUlsSituation), SelectedUlsSituation));
            }
        }

        public EnumUlsSituation SelectedUlsSituation
        {
            get
            {
                return _selectedUlsSituation;
            }
            set
            {
                // Changing the ULS situation also redraws the SLS diagram, because
                // ReloadInteractionDiagrams always rebuilds both.
                _selectedUlsSituation = StackEnumUndo(value, _selectedUlsSituation);
                ReloadInteractionDiagrams();
                Refresh();
            }
        }

        public IGraphWithTableViewModel UlsInteractionDiagram { get; set; }

        public IGraphWithTableViewModel SlsInteractionDiagram { get; set; }

        /// <summary>
        /// Sends a PilePreliminaryDesign data change flagged true; the result is computed by
        /// whatever handles that message, not here.
        /// </summary>
        public ICommand CalculateCommand
        {
            get
            {
                if (_calculateCommand == null)
                    _calculateCommand = new RelayCommand(() =>
                    {
                        ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.PilePreliminaryDesign, true));
                    });

                return _calculateCommand;
            }
        }

        public async System.Threading.Tasks.Task ShowResults()
        {
            // While results are marked as changed, the diagrams are not rebuilt and the previous
            // Results stay as they are; only the reloading indicator is hidden.
            if (_hasChanged)
            {
                // The early returns raise the visibility change themselves because they skip the
                // final Refresh.
                GraphReloadingVisibility = Visibility.Collapsed;
                RaisePropertyChanged(nameof(GraphReloadingVisibility));
                return;
            }

            // The null-conditional chain makes a missing design or missing results look the same
            // as no results.
            var results = _context.ProjectCaseManager.CurrentCase.ScageProject.CircularPreliminaryDesign?.InteractionDiagramGeneratorPreliminaryDesignResults?.DiameterAnalysisResultItems;

            if (results == null)
            {
                GraphReloadingVisibility = Visibility.Collapsed;
                RaisePropertyChanged(nameof(GraphReloadingVisibility));
                return;
            }

            Stopwatch stopWatch = Stopwatch.StartNew();

            // The old selections are saved before Results is replaced, so the same diameter and
            // steel ratio can be found again in the new lines.
            var currentSelectedLine = _selectedResultLine;
            var currentSelectedSubLine = _selectedResultSubLine;

            Results = new List<IInteractionDiagramGeneratorPreliminaryDesignResultLineViewModel>();

            foreach (var diameter in results)
            {
                // Each diameter item gets its own line view-model, in the order the results give
                // them.
                InteractionDiagramGeneratorPreliminaryDesignResultLineViewModel res = new InteractionDiagramGeneratorPreliminaryDesignResultLineViewModel(_context, diameter);
                Results.Add(res);
            }

            // Selection is matched by diameter value, not by reference, since every line object
            // here is new.
            if (currentSelectedLine !=null && Results.Exists(x => x.Diameter == currentSelectedLine.Diameter))
            {
                _selectedResultLine = Results.Find(x => x.Diameter == currentSelectedLine.Diameter); 
            }
            else
            {
                // An empty result list leaves no diameter selected.
                _selectedResultLine = Results.FirstOrDefault();
            }
            // With no line selected, SubLines would be null; this return avoids indexing it below.
            if (_selectedResultLine == null)
            {
                GraphReloadingVisibility = Visibility.Collapsed;
                Refresh();
                return;
            }

            // Restores the previous steel ratio if the chosen diameter still has it, otherwise
            // takes the first sub-line.
            if (currentSelectedSubLine != null && SubLines.Exists(x => x.SteelRatio == currentSelectedSubLine.SteelRatio))
            {
                _selectedResultSubLine = SubLines.Find(x => x.SteelRatio == currentSelectedSubLine.SteelRatio);
            }
            else
            {
                _selectedResultSubLine = SubLines[0];
            }

            // Unlike the selection setters, this path waits until both diagrams are drawn before
            // hiding the indicator and logging the time.
            await ReloadInteractionDiagrams();

            GraphReloadingVisibility = Visibility.Collapsed;

            ServiceLocator.Current.GetInstance<ILoggerService>().Info($"Preliminary design results refreshed in {stopWatch.ElapsedMilliseconds} ms");
            Refresh();
        }

       
        private System.Threading.Tasks.Task ReloadInteractionDiagrams()
        {
            // The "All" sub-line is recognised by its concrete type, not by a flag.
            if (_selectedResultSubLine is AllInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel)
            {
                return ReloadAllInteractionDiagrams();
            }
            return ReloadSingleInteractionDiagrams();

        }

        /// <summary>
        /// ShowResults awaits it; the selection setters start it without waiting. The ULS diagram
        /// is updated first and the SLS diagram only after it finishes.
        /// </summary>
        private async System.Threading.Tasks.Task ReloadAllInteractionDiagrams()
        {
            var results = _context.ProjectCaseManager.CurrentCase.ScageProject.CircularPreliminaryDesign?.InteractionDiagramGeneratorPreliminaryDesignResults?.DiameterAnalysisResultItems;

            var helperUls = GetUlsDiagramChartHelper();
            var helperSls = GetSlsDiagramChartHelper();  
            helperUls.GetRatio = (x => x.SteelRatio);
            helperSls.GetRatio = (x => x.SteelRatio);

            // Both helpers draw all steel-ratio results of the selected diameter; GetRatio gives
            // them each item's steel ratio.
            await System.Threading.Tasks.Task.Run(() => helperUls.UpdateInteractionDiagram(UlsInteractionDiagram, _selectedResultLine.Line.SteelRatioAnalysisResults));
            // Runs only after the ULS update has completed.
            await System.Threading.Tasks.Task.Run(() => helperSls.UpdateInteractionDiagram(SlsInteractionDiagram, _selectedResultLine.Line.SteelRatioAnalysisResults));
           
        }

        private async System.Threading.Tasks.Task ReloadSingleInteractionDiagrams()
        {
            // With no sub-line selected or a sub-line without a result, neither diagram is
            // changed.
            var resDiagram = _selectedResultSubLine?.SubLine;
            if (resDiagram == null)
                return;                      

            // GetRatio is left unset here, unlike the "All" case, since only one steel-ratio
            // result is passed.
            var helperUls = GetUlsDiagramChartHelper();
            var helperSls = GetSlsDiagramChartHelper();

                     

            // Both diagrams receive the same single steel-ratio result; only the helpers' curve
            // selectors differ.
            await System.Threading.Tasks.Task.Run(() => helperUls.UpdateInteractionDiagram(UlsInteractionDiagram, resDiagram));
            await System.Threading.Tasks.Task.Run(() => helperSls.UpdateInteractionDiagram(SlsInteractionDiagram, resDiagram));
        }

        /// <summary>
        /// Builds a new helper on each call, so the current ULS situation and unit settings are
        /// read every time the diagrams are redrawn.
        /// </summary>
        private InteractionDiagramChartHelper<ICircularPreliminaryDesignSteelRatioAnalysisResults> GetUlsDiagramChartHelper()
        {
            var helperUls = new InteractionDiagramChartHelper<ICircularPreliminaryDesignSteelRatioAnalysisResults>(_context.ProjectInfos);

            // Transient picks the transient curve; any other value, in practice Accidental, picks
            // the accidental curve.
            if (_selectedUlsSituation == EnumUlsSituation.Transient)
            {
                helperUls.GetPositiveInteractionDiagram = x => x.UlsTransientInteractionDiagram;
            }
            else
            {
                helperUls.GetPositiveInteractionDiagram = x => x.UlsAccidentalInteractionDiagram;
            }

            // The points ignore the result item passed in: each result gets the same set, taken
            // from the model at draw time.
            helperUls.GetEquivalentTorsor = (x) =>
            {
                // Keeps only the ULS torsors whose situation equals the selected one and turns
                // each into an (N, Mres) pair; with three torsors, two of them Transient, a
                // Transient diagram shows two points.
                return _model.InteractionDiagramGeneratorCircularPreliminaryDesignUlsResultTorsors.FindAll(y => y.UlsSituation == SelectedUlsSituation).Select(y => new Tuple<Force, Torque>(y.CircularTorsor.N, y.CircularTorsor.Mres)).ToList();
            };
            
            return helperUls;
        }

        private InteractionDiagramChartHelper<ICircularPreliminaryDesignSteelRatioAnalysisResults> GetSlsDiagramChartHelper()
        {
            // Same setup as the ULS helper, with the SLS situation choosing the curve and the
            // points.
            var helperSls = new InteractionDiagramChartHelper<ICircularPreliminaryDesignSteelRatioAnalysisResults>(_context.ProjectInfos);

            // Frequent picks the frequent curve; Permanent, the other listed choice, falls to the
            // quasi-permanent curve.
            if (_selectedSlsSituation == EnumSlsSituation.Frequent)
            {
                helperSls.GetPositiveInteractionDiagram = x => x.SlsFrequentInteractionDiagram;
            }
            else
            {
                helperSls.GetPositiveInteractionDiagram = x => x.SlsQuasiPermanentInteractionDiagram;
            }

            helperSls.GetEquivalentTorsor = (x) =>
            {
                // Filters the SLS torsors by the selected SLS situation and maps each to its (N,
                // Mres) pair, in list order.
                return _model.InteractionDiagramGeneratorCircularPreliminaryDesignSlsResultTorsors.FindAll(y => y.SlsSituation == SelectedSlsSituation).Select(y => new Tuple<Force, Torque>(y.CircularTorsor.N, y.CircularTorsor.Mres)).ToList();
            };
            
            return helperSls;
        }

        /// <summary>
        /// Called before a reload to show the indicator; ShowResults collapses it again on each of
        /// its exit paths.
        /// </summary>
        public void WaitForResults()
        {
            GraphReloadingVisibility = Visibility.Visible;
            RaisePropertyChanged(nameof(GraphReloadingVisibility));
        }

        /// <summary>
        /// Rebuilds every ULS row from the model, so any row-level state not kept in the torsor
        /// itself is lost.
        /// </summary>
        private void RefreshTorsorListUls()
        {
            UlsTorsorList = new System.Collections.ObjectModel.ObservableCollection<IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel>();

            foreach (var loadLine in _model.InteractionDiagramGeneratorCircularPreliminaryDesignUlsResultTorsors)
            {
                // Each row shares this view-model's undo root and gets a callback that redraws the
                // diagrams, whose task is not awaited.
                IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel res = new InteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel(_context, loadLine, () => { ReloadInteractionDiagrams(); }) { UndoRootValue = this.UndoRootValue };
                res.Refresh();
                UlsTorsorList.Add(res);
            }

            // A new collection instance is assigned, so the property itself is raised for bindings
            // to pick up the new list.
            RaisePropertyChanged(nameof(UlsTorsorList));
        }

        private void RefreshTorsorListSls()
        {
            SlsTorsorList = new System.Collections.ObjectModel.ObservableCollection<IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel>();

            foreach (var loadLine in _model.InteractionDiagramGeneratorCircularPreliminaryDesignSlsResultTorsors)
            {
                IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel res = new InteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel(_context, loadLine, () => { ReloadInteractionDiagrams(); }) { UndoRootValue = this.UndoRootValue };
                res.Refresh();
                SlsTorsorList.Add(res);
            }

            RaisePropertyChanged(nameof(SlsTorsorList));
        }

        protected void DuplicateLineUls(IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel line)
        {
            // The row is located in the view list; a row that is not in it (index -1) is ignored.
            var index = UlsTorsorList.IndexOf(line);
            if (index == -1)
                return;

            // The copy is a clone of the row's torsor, so edits to one do not change the other.
            var newLoadLine = line.Torsor.GetClone();
            var newRes = new InteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel(_context, newLoadLine, () => { ReloadInteractionDiagrams(); }) { UndoRootValue = this.UndoRootValue };
            // The new row is wired up through ConnectMessaging and not rebuilt through
            // RefreshTorsorListUls, so the other rows keep their view-models.
            newRes.ConnectMessaging();
            // The view row and the model torsor go in at the same index, which keeps both lists
            // aligned: duplicating the row at index 2 puts the copy at 3 in each.
            UlsTorsorList.Insert(index + 1, newRes);
            _model.InteractionDiagramGeneratorCircularPreliminaryDesignUlsResultTorsors.Insert(index + 1, newLoadLine);

            RaisePropertyChanged(nameof(UlsTorsorList));
            Update();
            RefreshValues();
        }

        protected void DuplicateLineSls(IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel line)
        {
            // Same as the ULS version, working on the SLS row list and the model's SLS torsors.
            var index = SlsTorsorList.IndexOf(line);
            if (index == -1)
                return;

            var newLoadLine = line.Torsor.GetClone();
            var newRes = new InteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel(_context, newLoadLine, () => { ReloadInteractionDiagrams(); }) { UndoRootValue = this.UndoRootValue };
            // Inserted right after the source row in the view and at the same position in the
            // model.
            newRes.ConnectMessaging();
            SlsTorsorList.Insert(index + 1, newRes);
            _model.InteractionDiagramGeneratorCircularPreliminaryDesignSlsResultTorsors.Insert(index + 1, newLoadLine);

            RaisePropertyChanged(nameof(SlsTorsorList));
            Update();
            RefreshValues();
        }



        /// <summary>
        /// Blocks the calling thread until ShowResults and the property notifications in
        /// ReloadResults have finished.
        /// </summary>
        public void ReloadResultsSync()
        {
            var reloadTask = ReloadResults();
            reloadTask.Wait();

        }

        public async System.Threading.Tasks.Task ReloadResults()
        {
            // Task.Run unwraps the task returned by ShowResults, so this await lasts until the
            // diagrams have been redrawn.
            await System.Threading.Tasks.Task.Run(() => ShowResults());
            // Raised by name after results load, since both values depend on the changed flag that
            // may just have been reset.
            RaisePropertyChanged("ShowCalculateButton");
            RaisePropertyChanged("GraphOpacity");
        }

        public Visibility GraphReloadingVisibility
        {
            get
            {
                return _graphReloadingVisibility;
            }
            set
            {
                // Set stores the value and raises the change; the early returns in ShowResults
                // still raise it again explicitly.
                Set(ref _graphReloadingVisibility, value);
                return;
            }
        }

        public virtual bool ShowCalculateButton
        {
            get
            {
                // When the options ask for automatic calculation, the button stays hidden even if
                // results are out of date.
                if (ServiceLocator.Current.GetInstance<IOptionFile>().CalculateAutomatically)
                    return false;

                if (_hasChanged)
                    return true;

                return false;
            }
        }

        public double GraphOpacity
        {
            get
            {
                // The graph is dimmed to 0.2 only while the calculate button is visible, that is
                // while results are out of date and calculation is manual.
                if (!ShowCalculateButton)
                    return 1;

                return 0.2;
            }
        }


        private System.Windows.Visibility _graphReloadingVisibility;

        /// <summary>
        /// Used after torsor edits; it sends NoImpact with false, unlike CalculateCommand, which
        /// sends PilePreliminaryDesign with true.
        /// </summary>
        private void RefreshValues()
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact, false));
        }

        public override void SetDatas(IScageFile context)
        {
            base.SetDatas(context);

            // After the base class takes the new context, both torsor lists are rebuilt from the
            // current case's model.
            RefreshTorsorListUls();
            RefreshTorsorListSls();
        }

        /// <summary>
        /// Raises every bound property, so the view reads units, selections, lists and both
        /// diagrams again after any change.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            RaisePropertyChanged(nameof(ShowCalculateButton));
            RaisePropertyChanged(nameof(GraphOpacity));
            RaisePropertyChanged(nameof(GraphReloadingVisibility));
            RaisePropertyChanged(nameof(LengthUnit));
            RaisePropertyChanged(nameof(ForceUnit));
            RaisePropertyChanged(nameof(TorqueUnit));
            RaisePropertyChanged(nameof(SelectedResultLine));
            RaisePropertyChanged(nameof(Results));
            RaisePropertyChanged(nameof(SelectedResultSubLine));
            RaisePropertyChanged(nameof(SubLines));
            RaisePropertyChanged(nameof(SelectedUlsSituation));
            RaisePropertyChanged(nameof(SelectedSlsSituation));
            RaisePropertyChanged(nameof(SlsInteractionDiagram));
            RaisePropertyChanged(nameof(UlsInteractionDiagram));
        }
    }
}
