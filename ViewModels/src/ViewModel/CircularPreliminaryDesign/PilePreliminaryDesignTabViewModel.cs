/*
 * Backs the tab where the user edits the list of load torsors for circular pile preliminary
 * design, and holds the search-parameter and result child view models. The model's
 * CircularTorsorPreliminaryDesignItems list is the source of truth. Each editing command changes
 * that list first, then RefreshTorsorList rebuilds TorsorList with one row view model per item,
 * then RefreshValues broadcasts a DataChangedMessage so other views react. SetDatas, Update and
 * Refresh pass down to the rows and to both children. Reloading results is handed to the Results
 * view model, either awaited or blocking.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using Providers.Excel;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SydeNo.Localisation;
using SydeNo.Logging;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using Unity;
using ViewModels.Messages;
using ViewModels.ObservableModels.CircularPreliminaryDesign;
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularPreliminaryDesign
{
    public class PilePreliminaryDesignTabViewModel : UndoableDataVm<IScageFile>, IPilePreliminaryDesignTabViewModel
    {
        /// <summary>
        /// Reads an Excel workbook into a torsor list; in this class it is used only by the import
        /// command.
        /// </summary>
        private IExcelPreliminaryDesignTorsorProvider _excelTorsorProvider;

        /// <summary>
        /// Choices offered by the combination picker, with the SLS and ULS situation pickers below;
        /// each list is fixed and built once per instance.
        /// </summary>
        public List<EnumSlsUls> CombinationList { get; } =
            new List<EnumSlsUls>() { EnumSlsUls.Uls, EnumSlsUls.Sls };

        public List<EnumSlsSituation> SlsSituationList { get; } =
            new List<EnumSlsSituation>() { EnumSlsSituation.Permanent, EnumSlsSituation.Frequent };

        public List<EnumUlsSituation> UlsSituationList { get; } =
            new List<EnumUlsSituation>()
                {EnumUlsSituation.Transient, EnumUlsSituation.Accidental};

        /// <summary>
        /// RefreshTorsorList replaces this with a new collection instead of clearing it. The
        /// auto-property raises no change, so bindings see the new instance only once TorsorList is
        /// raised, as Refresh and DuplicateLine do. Position k is meant to mirror item k of the
        /// model list, which DuplicateLine relies on.
        /// </summary>
        public ObservableCollection<IPilePreliminaryDesignTorsorViewModel> TorsorList { get; protected set; } = new ObservableCollection<IPilePreliminaryDesignTorsorViewModel>();

        /// <summary>
        /// Unity picks this constructor through InjectionConstructor; TorsorList stays empty until
        /// SetDatas calls RefreshTorsorList.
        /// </summary>
        [InjectionConstructor]
        public PilePreliminaryDesignTabViewModel(
            IScageFile context,
            IPilePreliminaryDesignSearchParametersViewModel searchParameters,
            IPilePreliminaryDesignResultViewModel results,
            IExcelPreliminaryDesignTorsorProvider excelTorsorProvider)
            : base(context)
        {
            _excelTorsorProvider = excelTorsorProvider;
            SearchParameters = searchParameters;
            Results = results;
        }

        public IPilePreliminaryDesignSearchParametersViewModel SearchParameters { get; set; }
        public IPilePreliminaryDesignResultViewModel Results { get; set; }

        /// <summary>
        /// Resolved again on every access through the current project case, so after the case
        /// changes each command works on the new case's design.
        /// </summary>
        private ICircularPreliminaryDesign _model => _context.ProjectCaseManager.CurrentCase.ScageProject.CircularPreliminaryDesign;
        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;
        /// <summary>
        /// Unit labels follow the project's unit system; a null unit falls back to an empty string
        /// so the header text is never null.
        /// </summary>
        public string ForceUnit => Providers.DataFormater.KiloNewtonForceDataFormater.GetUnit(_context.ProjectInfos.UnitSystem) ??
                                   "";
        public string TorqueUnit => Providers.DataFormater.KiloNewtonTorqueDataFormater.GetUnit(_context.ProjectInfos.UnitSystem) ??
                               "";

        /// <summary>
        /// The V columns are shown when at least one torsor uses the ULS combination; an empty list
        /// gives false.
        /// </summary>
        public bool ShowVColumns => _model.CircularTorsorPreliminaryDesignItems.Any(x => x.Combination == EnumSlsUls.Uls);

        #region Commands

        #region ExcelImportWizardCommand
        private ICommand _excelImportWizardCommand;

        public ICommand ExcelImportWizardCommand
        {
            get
            {
                // Created on first get and cached, so the view binds the same command instance
                // each time.
                if (_excelImportWizardCommand == null)
                {
                    _excelImportWizardCommand = new RelayCommand(() =>
                    {
                        // Show OpenFileDialog
                        var ofd = new OpenFileDialog
                        {
                            Filter = Resources.Strings.ExcelFiles + " (*.xls; *.xlsx) | *.xls; *.xlsx"
                        };
                        // ShowDialog returns a nullable bool; cancelling gives false and leaves
                        // the model unchanged.
                        if (ofd.ShowDialog() == false)
                            return;

                        var file = ofd.FileName;
                        // The provider reports failure through errorMessage rather than an
                        // exception. Any non-empty message is shown in an error dialog through the
                        // messenger, and the existing torsors are kept.
                        var torsors = _excelTorsorProvider.ImportTorsors(file, out string errorMessage);
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            ServiceLocator.Current.GetInstance<IMessenger>()
                                .Send(new OnErrorDialogMessage(errorMessage));
                            return;
                        }

                        // A successful import replaces the whole torsor list rather than appending
                        // to it; the rows are then rebuilt and the change is broadcast.
                        _model.CircularTorsorPreliminaryDesignItems = torsors;
                        RefreshTorsorList();
                        RefreshValues();
                    });
                }
                return _excelImportWizardCommand;
            }
        }
        #endregion

        #region ShowExcelImportManual
        private ICommand _showExcelImportManual;

        public ICommand ShowExcelImportManual
        {
            get
            {
                if (_showExcelImportManual == null)
                {
                    _showExcelImportManual = new RelayCommand(() =>
                    {
                        try
                        {
                            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
                            var fileName = "circular_prelim_torsors_excel_import_description.html";
                            if (path.StartsWith(@"file:\"))
                            {
                                path = path.Substring(6);
                            }

                            // Looks for the manual in the folder named after the UI culture's
                            // two-letter language code, such as Manual\fr, and falls back to
                            // Manual\en when that file is missing.
                            if (File.Exists(path + @"\Manual\" +
                                            WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture
                                                .TwoLetterISOLanguageName + @"\" + fileName))
                            {
                                // UseShellExecute opens the HTML file with its associated program
                                // instead of trying to run it as an executable.
                                Process.Start(new ProcessStartInfo(path + @"\Manual\" +
                                              WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture
                                                  .TwoLetterISOLanguageName + @"\" + fileName) { UseShellExecute = true });
                            }
                            else
                            {
                                Process.Start(new ProcessStartInfo(path + @"\Manual\en\" + fileName) { UseShellExecute = true });
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure, such as a missing manual, is only logged and never
                            // shown to the user.
                            ServiceLocator.Current.GetInstance<ILoggerService>()
                                .Error(ex.Message + ": " + ex.StackTrace);
                        }
                    });
                }
                return _showExcelImportManual;
            }
        }
        #endregion

        #region DeleteAllCommand
        private ICommand _deleteAllCommand;

        public ICommand DeleteAllCommand
        {
            get
            {
                if (_deleteAllCommand == null)
                {
                    _deleteAllCommand = new RelayCommand(() =>
                    {
                        // With no rows there is nothing to delete, so no confirmation is asked.
                        if (TorsorList.Count == 0)
                            return;

                        // No keeps the list. Yes clears the model list in place and then rebuilds
                        // the rows from it.
                        if (MessageBox.Show(LocalizationProvider.Get("AskDeleteAllTorsors"), "Scage",
                            MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.No)
                        {
                            return;
                        }

                        _model.CircularTorsorPreliminaryDesignItems.Clear();
                        RefreshTorsorList();
                        RefreshValues();
                    });
                }
                return _deleteAllCommand;
            }
        }
        #endregion

        #region AddLineCommand
        private ICommand _addLineCommand;

        public ICommand AddLineCommand
        {
            get
            {
                if (_addLineCommand == null)
                {
                    _addLineCommand = new RelayCommand(() =>
                    {
                        // A new blank torsor goes at the end of the model list, and all rows are
                        // rebuilt from the model rather than one row being appended.
                        var torsor = new CircularTorsorPreliminaryDesign();
                        _model.CircularTorsorPreliminaryDesignItems.Add(torsor);
                        RefreshTorsorList();
                        RefreshValues();
                    });
                }
                return _addLineCommand;
            }
        }
        #endregion

        #region RemoveLineCommand
        public ICommand _removeLineCommand;

        public ICommand RemoveLineCommand
        {
            get
            {
                if (_removeLineCommand == null)
                {
                    _removeLineCommand = new RelayCommand<IPilePreliminaryDesignTorsorViewModel>((x) =>
                    {
                        // Removes the row's own model object from the model list, then rebuilds
                        // every row, so the removed row view model is dropped.
                        _model.CircularTorsorPreliminaryDesignItems.Remove(x.Torsor);
                        RefreshTorsorList();
                        RefreshValues();
                    });
                }
                return _removeLineCommand;
            }
        }
        #endregion

        #region DuplicateLineCommand
        public ICommand _duplicateLineCommand;

        public ICommand DuplicateLineCommand
        {
            get
            {
                if (_duplicateLineCommand == null)
                {
                    // The clicked row is passed to DuplicateLine as the command parameter.
                    _duplicateLineCommand = new RelayCommand<IPilePreliminaryDesignTorsorViewModel>(DuplicateLine);
                }
                return _duplicateLineCommand;
            }
        }
        #endregion

        #region SortTorsorsCommand
        private ICommand _sortTorsorsCommand;

        public ICommand SortTorsorsCommand
        {
            get
            {
                if (_sortTorsorsCommand == null)
                {
                    _sortTorsorsCommand = new RelayCommand(() =>
                    {
                        SortTorsors();
                    });
                }
                return _sortTorsorsCommand;
            }
        }
        #endregion

        /// <summary>
        /// The model does the sorting. The rows are rebuilt in the new order, and Refresh raises
        /// TorsorList so the view binds the new collection. No DataChangedMessage is sent here.
        /// </summary>
        private void SortTorsors()
        {
            _model.SortTorsors();
            RefreshTorsorList();
            Refresh();
        }

        #endregion

        public void ReloadResultsSync()
        {
            // Blocks the caller until the reload ends. ReloadResults uses ConfigureAwait(false),
            // so its continuation does not need the blocked calling thread.
            ReloadResults().Wait();
        }

        public async Task ReloadResults()
        {
            // Runs the results reload on a thread-pool thread.
            await Task.Run(() => Results.ReloadResults()).ConfigureAwait(false);
        }


        public void WaitForResults()
        {
            Results.WaitForResults();
        }

        #region Private methods
        private void RefreshValues()
        {
            // Tagged PilePreliminaryDesign and sent to every DataChangedMessage listener; this is
            // how edits made here reach the results and other views.
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.PilePreliminaryDesign));
        }

        protected void DuplicateLine(IPilePreliminaryDesignTorsorViewModel line)
        {
            // A line not in TorsorList gives -1, and then nothing is duplicated.
            var index = TorsorList.IndexOf(line);
            if (index == -1)
                return;

            // The clone goes right after the original, at the same index in TorsorList and in the
            // model list. For example, duplicating row 2 puts the copy at index 3 in both, which
            // keeps them aligned without a full rebuild. The new row shares this tab's
            // UndoRootValue and is connected to messaging.
            var newTorsor = line.Torsor.GetClone();
            var newLine = new PilePreliminaryDesignTorsorViewModel(_context, newTorsor)
                { UndoRootValue = UndoRootValue };
            newLine.ConnectMessaging();

            TorsorList.Insert(index + 1, newLine);
            _model.CircularTorsorPreliminaryDesignItems.Insert(index + 1, newTorsor);
            this.RaisePropertyChanged(nameof(TorsorList));
            // Update passes down to every row and to both children before the change is broadcast.
            Update();
            RefreshValues();
        }

        private void RefreshTorsorList()
        {
            // Each row wraps the model item itself, so edits on a row write straight into the
            // model; every row shares this tab's UndoRootValue.
            TorsorList = new ObservableCollection<IPilePreliminaryDesignTorsorViewModel>();
            foreach (var item in _model.CircularTorsorPreliminaryDesignItems)
            {
                var line = new PilePreliminaryDesignTorsorViewModel(_context, item) { UndoRootValue = UndoRootValue };
                line.Refresh();
                TorsorList.Add(line);
            }
        }

        #endregion

        public override void SetDatas(IScageFile context)
        {
            // The base call runs first. Then the rows are rebuilt from the model and both children
            // receive the same context.
            base.SetDatas(context);
            RefreshTorsorList();
            SearchParameters.SetDatas(context);
            Results.SetDatas(context);
        }

        public override void Update()
        {
            base.Update();
            foreach (var torsor in TorsorList)
            {
                torsor.Update();
            }
            
            SearchParameters.Update();
            Results.Update();
        }

        public override void Refresh()
        {
            base.Refresh();
            foreach (var torsor in TorsorList)
            {
                torsor.Refresh();
            }
            
            SearchParameters.Refresh();
            Results.Refresh();
            // Raising TorsorList here is what makes a collection replaced by RefreshTorsorList
            // visible to the view; the V-column flag and unit labels are re-read with it.
            RaisePropertyChanged(nameof(TorsorList));
            RaisePropertyChanged(nameof(ShowVColumns));
            RaisePropertyChanged(nameof(ForceUnit));
            RaisePropertyChanged(nameof(TorqueUnit));
        }
    }
}
