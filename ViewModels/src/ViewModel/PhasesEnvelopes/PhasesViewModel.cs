/*
 * Edits the list of phase sources of the current project case and drives the reloading of phases
 * and load results from them. PhaseSources holds one line view model per model phase source, in
 * the same order. AddLine and RemoveLine change both lists together so that positions stay
 * aligned. ReloadPhasesList clears the project's phases, collects them again from each line,
 * announces the change and then runs ReloadResults, which computes the loads and reports errors
 * through the messenger. Column visibility and width are computed from the lines on every read, so
 * Refresh raises their change notifications whenever the lines change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Providers;
using Providers.DataFormater;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using SydeNo.Logging;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.ViewModel.Shared;
using WPFLocalizeExtension.Engine;

namespace ViewModels.ViewModel.PhasesEnvelopes
{
    public class PhasesViewModel : UndoableDataVm<IScageFile>, IPhasesViewModel
    {
        private ICommand _addLineCommand;
        private ICommand _removeLineCommand;
        private ICommand _openCreationWizardCommand;
        private ICommand _displayExcelManual;

        /// <summary>
        /// Index i here matches index i of _project.Phasage.PhaseSources. RemoveLine relies on this
        /// to delete the model entry at the same position.
        /// </summary>
        public ObservableCollection<IPhaseSourceViewModel> PhaseSources { get; set; } = new ObservableCollection<IPhaseSourceViewModel>();

        /// <summary>
        /// Builds one line per existing phase source. Each line shares this view model's undo root
        /// and has its messaging connected, and Refresh then publishes the initial column state.
        /// </summary>
        public PhasesViewModel(IScageFile scageFile) : base(scageFile)
        {
            PhaseSourceCreationWizard = ServiceLocator.Current.GetInstance<IPhaseSourceCreationWizardViewModel>();
            PhaseSources.Clear();
            foreach (IPhaseSource phaseSource in _project.Phasage.PhaseSources)
            {
                PhaseSourceViewModel tmp = new PhaseSourceViewModel(phaseSource, _context) { UndoRootValue = UndoRootValue };
                tmp.ConnectMessaging();
                PhaseSources.Add(tmp);
            }
            ReloadPhasesListCommand = new RelayCommand(ReloadPhasesList);
            ReloadResultsCommand = new RelayCommand(() => ReloadResults());
            Refresh();
        }

        public RelayCommand ReloadResultsCommand { get; }
        public RelayCommand ReloadPhasesListCommand { get; }

        /// <summary>
        /// Computes loads for the whole project. A non-empty error text is shown in an error
        /// dialog, and the Module1ShiftedCurves change is sent in every case, even after an error.
        /// </summary>
        private void ReloadResults()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("ReloadResults");
            LoadsResultsService.LoadsResults(_project, out string message);
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("Results loaded");
            //if there is an error, we send a message
            if (!string.IsNullOrEmpty(message))
            {
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new OnErrorDialogMessage(message, null));
            }
            //for now we know the data changes that impacts the results (the module1 data), so we have to force the module1 update
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1ShiftedCurves, false));
        }

        private IPhaseSourceCreationWizardViewModel PhaseSourceCreationWizard { get; set; }

        private IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;

        protected IProjectInfos _projectInfos => _context.ProjectInfos;

        #region View Properties

        /// <summary>
        /// True as soon as any line needs the reference-level column; with no lines it is false.
        /// </summary>
        public bool ShowRefLevelColumn
        {
            get
            {
                foreach (IPhaseSourceViewModel x in PhaseSources)
                    if (x.ShowRefLevel) return true;

                return false;
            }
        }

        public bool ShowWallChoice
        {
            get
            {
                foreach (IPhaseSourceViewModel x in PhaseSources)
                    if (x.ShowDoubleWallSelector) return true;

                return false;
            }
        }

        /// <summary>
        /// Shown only for circular sections, and only when at least one phase source comes from
        /// Excel or Krea.
        /// </summary>
        public bool ShowPileSpacing => _project.CalculationParameters.SectionType == WallSectionType.Circular && _project.Phasage.PhaseSources.Any(x => x.PhaseSourceType == EnumPhaseSourceType.Excel || x.PhaseSourceType == EnumPhaseSourceType.Krea);

        public bool ShowAdditionnalColumn
        {
            get
            {
                foreach (IPhaseSourceViewModel x in PhaseSources)
                    if (x.ShowExcelHelp || x.ShowCreationWizard) return true;

                return false;
            }
        }

        /// <summary>
        /// Takes the widest need over all lines: 40 for an Excel help button, 100 for a
        /// creation-wizard button. For example, one Excel line and one wizard line give 100, and no
        /// lines give 0. A line with both flags counts as 40 because of the else branch.
        /// </summary>
        public DataGridLength AdditionnalColumnWidth
        {
            get
            {
                int span = 0;
                foreach (IPhaseSourceViewModel x in PhaseSources)
                    if (x.ShowExcelHelp)
                        span = Math.Max(span, 40);
                    else if (x.ShowCreationWizard)
                        span = Math.Max(span, 100);

                return new DataGridLength(span);
            }
        }

        #endregion View Properties

        #region Commands

        /// <summary>
        /// The command is created on first read and reused after that.
        /// </summary>
        public ICommand AddLineCommand
        {
            get
            {
                if (_addLineCommand == null)
                {
                    _addLineCommand = new RelayCommand(() => AddLine());
                }
                return _addLineCommand;
            }
        }

        public ICommand RemoveLineCommand
        {
            get
            {
                if (_removeLineCommand == null)
                {
                    _removeLineCommand = new RelayCommand<IPhaseSourceViewModel>(RemoveLine);
                }
                return _removeLineCommand;
            }
        }

        public ICommand OpenCreationWizardCommand
        {
            get
            {
                if (_openCreationWizardCommand == null)
                {
                    _openCreationWizardCommand = new RelayCommand<IPhaseSourceViewModel>(x => OpenCreationWizard(x));
                }
                return _openCreationWizardCommand;
            }
        }

        /// <summary>
        /// Opens the Excel description manual in the shell, in the UI culture's language folder
        /// when it exists and in the English folder otherwise. Failures are logged and not
        /// rethrown.
        /// </summary>
        public ICommand DisplayExcelManual
        {
            get
            {
                if (_displayExcelManual == null)
                {
                    _displayExcelManual = new RelayCommand(() =>
                    {
                        try
                        {
                            // CodeBase is a URI, so the directory name comes back with a "file:\"
                            // prefix. For example, "file:\C:\App\bin" becomes "C:\App\bin" once
                            // its six characters are removed below.
                            string exeFilePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
                            string excelDescription = "excel_description.html";
                            //the path is only valid from bin folder in case of build, otherwise the solution folder
                            if (exeFilePath.StartsWith(@"file:\"))
                            {
                                exeFilePath = exeFilePath.Substring(6);
                            }
                            if (File.Exists(exeFilePath + @"\Manual\" + LocalizeDictionary.Instance.Culture.TwoLetterISOLanguageName + @"\" + excelDescription))
                            {
                                Process.Start(new ProcessStartInfo(exeFilePath + @"\Manual\" + LocalizeDictionary.Instance.Culture.TwoLetterISOLanguageName + @"\" + excelDescription) { UseShellExecute = true });
                            }
                            else
                            {
                                Process.Start(new ProcessStartInfo(exeFilePath + @"\Manual\" + "en" + @"\" + excelDescription) { UseShellExecute = true });
                            }
                        }
                        catch (Exception ex)
                        {
                            ServiceLocator.Current.GetInstance<ILoggerService>().Error(ex.Message + ": " + ex.StackTrace);
                        }
                    });
                }

                return _displayExcelManual;
            }
        }

        /// <summary>
        /// The wizard edits a copy of the line's phase source. Only OK copies the result back into
        /// the model and refreshes the view, so Cancel leaves the source untouched.
        /// </summary>
        private void OpenCreationWizard(IPhaseSourceViewModel phaseSource)
        {
            PhaseSourceCreationWizard.Model = phaseSource.PhaseSource.GetCopy();
            PhaseSourceCreationWizard.CloseActionCallback = result =>
            {
                if (result == MessageBoxResult.OK)
                {
                    this.PhaseSourceCreationWizard.Model.CopyInto(phaseSource.PhaseSource);
                    // NoImpact tells listeners that the data changed without invalidating computed
                    // results.
                    ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact, false));
                    this.Refresh();
                }
            };
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new OnOpenDialogMessage(this.PhaseSourceCreationWizard));
        }

        #endregion Commands

        /// <summary>
        /// Rebuilds every line from the new file's phase sources, in model order, so the index
        /// alignment holds again.
        /// </summary>
        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);
            PhaseSources.Clear();
            foreach (IPhaseSource phaseSource in _project.Phasage.PhaseSources)
            {
                PhaseSourceViewModel tmp = new PhaseSourceViewModel(phaseSource, _context) { UndoRootValue = UndoRootValue };
                tmp.ConnectMessaging();
                PhaseSources.Add(tmp);
            }
        }

        public override void ConnectMessaging()
        {
            base.ConnectMessaging();
            // Any change to a phase source re-evaluates the column flags and refreshes all lines.
            ServiceLocator.Current.GetInstance<IMessenger>().Register<PhaseSourceChangedMessage>(this, x => Refresh());
        }

        /// <summary>
        /// The view properties are computed on read, so raising these names is what makes bindings
        /// pick up changes from the lines. The commands are re-queried at the end so the buttons'
        /// enabled state follows the new data.
        /// </summary>
        public override void Refresh()
        {
            RaisePropertyChanged("ShowWallChoice");
            RaisePropertyChanged("ShowRefLevelColumn");
            RaisePropertyChanged("ShowPileSpacing");
            RaisePropertyChanged("ShowAdditionnalColumn");
            RaisePropertyChanged("AdditionnalColumnWidth");
            RaisePropertyChanged("LengthUnit");
            RaisePropertyChanged("UnitSystem");

            RaisePropertyChanged("PhaseSources");
            foreach (IPhaseSourceViewModel phaseSource in PhaseSources)
                phaseSource.Refresh();

            ReloadPhasesListCommand.RaiseCanExecuteChanged();
            ReloadResultsCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Order matters here. The changing message comes first so listeners can ignore
        /// intermediate edits. All phases are cleared before each line appends its own in list
        /// order, lines returning null add nothing, and the changed message is sent before the
        /// loads are recalculated.
        /// </summary>
        private void ReloadPhasesList()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("ReloadPhasesList");
            //we stop listenening the event for having only a post change event
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new SourcePhasageDataIsChangingMessage());

            //we remove all the phases before going any further
            _project.Phasage.RemoveAllPhases();
            foreach (IPhaseSourceViewModel phaseSource in PhaseSources)
            {
                //here we add the phases to the _project.Phasage.Phases list
                List<IPhase> phases = phaseSource.ReloadPhasesList();
                if (phases != null)
                {
                    _project.Phasage.AddPhaseRange(phases);
                }
            }
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("Phases loaded");
            //inform module1 of a phasage change
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new SourcePhasageDataChangedMessage());
            //then we do the loads calculation
            ReloadResults();
        }

        #region Properties

        /// <summary>
        /// Falls back to an empty string when the unit system has no length unit.
        /// </summary>
        public string LengthUnit => MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";
        public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;

        #endregion Properties

        #region Overrides

        /// <summary>
        /// Resolves a new phase source from the locator and appends it at the end of both lists,
        /// keeping their indices aligned, before updating and refreshing the view.
        /// </summary>
        protected void AddLine()
        {
            IPhaseSource fromParams = ServiceLocator.Current.GetInstance<IPhaseSource>();

            AddLine(fromParams);
            _project.Phasage.AddPhaseSource(fromParams);

            Update();
            Refresh();
        }

        private void AddLine(IPhaseSource fromParams)
        {
            IPhaseSourceViewModel line = CreateLine(fromParams);
            line.ConnectMessaging();
            PhaseSources.Add(line);
        }

        protected IPhaseSourceViewModel CreateLine(IPhaseSource fromParams)
        {
            // Gives the line the same undo root as this view model.
            return new PhaseSourceViewModel(fromParams, _context) { UndoRootValue = UndoRootValue };
        }        

        /// <summary>
        /// A line that is not in the list, with index -1, is ignored. Otherwise the line and the
        /// model phase source at the same index are removed together.
        /// </summary>
        protected void RemoveLine(IPhaseSourceViewModel line)
        {
            int index = PhaseSources.IndexOf(line);

            if (index == -1)
                return;

            PhaseSources.Remove(line);
            _project.Phasage.RemovePhaseSourceAt(index);
            Refresh();
        }

        #endregion Overrides
    }
}
