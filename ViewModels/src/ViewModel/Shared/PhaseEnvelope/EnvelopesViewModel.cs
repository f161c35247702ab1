/*
 * Keeps the envelope editor's lists in step with the project phasage: a list of envelope lines, a
 * list of phases with no envelope, unit labels, graph legends, and the Offset, Dtop and Dbottom
 * parameters. The constructors wrap the phasage in two validating observable objects, and SetDatas
 * rebinds them when another file is loaded. Messenger hooks show the busy indicator while the
 * source phasage is changing and rebuild both lists once the change ends. Edits are broadcast as
 * DataChangedMessage through the messenger rather than handled here. Drag-and-drop moves phases
 * between envelopes and the unassigned list by setting each phase's RefEnvelope, then refreshes
 * both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using GongSolutions.Wpf.DragDrop;
using OxyPlot;
using OxyPlot.Annotations;
using CommonServiceLocator;
using OxyPlot.Axes;
using OxyPlot.Series;
using Providers;
using Providers.Validation.ModelValidation;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using SydeNo.Localisation;
using SydeNo.Logging;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using UnitsNet;
using Unity;
using Providers.DataFormater;
using System.Collections.ObjectModel;
using ViewModels.Messages;
using ViewModels.ObservableModels;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Shared.PhaseEnvelope
{
    /// <summary>
    /// Implements IDropTarget so that the GongSolutions drag-drop framework routes drags over the
    /// bound lists to DragOver and Drop below.
    /// </summary>
    public class EnvelopesViewmodel : EnvelopeSelectionHandlerViewModel, IEnvelopesViewModel, IDropTarget
    {
        /// <summary>
        /// The command fields start null and are created on first access of their getters, then
        /// reused.
        /// </summary>
        private ICommand _reloadResultsCommand;
        private ICommand _addLineCommand;
        private ICommand _removeLineCommand;
        /// <summary>
        /// Set to true between the changing and changed phasage messages, and read by
        /// BusyIndicatorVisiblity.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// Passed to every ValidatablePhasage; when true, drops are ignored and AlCalculation uses
        /// the formula that subtracts the reinforcement distance.
        /// </summary>
        private bool _showDesignData;
        private string _errorMessage;

        /// <summary>
        /// Each read builds a new collection that holds only Transient and Accidental.
        /// </summary>
        public static ObservableCollection<EnumUlsSituation> UlsSituations
        {
            get
            {
                return new ObservableCollection<EnumUlsSituation>
                {
                    EnumUlsSituation.Transient,
                    EnumUlsSituation.Accidental
                };
            }
        }
        public static ObservableCollection<EnumSlsSituation> SlsSituations
        {
            get
            {
                return new ObservableCollection<EnumSlsSituation>
                {
                    EnumSlsSituation.Frequent,
                    EnumSlsSituation.Permanent
                };
            }
        }

        /// <summary>
        /// Wraps the bare unit in brackets, e.g. "m" gives "[m]"; a null unit gives "[]" through
        /// the fallback in LengthUnitWithNoBracket.
        /// </summary>
        public string LengthUnit
        {
            get
            {
                return "[" + LengthUnitWithNoBracket + "]";
            }
        }

        public string LengthUnitWithNoBracket
        {
            get
            {
                return MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";
            }
        }

        public string MillimeterLengthUnit
        {
            get
            {
                return "[" + MilimeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) + "]";
            }
        }


        public string PressureUnit
        {
            get { return "[" + PressureDataFormater.GetUnit(_projectInfos.UnitSystem) + "]"; }
        }

        /// <summary>
        /// Read from the current case on every access, so the legends below show a renamed side
        /// after Refresh raises them.
        /// </summary>
        public string RightName
        {
            get
            {
                return _scageCase.ScageProject.Phasage.PhasageParameters.RightLegendOfGraph;
            }
        }

        /// <summary>
        /// Each legend fills a localized template with the side name through string.Format, so the
        /// template must have a single placeholder for it.
        /// </summary>
        public string DRightLegend => string.Format(LocalizationProvider.Get("DRight_description"), RightName);

        public string WKMaxRightLegend => string.Format(LocalizationProvider.Get("WkMax_description"), RightName);

        public string SigmaSlsRightLegend => string.Format(LocalizationProvider.Get("SigmaSls_description"), RightName);

        public string SigmaSlsLeftLegend => string.Format(LocalizationProvider.Get("SigmaSls_description"), LeftName);

        public string WKMaxLeftLegend => string.Format(LocalizationProvider.Get("WkMax_description"), LeftName);

        public string DLeftLegend => string.Format(LocalizationProvider.Get("DLeft_description"), LeftName);

        public string LeftName
        {
            get
            {
                return _scageCase.ScageProject.Phasage.PhasageParameters.LeftLegendOfGraph;
            }
        }

        /// <summary>
        /// The base class gets a file from the service locator only in design mode; outside it, the
        /// base receives null and the constructor throws.
        /// </summary>
        public EnvelopesViewmodel() : base(IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
        {
            if (!IsInDesignMode)
            {
                throw new Exception("Design mode only constructor");
            }
            Title = "User personnalized title";
            UnassignedPhases = new RangeObservableCollection<ILinePhaseViewModel>();

            // _showDesignData is still false here because it is set to true only two statements
            // later, so these validators are built with false.
            ValidatableEnvelopesViewModelPhasesEnvelopes = new ObservablePhasagePhasesEnvelopes(_project.Phasage, () => Notify(DataChangedType.Module1ShiftedCurves), new ValidatablePhasage(_project.Phasage, _project.CalculationParameters, _showDesignData));

            ValidatableEnvelopesViewModelSteelSections = new ObservablePhasageSteelSections(_project.Phasage, () => Notify(DataChangedType.Module1), new ValidatablePhasage(_project.Phasage, _project.CalculationParameters, _showDesignData));

            _showDesignData = true;

            // Sample data: three envelopes and nine phases, of which phases 3, 7, 8 and 9 have no
            // RefEnvelope and so fill UnassignedPhases.
            _phasage.AddEnvelope(new Envelope { Name = "Env 1" });
            _phasage.AddEnvelope(new Envelope { Name = "Env 2" });
            _phasage.AddEnvelope(new Envelope { Name = "Env 3" });

            _phasage.AddPhase(new Phase { Name = "Phase 1", Number = 1, RefEnvelope = _phasage.Envelopes[0] });
            _phasage.AddPhase(new Phase { Name = "Phase 2", Number = 2, RefEnvelope = _phasage.Envelopes[0] });
            _phasage.AddPhase(new Phase { Name = "Phase 3", Number = 3 });
            _phasage.AddPhase(new Phase { Name = "Phase 4", Number = 4, RefEnvelope = _phasage.Envelopes[1] });
            _phasage.AddPhase(new Phase { Name = "Phase 5", Number = 5, RefEnvelope = _phasage.Envelopes[2] });
            _phasage.AddPhase(new Phase { Name = "Phase 6", Number = 6, RefEnvelope = _phasage.Envelopes[2] });
            _phasage.AddPhase(new Phase { Name = "Phase 7", Number = 7 });
            _phasage.AddPhase(new Phase { Name = "Phase 8", Number = 8 });
            _phasage.AddPhase(new Phase { Name = "Phase 9", Number = 9 });

            RefreshEnvelopeLines();
            RefreshUnassignedPhaseList();

            SelectedEnvelope = EnvelopeLines[0];
        }

        /// <summary>
        /// Runtime constructor resolved by Unity; AlCalculationCommand is only assigned here and
        /// stays null in the design-mode constructor.
        /// </summary>
        [InjectionConstructor]
        public EnvelopesViewmodel(bool showDesign, IScageFile scageFile) : base(scageFile)
        {
            _showDesignData = showDesign;
            UnassignedPhases = new RangeObservableCollection<ILinePhaseViewModel>();

            ValidatableEnvelopesViewModelPhasesEnvelopes = new ObservablePhasagePhasesEnvelopes(_project.Phasage, () => Notify(DataChangedType.Module1ShiftedCurves), new ValidatablePhasage(_project.Phasage, _project.CalculationParameters, _showDesignData));

            ValidatableEnvelopesViewModelSteelSections = new ObservablePhasageSteelSections(_project.Phasage, () => Notify(DataChangedType.Module1), new ValidatablePhasage(_project.Phasage, _project.CalculationParameters, _showDesignData));

            AlCalculationCommand = new RelayCommand(AlCalculation);

        }

        public override void Update()
        {
            base.Update();
            // Runs after base.Update so the unassigned list reflects the phasage state refreshed
            // by the base.
            RefreshUnassignedPhaseList();
        }

        public override void ConnectMessaging()
        {
            base.ConnectMessaging();

            // The two registrations pair up: a changing message clears the unassigned list and a
            // changed message rebuilds it.
            ServiceLocator.Current.GetInstance<IMessenger>().Register<SourcePhasageDataChangedMessage>(this, x => OnPhasageDataChangedMessage());
            ServiceLocator.Current.GetInstance<IMessenger>().Register<SourcePhasageDataIsChangingMessage>(this, x => OnPhasageDataChangingMessage());
        }

        /// <summary>
        /// Dispatcher.Invoke runs the clear synchronously on the UI thread, where WPF requires
        /// changes to a bound ObservableCollection to happen.
        /// </summary>
        private void OnPhasageDataChangingMessage()
        {
            _isLoading = true;
            RaisePropertyChanged("BusyIndicatorVisiblity");

            Application.Current.Dispatcher.Invoke(() =>
            {
                UnassignedPhases.Clear();
            });
        }

        /// <summary>
        /// Both lists are rebuilt on the UI thread before the data-changed message goes out, so
        /// receivers see the new lists.
        /// </summary>
        private void OnPhasageDataChangedMessage()
        {
            _isLoading = false;
            RaisePropertyChanged("BusyIndicatorVisiblity");
            Application.Current.Dispatcher.Invoke(() =>
            {
                RefreshUnassignedPhaseList();
                RefreshEnvelopeLines();
            });
            Notify(DataChangedType.Module1ShiftedCurves);
        }

        /// <summary>
        /// Replaces the collection instance instead of clearing it, so the RaisePropertyChanged
        /// call is what makes bindings switch to the new list.
        /// </summary>
        private void RefreshUnassignedPhaseList()
        {
            UnassignedPhases = new RangeObservableCollection<ILinePhaseViewModel>();
            // Each unassigned phase is wrapped in a new LinePhaseViewModel built with the shared
            // _context.
            UnassignedPhases.AddRange(_phasage.GetUnassignedPhases().ToList().Select(x => new LinePhaseViewModel(x, _context)));
            RaisePropertyChanged("UnassignedPhases");
        }


        public IObservablePhasagePhasesEnvelopes ValidatableEnvelopesViewModelPhasesEnvelopes { get; }
        public IObservablePhasageSteelSections ValidatableEnvelopesViewModelSteelSections { get; }

        public string Title { get; set; }

        public RangeObservableCollection<ILinePhaseViewModel> UnassignedPhases { get; private set; }

        public ICommand ReloadResultsCommand
        {
            get
            {
                if (_reloadResultsCommand == null)
                {
                    _reloadResultsCommand = new RelayCommand(ReloadResults);
                }
                return _reloadResultsCommand;
            }
        }

        public ICommand AddLineCommand
        {
            get
            {
                if (_addLineCommand == null)
                {
                    _addLineCommand = new RelayCommand(AddLine);
                }
                return _addLineCommand;
            }
        }

        /// <summary>
        /// A non-empty message from the loader is shown as an error dialog, yet the data-changed
        /// message is still sent in both cases.
        /// </summary>
        private void ReloadResults()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("ReloadResults");
            LoadsResultsService.LoadsResults(_project, out var message);
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("Results loaded");
            if (!string.IsNullOrEmpty(message))
            {
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new OnErrorDialogMessage(message));
            }

            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1ShiftedCurves));
        }

        /// <summary>
        /// Rebinds both validating wrappers to the newly loaded phasage, so the constructor-built
        /// validators do not keep pointing at the previous project.
        /// </summary>
        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);

            ValidatableEnvelopesViewModelPhasesEnvelopes.SetModel(_project.Phasage, new ValidatablePhasage(_project.Phasage, _project.CalculationParameters, _showDesignData));
            ValidatableEnvelopesViewModelSteelSections.SetModel(_project.Phasage, new ValidatablePhasage(_project.Phasage, _project.CalculationParameters, _showDesignData));

            // Guarantees at least one envelope; it runs before the selection check, so an envelope
            // added here becomes the selected one.
            if (_project.Phasage.Envelopes.Count == 0)
            {
                AddLine();
            }

            // Si on a pu charger des Envelopes, il faut initialiser
            if (_project.Phasage.SelectedEnvelope == null && _project.Phasage.Envelopes.Count > 0)
            {
                _project.Phasage.SelectedEnvelope = _project.Phasage.Envelopes[0];
            }
        }

        /// <summary>
        /// Every change notification from this class and its base goes out through the messenger,
        /// so other modules receive it as well.
        /// </summary>
        protected override void Notify(DataChangedType changedType)
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(changedType));
        }

        /// <summary>
        /// The setter raises both the raw property name and "Offset", the validated wrapper name,
        /// so controls bound to either one refresh.
        /// </summary>
        public Length OffsetValue { get => _phasage.PhasageParameters.Offset;
            set 
            {
                _phasage.PhasageParameters.Offset = value;
                RaisePropertyChanged("OffsetValue");
                RaisePropertyChanged("Offset");
            }
        }


        public Length DtopValue
        {
            get => _phasage.PhasageParameters.Dtop;
            set
            {
                _phasage.PhasageParameters.Dtop = value;
                RaisePropertyChanged("DtopValue");
                RaisePropertyChanged("Dtop");
            }
        }

        public Length DbottomValue
        {
            get => _phasage.PhasageParameters.Dbottom;
            set
            {
                _phasage.PhasageParameters.Dbottom = value;
                RaisePropertyChanged("DbottomValue");
                RaisePropertyChanged("Dbottom");
            }
        }

        public ICommand RemoveLineCommand
        {
            get
            {
                if (_removeLineCommand == null)
                {
                    // The parameter is the 1-based envelope number; CanExecute is false while only
                    // one envelope exists, so the command cannot remove the last one.
                    _removeLineCommand = new RelayCommand<int>(x => RemoveLine(x), x => _phasage.Envelopes.Count > 1);
                }
                return _removeLineCommand;
            }
        }

        public Visibility BusyIndicatorVisiblity => _isLoading ? Visibility.Visible : Visibility.Collapsed;
        public bool ShowDesignData => _showDesignData;
        /// <summary>
        /// Dbottom and Dtop come from the steel-sections wrapper, and Offset from the
        /// phases-envelopes wrapper.
        /// </summary>
        public IObservableProperty<Length> Dbottom => ValidatableEnvelopesViewModelSteelSections.Dbottom;
        public IObservableProperty<Length> Dtop => ValidatableEnvelopesViewModelSteelSections.Dtop;
        public IObservableProperty<Length> Offset => ValidatableEnvelopesViewModelPhasesEnvelopes.Offset;

        public string ErrorMessage
        {
            get => _errorMessage; set
            {
                // Set returns true only when the value actually changes, so visibility is
                // re-raised only then.
                if (Set(ref _errorMessage, value))
                {
                    RaisePropertyChanged("ErrorMessageVisibility");
                }
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            // Both wrappers are validated before the names are raised, so bindings read values
            // that have been validated.
            ValidatableEnvelopesViewModelPhasesEnvelopes.Validate(false);
            ValidatableEnvelopesViewModelSteelSections.Validate(false);

            // Units, side names and legends all derive from project data, so each is raised on
            // refresh rather than at the point where that data changes.
            RaisePropertyChanged("LengthUnit");
            RaisePropertyChanged("LengthUnitWithNoBracket");
            RaisePropertyChanged("MillimeterLengthUnit");
            RaisePropertyChanged("PressureUnit");
            RaisePropertyChanged("OffsetValue");
            RaisePropertyChanged("DbottomValue");
            RaisePropertyChanged("DtopValue");
            RaisePropertyChanged("Offset");
            RaisePropertyChanged("Dbottom");
            RaisePropertyChanged("Dtop");
            RaisePropertyChanged("ErrorMessageVisibility");
            RaisePropertyChanged("RightName");
            RaisePropertyChanged("LeftName");
            RaisePropertyChanged("DRightLegend");
            RaisePropertyChanged("DLeftLegend");
            RaisePropertyChanged("WKMaxRightLegend");
            RaisePropertyChanged("WKMaxLeftLegend");
        }

        /// <summary>
        /// Compares only with string.Empty, so a null ErrorMessage counts as non-empty and yields
        /// Visible.
        /// </summary>
        public Visibility ErrorMessageVisibility => (ErrorMessage != string.Empty) ? Visibility.Visible : Visibility.Collapsed;
        public RelayCommand AlCalculationCommand { get; }

        /// <summary>
        /// Computes Offset from section geometry and cotθ and writes it through the validated
        /// wrapper. With thickness 1.0 m, min(Dbottom, Dtop) 0.05 m and cotθ 2.5, the design branch
        /// gives 0.9 × 0.95 × 2.5 / 2 = 1.06875 m.
        /// </summary>
        private void AlCalculation()
        {
            if (_project.CalculationParameters.SectionType == WallSectionType.Rectangular)
            {
                if (ShowDesignData)
                {
                    Offset.Value = Length.FromMeters(0.9 * (_project.CalculationParameters.RectangularSectionGeometry.Thickness.Meters - Math.Min(DbottomValue.Meters, DtopValue.Meters)) * _project.WallMaterial.ConcreteDesignParameters.CotgTheta / 2);
                }
                else
                {
                    // The same 1.0 m thickness and cotθ 2.5 give 1.0 × 0.81 × 2.5 / 2 = 1.0125 m
                    // here.
                    Offset.Value = Length.FromMeters(_project.CalculationParameters.RectangularSectionGeometry.Thickness.Meters * 0.81 * _project.WallMaterial.ConcreteDesignParameters.CotgTheta / 2);
                }
            }
            else
            {
                // Circular sections use half the diameter; a 1.2 m diameter with cotθ 2.5 gives
                // 0.6 × 0.81 × 2.5 = 1.215 m.
                Offset.Value = Length.FromMeters(_project.CalculationParameters.CircularSectionGeometry.Diameter.Meters / 2 * 0.81 * _project.WallMaterial.ConcreteDesignParameters.CotgTheta);
            }
            RaisePropertyChanged("Offset");
        }

       
        /// <summary>
        /// The envelope is added to the phasage before the count is read, so the count includes it;
        /// with two existing envelopes the new one is "Env. 3" and its line number is 3.
        /// </summary>
        private void AddLine()
        {
            IEnvelope newLine = ServiceLocator.Current.GetInstance<IEnvelope>();
            _phasage.AddEnvelope(newLine);
            int count = _phasage.Envelopes.Count;
            newLine.Name = "Env. " + count;
            LineEnvelopeViewModel newLineVm = new LineEnvelopeViewModel(count, newLine, _context);
            EnvelopeLines.Add(newLineVm);
            RaisePropertyChanged("EnvelopeLines");
            // RefreshMessage lets other views pick up the new envelope.
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }

        /// <summary>
        /// i is the 1-based envelope number, and values of zero or below are ignored.
        /// </summary>
        private void RemoveLine(int i)
        {
            if (i <= 0)
            {
                return;
            }
            for (int j = i; j < EnvelopeLines.Count; j++)
            {
                EnvelopeLines[j].Number--;
            }
            EnvelopeLines.RemoveAt(i - 1);
            // Uses the same index i - 1 in the phasage, so this relies on Envelopes and
            // EnvelopeLines being in the same order.
            _phasage.RemoveEnvelope(_phasage.Envelopes[i - 1]);
            // The lists are rebuilt afterwards, and any phases that were in the removed envelope
            // can then appear in the unassigned list.
            RefreshEnvelopeLines();
            RefreshUnassignedPhaseList();
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }

        /// <summary>
        /// Highlights the target for a move unless design data is shown, there is no target item,
        /// or the data is a List&lt;object&gt; holding anything other than a LinePhaseViewModel.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            if (ShowDesignData)
            {
                return;
            }
            if (dropInfo.TargetItem == null)
            {
                return;
            }

            // Data of any other single type also falls through to the highlight; Drop then finds
            // no phases and returns.
            if ((!(dropInfo.Data is IPhase)) && (!(dropInfo.Data is List<IPhase>)) && (!(dropInfo.Data is ILinePhaseViewModel)))
            {
                if (dropInfo.Data is List<object> dList)
                {
                    if (dList
                        .Any(x => !(x is LinePhaseViewModel)))
                    {
                        return;
                    }
                }
            }

            dropInfo.DropTargetAdorner = DropTargetAdorners.Highlight;
            dropInfo.Effects = DragDropEffects.Move;
        }

        /// <summary>
        /// Normalises the dragged data into a list of IPhase, then assigns the phases based on what
        /// they were dropped on.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            if (ShowDesignData)
            {
                return;
            }
            if (dropInfo.TargetItem == null)
            {
                return;
            }

            List<IPhase> phases = null;
            IPhase phase = dropInfo.Data as IPhase;
            if (phase != null)
            {
                phases = new List<IPhase>() { phase };
            }
            else
            {
                ILinePhaseViewModel phaseVm = dropInfo.Data as ILinePhaseViewModel;
                if (phaseVm != null)
                {
                    phases = new List<IPhase>() { phaseVm.Phase };
                }
                else
                {
                    List<object> newVal = dropInfo.Data as List<object>;
                    if (newVal != null)
                    {
                        if (newVal.Count == 0)
                        {
                            return;
                        }
                        // A list must be all Phase or all LinePhaseViewModel; a mixed list leaves
                        // phases null, and the method returns below.
                        if (newVal.All(x => x is Phase))
                        {
                            phases = newVal.Select(x => x as IPhase).ToList();
                        }
                        else if (newVal.All(x => x is LinePhaseViewModel))
                        {
                            phases = newVal.Select(x => (x as LinePhaseViewModel).Phase).ToList();
                        }
                    }
                }
            }

            if (phases == null)
            {
                return;
            }

            object targetElement = dropInfo.TargetItem;
            ILineEnvelopeViewModel envTargetElement = targetElement as ILineEnvelopeViewModel;

            // Dropping on an envelope line assigns every dragged phase to that envelope and
            // selects it, matching on Number within the current case's phasage.
            if (envTargetElement != null)
            {
                phases.ForEach(x => x.RefEnvelope = envTargetElement.Envelope);
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1ShiftedCurves));
                _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.SelectedEnvelope = _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.Envelopes.FindFirst(n => n.Number == envTargetElement.Envelope.Number);
            }
            else
            {
                // Otherwise the target may be a phase, either given directly or through its line
                // view model.
                IPhase targetPhase = dropInfo.TargetItem as IPhase;
                if (dropInfo.TargetItem is ILinePhaseViewModel)
                    targetPhase = (dropInfo.TargetItem as ILinePhaseViewModel).Phase;

                // Dropping on an assigned phase moves the dragged phases into that phase's
                // envelope and selects it.
                if (targetPhase?.RefEnvelope != null)
                {
                    phases.ForEach(x => x.RefEnvelope = targetPhase.RefEnvelope);
                    ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1ShiftedCurves));
                    _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.SelectedEnvelope = _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.Envelopes.FindFirst(n => n.Number == targetPhase.RefEnvelope.Number);
                }
                else
                {
                    // A phase with a null RefEnvelope counts as needing a refresh through ?? true.
                    // For example, dragging phases from envelope 2 while envelope 1 is selected
                    // gives false, so no message is sent.
                    bool needRefresh = phases.Any(x =>x.RefEnvelope?.Equals(_project.Phasage.SelectedEnvelope)??true);

                    // Any drop that is neither on an envelope line nor on an assigned phase
                    // unassigns all the dragged phases.
                    phases.ForEach(x => x.RefEnvelope = null);
                    if (needRefresh)
                        ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1ShiftedCurves));
                }
            }

            // Both lists are rebuilt after any drop that reached this point, and SelectedEnvelope
            // is raised because the branches above may have changed it.
            RefreshEnvelopeLines();
            RefreshUnassignedPhaseList();
            RaisePropertyChanged("SelectedEnvelope");
        }

        /// <summary>
        /// Required by IDropTarget; entering or leaving a target needs no handling here.
        /// </summary>
        public void DragEnter(IDropInfo dropInfo)
        { }
        public void DragLeave(IDropInfo dropInfo)
        { }
    }
}
