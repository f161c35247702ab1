/*
 * Backs the cage editor card. It exposes the current case's rectangular cage, its shared
 * properties, its cage elements and its concreting columns as bindable view models and commands.
 * Element selection is stored on the model's CurrentElementSelected. The element and column lists
 * are rebuilt from the model after every add, remove or clone instead of being edited in place.
 * Changes are broadcast through the messenger as cage DataChangedMessages, while SetDatas, Update,
 * Refresh and RefreshResults re-point the wrappers, recompute the drawing scale and raise property
 * changes for the bindings.
 */
using ViewModels.Messages;
using ViewModels.Shared;
using UnitsNet;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media;
using Providers.DataFormater;
using ViewModels.ViewModel.Project;
using ViewModels.ViewModel.Cage;
using Providers.Module2;
using ViewModels.ObservableModels.Cage;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Options;
using SydeNo.ModelUtils;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary.Cases;
using SydeNo.ObservableObjects;
using SydeNo.Localisation;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.Validation;
using ScageBusinessLibrary.Shared;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Cage
{
    public class CageEditorViewModel : CardViewModel, ICageEditorViewModel
    {
        /// <summary>
        /// Observable, validating wrappers around the current case's cage and its properties. They
        /// are created once in a constructor and later re-pointed only by SetDatas.
        /// </summary>
        private readonly IObservableRectangularCage _cage;
        private readonly IObservableCageProperties _cageProperties;
        public ICommand _importCageCommand;
        private ICommand _selectPropertiesCommand;
        private bool _isItemsControlOpen;
        private IScalingParameters _modelScale;
        /// <summary>
        /// Read through the card context on each access, so it follows whatever project info the
        /// context currently holds.
        /// </summary>
        private IProjectInfos _projectInfos => _context.ProjectInfos;

        /// <summary>
        /// The choices offered for the number of bar ends to check. The chosen value is read and
        /// written through SelectedNumberOfBarEndsToBeChecked.
        /// </summary>
        public List<int> NumberOfBarEndsToBeChecked { get; } = new List<int> { 1, 2 };


        /// <summary>
        /// Designer-only constructor. The base receives a file from the service locator only in
        /// design mode, and any other use throws. It builds sample data: one element spanning Z 20
        /// m to 50 m, with one HA16 longitudinal bar and a transversal zone holding one overlapping
        /// hoop, two hoops, one stirrup and one cross tie. No commands are created here.
        /// </summary>
        public CageEditorViewModel() : base(IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
        {

            if (!IsInDesignMode)
            {
                throw new Exception("This contructor is for designer only, user parameterized constructor.");
            }
            var project = ServiceLocator.Current.GetInstance<IScageProject>();
            _cageProperties = new ObservableCageProperties(project.Cage.CageProperties, RefreshValues, new ValidatableCageProperties(project.Cage.CageProperties, project, _projectInfos));
            _cage = new ObservableRectangularCage(project.Cage, RefreshValues, new ValidatableRectangularCage(project.Cage, project, _projectInfos));

            var cageElement = ServiceLocator.Current.GetInstance<IRectangularCageElement>();
            cageElement.Ztop = Length.FromMeters(50);
            cageElement.Zbottom = Length.FromMeters(20);
            cageElement.AddLongitudinalBar(new RectangularLongitudinalBar(cageElement, ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16")), false);
            _cage.Model.AddCageElement(cageElement);

            RefreshElementLists(_cage.Model);
            BarTypes = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypes();
            CrossTieFoldings = ServiceLocator.Current.GetInstance<ICrossTieFoldingProvider>().GetFoldings();
            StirrupFoldings = ServiceLocator.Current.GetInstance<IStirrupFoldingProvider>().GetFoldings();
            var transversalZone = new RectangularTransversalZone(cageElement);
            transversalZone.OverlappingHoopItems.Add(new OverlappingHoop(project.Cage, ServiceLocator.Current.GetInstance<IHoopFoldingProvider>().GetFoldingByName("Folding_1"), ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16")));
            transversalZone.HoopItems.Add(new Hoop(project.Cage, ServiceLocator.Current.GetInstance<IHoopFoldingProvider>().GetFoldingByName("Folding_1"), ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16")));
            transversalZone.HoopItems.Add(new Hoop(project.Cage, ServiceLocator.Current.GetInstance<IHoopFoldingProvider>().GetFoldingByName("Folding_1"), ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16")));
            transversalZone.StirrupItems.Add(new Stirrup(project.Cage, ServiceLocator.Current.GetInstance<IStirrupFoldingProvider>().GetFoldingByName("Folding_1"), ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16")));
            transversalZone.CrossTieItems.Add(new CrossTie(project.Cage, ServiceLocator.Current.GetInstance<ICrossTieFoldingProvider>().GetFoldingByName("Folding_1"), ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16")));
            cageElement.AddTransversalZone(transversalZone);

            RefreshValues();

        }

        /// <summary>
        /// Runtime constructor chosen by Unity. The commands are assigned before the final list
        /// rebuilds, so RefreshConcretingColumnsList can use AddConcretingColumnCommand to create a
        /// first column when the cage has none.
        /// </summary>
        [InjectionConstructor]
        public CageEditorViewModel(IScageFile scageFile) : base(scageFile)
        {
            _cageProperties = new ObservableCageProperties(_project.Cage.CageProperties, RefreshValues, new ValidatableCageProperties(_project.Cage.CageProperties, _project, _projectInfos));
            _cage = new ObservableRectangularCage(_project.Cage, RefreshValues, new ValidatableRectangularCage(_project.Cage, _project, _projectInfos));
            AddElementCommand = new RelayCommand(() =>
            {
                // Captured before the rebuild, because RefreshElementLists moves selection to the
                // first element. The new element (the last item after the rebuild) is selected
                // only when an element was already selected; when the cage properties were shown
                // they stay shown.
                var currentWasNone = CurrentCageElementEditorViewModel == null;
                var newItem = new RectangularCageElement(_cage.Model);
                _cage.Model.AddCageElement(newItem);
                RefreshElementLists(_cage.Model);
                RaisePropertyChanged("CageElementItems");
                if (!currentWasNone)
                {
                    SelectElement.Execute(CageElementItems[CageElementItems.Count - 1]);
                }
                RefreshValues();
            });

            SelectElement = new RelayCommand<ICageElementEditorViewModel>(n =>
             {
                 SetCurrentElement(n);
             });

            // Removes the element from the model and rebuilds the list, which renumbers the
            // remaining elements: removing element 2 of 3 leaves elements numbered 1 and 2.
            RemoveElement = new RelayCommand<ICageElementEditorViewModel>(n =>
             {
                 _cage.Model.RemoveCageElement(n.Element);
                 RefreshElementLists(_cage.Model);
                 RaisePropertyChanged("CurrentCageElementEditorViewModel");
                 RaisePropertyChanged("CageElementItems");
                 RefreshValues();
             });

            // The clone is built through a factory that creates a fresh element belonging to this
            // cage, then added to the model and given its number by the rebuild.
            CloneElement = new RelayCommand<ICageElementEditorViewModel>(n =>
            {
                _cage.Model.AddCageElement(CloneService.Clone(n.Element, () => new RectangularCageElement(_cage.Model)));
                RefreshElementLists(_cage.Model);
                RaisePropertyChanged("CurrentCageElementEditorViewModel");
                RaisePropertyChanged("CageElementItems");
                RefreshValues();
            });

            // Adds a column, rebuilds the column list and redraws the selected element with the
            // current scale so the column appears in its drawing. With no element selected nothing
            // is redrawn.
            AddConcretingColumnCommand = new RelayCommand(() =>
            {
                var newItem = new ConcretingColumn(_cage.Model);
                _cage.Model.AddConcretingColumn(newItem);
                RefreshConcretingColumnsList(_cage.Model);
                RaisePropertyChanged("ConcretingColumnItems");
                if (CurrentCageElementEditorViewModel != null)
                {
                    CurrentCageElementEditorViewModel.RefreshDrawing(_modelScale);
                }
            });

            RemoveConcretingColumn = new RelayCommand<ConcretingColumnViewModel>(n =>
            {
                _cage.Model.RemoveConcretingColumn(n.ConcretingColumn.Model);
                RefreshConcretingColumnsList(_cage.Model);
                RaisePropertyChanged("ConcretingColumnItems");
                if (CurrentCageElementEditorViewModel != null)
                {
                    CurrentCageElementEditorViewModel.RefreshDrawing(_modelScale);
                }
            });

            RefreshElementLists(_cage.Model);

            RefreshConcretingColumnsList(_cage.Model);
        }

        /// <summary>
        /// Stores the selection on the model, lets every element view model re-read its selected
        /// state through the IsSelected callback, then broadcasts a RefreshMessage. Passing null
        /// selects the cage properties instead, which makes ShowCageProperties true.
        /// </summary>
        public void SetCurrentElement(ICageElementEditorViewModel cageElementItem)
        {
            CurrentCageElementEditorViewModel = cageElementItem;
            CageElementItems.ForEach(RefreshSelection);
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }

        /// <summary>
        /// Resolved through the current case on every access. After a case switch it names the new
        /// case's project, while _cage and _cageProperties stay on their earlier model until
        /// SetDatas re-points them.
        /// </summary>
        private IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;

        public string SaveIcon { get; }

        public RelayCommand<ICageElementEditorViewModel> CloneElement { get; set; }


        private void RefreshSelection(ICageElementEditorViewModel obj)
        {
            obj.RefreshSelection();
        }


        /// <summary>
        /// Created on first read and reused afterwards. The command parameter is the case whose
        /// cage is copied in.
        /// </summary>
        public ICommand ImportCageCommand
        {
            get
            {
                if (_importCageCommand == null)
                {
                    _importCageCommand = new RelayCommand<IScageCaseViewModel>(x =>
                   {
                       CopyCage(x);
                   });
                }

                return _importCageCommand;
            }
        }

        /// <summary>
        /// Asks for confirmation and changes nothing on No. Otherwise the chosen case's cage is
        /// copied into the current project's cage, then a ResetDatasMessage and a cage
        /// DataChangedMessage are sent in that order.
        /// </summary>
        private void CopyCage(IScageCaseViewModel scageCase)
        {
            var result = MessageBox.Show(LocalizationProvider.Get("DoYouReallyWantToImportCage"), "Scage", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
            if (result == MessageBoxResult.No) return;
            _project.Cage.CopyFrom(scageCase.ScageProject.Cage);
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new ResetDatasMessage());
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Cage));
        }

        /// <summary>
        /// Null until Update first calls RefreshCaseList, which is why Refresh reaches it through
        /// ?.
        /// </summary>
        public List<IScageCaseViewModel> ScageCases { get; private set; }
        /// <summary>
        /// The case picker appears only when the project has more than one case.
        /// </summary>
        public bool ShowCases => _context.ProjectCaseManager.Cases.Count > 1;

        private void RefreshCaseList()
        {
            ScageCases = new List<IScageCaseViewModel>();
            foreach (var item in _context.ProjectCaseManager.Cases)
            {
                ScageCases.Add(new CaseViewModel(item, _context));
            }

            RaisePropertyChanged("ShowCases");
        }

        /// <summary>
        /// Replaces the collection with a new one holding one view model per model column. Each
        /// view model gets a callback that redraws the selected element with the current scale. A
        /// cage with no columns gets one: the add command creates it and, through its own call back
        /// into this method, rebuilds the list again, this time with one item. The ?. skips this
        /// while the command is not assigned.
        /// </summary>
        private void RefreshConcretingColumnsList(IRectangularCage cage)
        {
            ConcretingColumnItems = new ObservableCollection<ConcretingColumnViewModel>();
            foreach (var item in cage.ConcretingColumnItems)
            {
                ConcretingColumnItems.Add(new ConcretingColumnViewModel(item, _context, () =>
                {
                    if (CurrentCageElementEditorViewModel != null)
                    {
                        CurrentCageElementEditorViewModel.RefreshDrawing(_modelScale);
                    }
                }));
            }

            if (ConcretingColumnItems.Count == 0)
            {
                AddConcretingColumnCommand?.Execute(null);
            }

            RaisePropertyChanged("ShowRemoveItemButtons");
        }

        /// <summary>
        /// Rebuilds the element view models from the model, numbering each element as its index
        /// plus one, so numbers run 1 to n after any change. If an element was selected before the
        /// rebuild, selection moves to the first element; with nothing selected, the cage
        /// properties stay shown. Each item receives the scale object held at this moment.
        /// </summary>
        private void RefreshElementLists(IRectangularCage cage)
        {
            var currentWasNone = CurrentCageElementEditorViewModel == null;
            CageElementItems = new List<ICageElementEditorViewModel>();
            foreach (var item in cage.CageElementItems)
            {
                item.Number = cage.IndexOfElement(item) + 1;
                CageElementItems.Add(new CageElementEditorViewModel(item, _context, e => IsSelected(e), _modelScale));
            }

            if (CageElementItems.Count > 0 && !currentWasNone)
            {
                CurrentCageElementEditorViewModel = CageElementItems[0];
            }

            RaisePropertyChanged("ShowRemoveItemButtons");
        }

        /// <summary>
        /// Reference comparison against the current selection, handed to each element view model so
        /// it can ask whether it is selected.
        /// </summary>
        private bool IsSelected(ICageElementEditorViewModel elem)
        {
            return elem == CurrentCageElementEditorViewModel;
        }

        /// <summary>
        /// Passed to the observable wrappers as their change callback and called after list edits.
        /// It only broadcasts a cage DataChangedMessage.
        /// </summary>
        private void RefreshValues()
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Cage));
        }

        /// <summary>
        /// Factor that turns the model's steel/concrete ratio into display units. It divides the
        /// value of 1 kg in the project's unit system by the cube of the value of 1 m. If 1 kg
        /// reads as 2 and 1 m as 2, the factor is 2 / 8 = 0.25.
        /// </summary>
        private double _unitConversionRatio => DataFormater.Formater<Mass>(Mass.FromKilograms(1), EnumDataFormat.KilogramMass).GetDouble(_projectInfos.UnitSystem) / Math.Pow(DataFormater.Formater<Length>(Length.FromMeters(1), EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem), 3);
        /// <summary>
        /// Converted and rounded to one decimal: a model ratio of 123.46 with factor 1 becomes
        /// 123.5. A NaN model ratio stays NaN and hides the text through ShowSteelConcreteRatio.
        /// </summary>
        private double _steelConcreteRatio => Math.Round(_cage.Model.SteelConcreteRatio * _unitConversionRatio, 1);
        
        public string SteelConcreteRatio => $"{_steelConcreteRatio} {MassUnit} {LocalizationProvider.Get("Steel").ToLowerInvariant()}/ {LengthUnit}³ {LocalizationProvider.Get("Concrete").ToLowerInvariant()}";
        public bool ShowSteelConcreteRatio => !double.IsNaN(_steelConcreteRatio);
        public ObservableCollection<ConcretingColumnViewModel> ConcretingColumnItems { get; private set; }
        public RelayCommand AddConcretingColumnCommand { get; }
        public RelayCommand<ConcretingColumnViewModel> RemoveConcretingColumn { get; }
        public List<ICageElementEditorViewModel> CageElementItems { get; set; }

        /// <summary>
        /// Selection is held by the model, not here. The getter returns the list item whose element
        /// is the same object as the model's selected element. It returns null when nothing is
        /// selected or no item matches. The setter stores the given item's element, or null.
        /// </summary>
        public ICageElementEditorViewModel CurrentCageElementEditorViewModel
        {
            get
            {
                if (_project.Cage.CurrentElementSelected == null) return null;
                foreach (var item in CageElementItems)
                {
                    if (item.Element == _project.Cage.CurrentElementSelected)
                    {
                        return item;
                    }
                }

                return null;
            }

            set => _project.Cage.CurrentElementSelected = value?.Element;
        }

        /// <summary>
        /// Re-points both wrappers at the newly loaded cage with new validators. It recomputes the
        /// scale before rebuilding the lists, so the new element view models get a scale taken from
        /// the new cage's width and thickness.
        /// </summary>
        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);
            _cage.SetModel(_project.Cage, new ValidatableRectangularCage(_project.Cage, _project, _projectInfos));
            _cageProperties.SetModel(_project.Cage.CageProperties, new ValidatableCageProperties(_project.Cage.CageProperties, _project, _projectInfos));

            SetScale();

            BarTypes = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypes();
            CrossTieFoldings = ServiceLocator.Current.GetInstance<ICrossTieFoldingProvider>().GetFoldings();
            StirrupFoldings = ServiceLocator.Current.GetInstance<IStirrupFoldingProvider>().GetFoldings();
            RefreshElementLists(_project.Cage);
            RefreshConcretingColumnsList(_project.Cage);
        }

        /// <summary>
        /// Validates the cage and recomputes the scale, then raises every bound cage property and
        /// refreshes each element's validity indicators. Last, each element recomputes its results
        /// and redraws with the new scale object.
        /// </summary>
        public void RefreshResults()
        {
            _cage.Validate(false);
            SetScale();
            RaisePropertyChanged("BarTypes");
            RaisePropertyChanged("CrossTieFoldings");
            RaisePropertyChanged("StirrupFoldings");
            RaisePropertyChanged("Thickness");
            RaisePropertyChanged("Width");
            RaisePropertyChanged("MinimalZoneDistance");
            RaisePropertyChanged("MaxElementLength");
            RaisePropertyChanged("MaxLongitudinalBarLength");
            RaisePropertyChanged("GroupsCount");
            RaisePropertyChanged("CageElementItems");
            RaisePropertyChanged("SteelConcreteRatio");
            RaisePropertyChanged("ShowSteelConcreteRatio");
            CageElementItems.ForEach(n => n.RefreshValidityIndicators());
            RaisePropertyChanged("ShowCageProperties");
            RaisePropertyChanged("LengthUnit");
            RaisePropertyChanged("MassUnit");
            RaisePropertyChanged("UnitSystem");
            RaisePropertyChanged("ErrorColor");
            RaisePropertyChanged("CurrentCageElementEditorViewModel");
            RaisePropertyChanged("ConcretingColumnItems");
            CageElementItems.ForEach(x =>
            {
                x.RefreshResults();
                x.RefreshDrawing(_modelScale);
            });
        }

        /// <summary>
        /// Graph legend texts, taken from the project's phasage parameters.
        /// </summary>
        public string LeftSideToDisplay => _project.Phasage.PhasageParameters.LeftLegendOfGraph;
        public string RightSideToDisplay => _project.Phasage.PhasageParameters.RightLegendOfGraph;

        public bool IsValid => _cage.IsValid;
        public bool ArePropertiesValid => _cageProperties.IsValid;
        /// <summary>
        /// Shows all property errors as one text when the properties are invalid, otherwise the
        /// localized Ok text. ErrorColor follows the same validity, orange-red or green.
        /// </summary>
        public string CagePropertiesErrors => !_cageProperties.IsValid ? _cageProperties.AllErrorsInOne : LocalizationProvider.Get("Ok");
        public Brush ErrorColor => !ArePropertiesValid ? Brushes.OrangeRed : Brushes.Green;

        /// <summary>
        /// Falls back to an empty string when the formatter has no unit for the unit system;
        /// MassUnit does the same.
        /// </summary>
        public string LengthUnit => MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";

        public string MassUnit => KilogramMassDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";

        public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;

        public IObservableProperty<Length> Thickness => _cageProperties.Thickness;
        public IObservableProperty<Length> MaxLongitudinalBarLength => _cageProperties.MaxLongitudinalBarLength;
        public IObservableProperty<Length> MaxElementLength => _cageProperties.MaxElementLength;
        public IObservableProperty<Length> Width => _cageProperties.Width;
        public IObservableProperty<Length> Offset => _cageProperties.Offset;
        public IObservableProperty<Length> DTop => _cageProperties.DTop;
        public IObservableProperty<Length> DBottom => _cageProperties.DBottom;
        public IObservableProperty<Length> MinimalZoneDistance => _cageProperties.MinimalZoneDistance;
        public IObservableProperty<int> SelectedNumberOfBarEndsToBeChecked => _cageProperties.NumberOfBarEndsToBeChecked;
        public IObservableProperty<int> GroupsCount => _cageProperties.GroupsCount;
        public GalaSoft.MvvmLight.Command.RelayCommand AddElementCommand { get; }
        public RelayCommand<ICageElementEditorViewModel> SelectElement { get; }
        public RelayCommand<ICageElementEditorViewModel> RemoveElement { get; }

        public ICommand SelectPropertiesCommand
        {
            get
            {
                if (_selectPropertiesCommand == null)
                {
                    _selectPropertiesCommand = new RelayCommand(SelectProperties);
                }

                return _selectPropertiesCommand;
            }
        }

        private void SelectProperties()
        {
            SetCurrentElement(null);
        }

        public bool ShowCageProperties => CurrentCageElementEditorViewModel == null;
        /// <summary>
        /// Remove buttons are visible only with two or more elements, so they are hidden for a
        /// single element. A null list also gives Collapsed.
        /// </summary>
        public Visibility ShowRemoveItemButtons => CageElementItems?.Count > 1 ? Visibility.Visible : Visibility.Collapsed;

        public List<string> BarTypes { get; private set; }
        public List<string> StirrupFoldings { get; private set; }
        public List<string> CrossTieFoldings { get; private set; }

        public bool IsItemsControlOpen
        {
            get => _isItemsControlOpen;
            set => Set<bool>(ref _isItemsControlOpen, value);
        }

        /// <summary>
        /// Builds the drawing scale from the cage properties in centimetres, with 15 % extra height
        /// and a 0.05 margin. Width 2 m and thickness 0.8 m give XScale 200 and YScale 92. A new
        /// object is made each time, so element view models see it only when it is passed to them
        /// again, as RefreshDrawing and the list rebuild do.
        /// </summary>
        private void SetScale()
        {
            double margin = 0.05;
            _modelScale = new ScalingParameters
            {
                XScale = _cageProperties.Width.Value.Centimeters,
                YScale = _cageProperties.Thickness.Value.Centimeters * 1.15,
                ScalingMargin = margin
            };
        }

        /// <summary>
        /// Recomputes the scale before updating each element, then rebuilds the case list, which
        /// fills ScageCases.
        /// </summary>
        public override void Update()
        {
            base.Update();
            SetScale();
            foreach (var item in CageElementItems)
            {
                item.Update();
            }
            RefreshCaseList();
        }
        /// <summary>
        /// Raises only Offset, DTop and DBottom; Refresh also calls it.
        /// </summary>
        public void RefreshCalculated()
        {
            RaisePropertyChanged("Offset");
            RaisePropertyChanged("DTop");
            RaisePropertyChanged("DBottom");
        }
        /// <summary>
        /// Full refresh. RefreshResults runs first (cage validation, scale, element redraw). The
        /// properties are then validated, so the error text and colour raised afterwards match
        /// their state. Cases, elements and columns are refreshed last.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            RefreshResults();
            _cageProperties.Validate(false);
            RaisePropertyChanged("ErrorColor");
            RaisePropertyChanged("ArePropertiesValid");
            RaisePropertyChanged("CagePropertiesErrors");
            RaisePropertyChanged("LengthUnit");
            RaisePropertyChanged("MassUnit");
            RaisePropertyChanged("UnitSystem");
            RaisePropertyChanged("Thickness");
            RaisePropertyChanged("MaxLongitudinalBarLength");
            RaisePropertyChanged("MaxElementLength");
            RaisePropertyChanged("Width");
            RaisePropertyChanged("MinimalZoneDistance");
            RaisePropertyChanged("SelectedNumberOfBarEndsToBeChecked");
            RaisePropertyChanged("NumberOfBarEndsToBeChecked");
            RaisePropertyChanged("GroupsCount");
            RaisePropertyChanged("ScageCases");
            RaisePropertyChanged("ShowCases");
            RefreshCalculated();
            RaisePropertyChanged("LeftSideToDisplay");
            RaisePropertyChanged("RightSideToDisplay");
            ScageCases?.ForEach(x =>
            {
                x.Refresh();
            });

            foreach (var item in CageElementItems)
            {
                item.Refresh();
            }

            foreach (var item in ConcretingColumnItems)
            {
                item.Refresh();
            }
        }
    }
}
