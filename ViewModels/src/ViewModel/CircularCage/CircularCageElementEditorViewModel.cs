/*
 * Editing view model for one circular cage element: it exposes the element's heights, mass and
 * validity, plus its longitudinal bars and transversal zones as child view models, for binding.
 * Commands add, clone or remove children directly on the model element, rebuild the matching child
 * collection and broadcast a DataChangedMessage through the messenger. The selected bar and zone
 * are stored on the model element; the view-model getters look them up in the rebuilt collections.
 * Refresh rebuilds the validation wrapper and drawing service from the project's current case,
 * raises change notifications for every derived property, then refreshes each child.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using System.Collections.Generic;
using ScageBusinessLibrary.SharedCage;
using GalaSoft.MvvmLight.Messaging;
using System;
using ViewModels.Messages;
using Common;
using Providers.DrawingService.CircularSection;
using System.Linq;
using SydeNo.InteractiveDrawing.Utils;
using CommonServiceLocator;
using System.Windows.Media;
using SydeNo.Localisation;
using UnitsNet;
using ScageBusinessLibrary.Options;
using UnitsNet.Units;
using ViewModels.ObservableModels.CircularCage;
using ScageBusinessLibrary.Shared;
using Providers.Validation.ModelValidation.CircularCage;
using Providers.DataFormater;
using ViewModels.Shared;
using SydeNo.ModelUtils;
using ViewModels.ViewModel.Cage;
using SydeNo.ViewModels;
using ViewModels.ViewModel.CircularSteelSections;

namespace ViewModels.ViewModel.CircularCage
{
    public class CircularCageElementEditorViewModel : UndoableDataVm<IScageFile>, ICircularCageElementEditorViewModel, IDataViewModelBased
    {
        private readonly ObservableCircularCageElement _cageElement;
        private readonly Func<ICircularCageElementEditorViewModel, bool> _isSelected;

        /// <summary>
        /// The base constructor must set _context first, because _projectInfos and _project read
        /// from it when the validation wrapper is built. Both child collections are filled before
        /// the constructor returns; the validity getters iterate them, and a null collection would
        /// throw.
        /// </summary>
        public CircularCageElementEditorViewModel(ICircularCageElement element, IScageFile context, Func<ICircularCageElementEditorViewModel, bool> isSelected) : base(context)
        {
            Element = element;
            _isSelected = isSelected;
            _cageElement = new ObservableCircularCageElement(element, RefreshValues, new ValidatableCircularCageElement(element, _projectInfos, _project, _project.CalculationParameters,
                () => { return Element.ParentCircularCage.CageProperties.MinimalDistanceWithWall; }));
            RefreshLongitudinalBars();
            RefreshTransversalZones();
        }

        public IDrawingService<ScageBusinessLibrary.CircularCage.ICircularCage, IScageProject> LongitudinalBarsDrawingService { get; private set; }
        private IScalingParameters _scale;
        public string LengthUnit { get { return MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) ?? ""; } }
        public SydeNo.ObservableObjects.IObservableProperty<Length> Ztop { get { return _cageElement.Ztop; } }
        public SydeNo.ObservableObjects.IObservableProperty<Length> Zbottom { get { return _cageElement.Zbottom; } }
        /// <summary>
        /// Spans the element's own Ztop/Zbottom and every longitudinal bar's ends, whichever end is
        /// higher. For example, an element from 1 m to 5 m with a bar from 0.5 m to 6 m gives upper
        /// 6, lower 0.5 and a height of 5.5 m.
        /// </summary>
        public Length Height
        {
            get
            {
                double upper = Ztop.Value.Meters;
                double lower = Zbottom.Value.Meters;

                foreach (var item in _cageElement.Model.GetLongitudinalBarItems())
                {
                    upper = Math.Max(upper, item.Ztop.Meters);
                    upper = Math.Max(upper, item.Zbottom.Meters);
                    lower = Math.Min(lower, item.Ztop.Meters);
                    lower = Math.Min(lower, item.Zbottom.Meters);
                }
                return Length.FromMeters(upper - lower);
            }
        }
        public Mass TotalMass { get { return _cageElement.Model.GetMass(); } }
        private ICommand _addLongitudinalBarCommand;
        private ICommand _cloneLongitudinalBar;
        private ICommand _removeLongitudinalBar;
        private ICommand _addTransversalZoneCommand;
        private ICommand _removeTransversalZone;


        /// <summary>
        /// Adds a bar with the bar type looked up by name, sizing it only if the option file
        /// enables automatic dimensions. The selection is then set to the last item of the rebuilt
        /// list. It is set on the model directly, so no RefreshMessage is sent here.
        /// </summary>
        public ICommand AddLongitudinalBarCommand => _addLongitudinalBarCommand ?? (_addLongitudinalBarCommand = new RelayCommand(() =>
        {
            var optionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
            var barTypeProvider = ServiceLocator.Current.GetInstance<IBarTypeProvider>();
            Element.AddLongitudinalBar(new CircularLongitudinalBar(Element, 
                                    new CircularLongitudinalBarWizard(barTypeProvider.GetBarTypeByName("HA16"))), optionFile.FillAutomaticallyLongitudinalBarDimensions);
            RefreshLongitudinalBars();
            var max = Element.GetLongitudinalBarItems().Count;
            if (max > 0)
            {
                Element.CurrentLongitudinalBarSelected = Element.GetLongitudinalBarItems()[max - 1];
            }
            RefreshValues();
        }));
        /// <summary>
        /// The clone is seeded by a factory that builds a fresh bar on this element, then added
        /// with automatic dimension filling turned off. The selection is left unchanged.
        /// </summary>
        public ICommand CloneLongitudinalBar => _cloneLongitudinalBar ?? (_cloneLongitudinalBar = new RelayCommand<ICircularLongitudinalBarViewModel>((x) =>
        {
            var barTypeProvider = ServiceLocator.Current.GetInstance<IBarTypeProvider>();
            Element.AddLongitudinalBar(CloneService.Clone(x.LongitudinalBar,
                                        () => 
                                        new CircularLongitudinalBar(Element, 
                                        new CircularLongitudinalBarWizard(barTypeProvider.GetBarTypeByName("HA16")))), false);
            RefreshLongitudinalBars();
            RefreshValues();
        }));

        /// <summary>
        /// The collection is rebuilt after removal, so the view models of the remaining bars are
        /// replaced.
        /// </summary>
        public ICommand RemoveLongitudinalBar => _removeLongitudinalBar ?? (_removeLongitudinalBar = new RelayCommand<ICircularLongitudinalBarViewModel>((x) =>
        {

            Element.RemoveLongitudinalBar(x.LongitudinalBar);
            RefreshLongitudinalBars();
            RefreshValues();
        }));


        /// <summary>
        /// A new zone gets a ring built from the parent cage, the provider's first folding and the
        /// named bar type. The zone is selected through the CurrentTransversalZone setter, which
        /// also sends a RefreshMessage. Index max - 1 is valid because the rebuilt collection maps
        /// the model items one to one and in the same order.
        /// </summary>
        public ICommand AddTransversalZoneCommand => _addTransversalZoneCommand ?? (_addTransversalZoneCommand = new RelayCommand(() =>
        {
            var barTypeProvider = ServiceLocator.Current.GetInstance<IBarTypeProvider>();
            var ringFoldingProvider = ServiceLocator.Current.GetInstance<IRingFoldingProvider>();
            Element.AddTransversalZone(new CircularTransversalZone(Element,
                                        new Ring(_cageElement.Model.ParentCircularCage,
                                        ringFoldingProvider.GetFirstFolding(), barTypeProvider.GetBarTypeByName("HA16"))));
            RefreshTransversalZones();
            var max = Element.GetTransversalZoneItems().Count;
            if (max > 0)
            {
                CurrentTransversalZone = TransversalZones[max - 1];
            }
            RefreshValues();
        }));

        public ICommand RemoveTransversalZone => _removeTransversalZone ?? (_removeTransversalZone = new RelayCommand<ICircularTransversalZoneViewModel>((x) =>
        {
            Element.RemoveTransversalZone(x.TransversalZone);
            RefreshTransversalZones();
            RefreshValues();
        }));

        public ScageBusinessLibrary.CircularCage.ICircularCageElement Element { get; }
        public RangeObservableCollection<ICircularLongitudinalBarViewModel> LongitudinalBars { get; set; }
        public string LongitudinalBarsCount 
        { 
            get 
            { 
                return $"{Element.GetLongitudinalBarItems().Count} {LocalizationProvider.Get("Bars")}";
            }
        }
        /// <summary>
        /// The getter resolves the model's selected bar against the current collection and returns
        /// null while the collection is null. The setter writes to the model and broadcasts a
        /// RefreshMessage instead of raising PropertyChanged.
        /// </summary>
        public ICircularLongitudinalBarViewModel CurrentLongitudinalBar
        {
            get { return LongitudinalBars?.FindFirst((x) => x.LongitudinalBar == Element.CurrentLongitudinalBarSelected); }

            set
            {
                Element.CurrentLongitudinalBarSelected = value?.LongitudinalBar;
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
            }
        }
        public RangeObservableCollection<ICircularTransversalZoneViewModel> TransversalZones { get; set; }
        public string TransversalZonesCount
        {
            get
            {
                return $"{Element.GetTransversalZoneItems().Count} {LocalizationProvider.Get("Zones")}";
            }
        }
        /// <summary>
        /// Same pattern as CurrentLongitudinalBar, using the model's selected transversal zone.
        /// </summary>
        public ICircularTransversalZoneViewModel CurrentTransversalZone
        {
            get { return TransversalZones?.FindFirst((x) => x.TransversalZone == Element.CurrentTransversalZoneSelected);}

            set
            {
                Element.CurrentTransversalZoneSelected = value?.TransversalZone;
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
            }
        }
        public EnumUnitSystem UnitSystem { get { return _projectInfos.UnitSystem; } }
        /// <summary>
        /// When the element is invalid, this combines all validation messages of the element
        /// wrapper. Children are not included here; they have their own error properties.
        /// </summary>
        public string Errors { get { return IsValid == false ? _cageElement.AllErrorsInOne : LocalizationProvider.Get("Ok"); } }
        public Brush ErrorColor { get { return IsValid == false ? Brushes.OrangeRed : Brushes.Green; } }
        /// <summary>
        /// The project is resolved through the current case on every access, so a case switch takes
        /// effect at the next Refresh.
        /// </summary>
        private IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;
        private IProjectInfos _projectInfos => _context.ProjectInfos;
        /// <summary>
        /// The non-short-circuit &amp; evaluates both child validity getters every time, so every
        /// child is refreshed even when the element itself is already invalid.
        /// </summary>
        public bool IsValid => _cageElement.IsValid & AreTransversalZonesValid & AreLongitudinalBarsValid;
        public Brush TransversalZonesErrorColor { get { return AreTransversalZonesValid == false ? Brushes.OrangeRed : Brushes.Green; } }
        public string TransversalZonesErrors { get { return AreTransversalZonesValid == false ? LocalizationProvider.Get("TransversalZonesHaveWrongData") : LocalizationProvider.Get("Ok"); } }
        /// <summary>
        /// Each child's Refresh runs before its IsValid is read. The &amp;&amp; stops IsValid from
        /// being read once one zone fails, but Refresh still runs on every zone. An empty
        /// collection yields true.
        /// </summary>
        public bool AreTransversalZonesValid
        {
            get
            {
                bool valid = true;
                foreach (var item in TransversalZones)
                {
                    item.Refresh();
                    valid = valid && item.IsValid;
                }
                return valid;
            }
        }
        public Brush LongitudinalBarsErrorColor { get { return AreLongitudinalBarsValid == false ? Brushes.OrangeRed : Brushes.Green; } }
        public string LongitudinalBarsErrors { get { return AreLongitudinalBarsValid == false ? LocalizationProvider.Get("LongitudinalBarsHaveWrongData") : LocalizationProvider.Get("Ok"); } }
        /// <summary>
        /// Mirrors AreTransversalZonesValid for the longitudinal bars, including the per-item
        /// Refresh side effect and true on empty.
        /// </summary>
        public bool AreLongitudinalBarsValid
        {
            get
            {
                bool valid = true;
                foreach (var item in LongitudinalBars)
                {
                    item.Refresh();
                    valid = valid && item.IsValid;
                }
                return valid;
            }
        }
        public int Number { get { return Element.Number; } }
        /// <summary>
        /// With no selection predicate supplied, this reports false.
        /// </summary>
        public bool IsSelected => _isSelected?.Invoke(this) ?? false;

        /// <summary>
        /// Tells listeners that model data changed, using the Module1 category. Every command calls
        /// it after its collection rebuild.
        /// </summary>
        private void RefreshValues()
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1));
        }
        public void RefreshSelection()
        {
            RaisePropertyChanged("IsSelected");
        }
        /// <summary>
        /// Builds a new collection rather than clearing the old one, so bindings only update
        /// through the raised PropertyChanged. Each child gets a predicate that compares it with
        /// CurrentLongitudinalBar when the predicate is called, so selection highlighting follows
        /// later changes.
        /// </summary>
        private void RefreshLongitudinalBars()
        {
            LongitudinalBars = new RangeObservableCollection<ICircularLongitudinalBarViewModel>();
            LongitudinalBars.AddRange(Element.GetLongitudinalBarItems().Select((x) => new  SteelSectionsCircularLongitudinalBarViewModel(x, _context, (y) => CurrentLongitudinalBar == y)));
            RaisePropertyChanged(nameof(LongitudinalBars));
            RaisePropertyChanged(nameof(LongitudinalBarsCount));
        }
        /// <summary>
        /// Zone view models receive no selection predicate, unlike the longitudinal bars.
        /// </summary>
        private void RefreshTransversalZones()
        {
            TransversalZones = new RangeObservableCollection<ICircularTransversalZoneViewModel>();
            TransversalZones.AddRange(Element.GetTransversalZoneItems().Select((x) => new SteelSectionsCircularTransversalZoneViewModel(x, _context)));
            RaisePropertyChanged(nameof(TransversalZones));
            RaisePropertyChanged(nameof(TransversalZonesCount));
        }
        /// <summary>
        /// Both axes use the section diameter in centimetres times 1.15, with a margin factor of
        /// 0.05. For example, a 100 cm diameter gives XScale = YScale = 115.
        /// </summary>
        private void SetScale()
        {
            double factor = (0.05);
            _scale = new ScalingParameters()
            {
                XScale = _project.CalculationParameters.CircularSectionGeometry.Diameter.Centimeters * 1.15,
                YScale = _project.CalculationParameters.CircularSectionGeometry.Diameter.Centimeters * 1.15,
                ScalingMargin = factor
            };
        }

        public ICommand _cloneTransversalZone;
        /// <summary>
        /// Runs after base.Refresh. The element wrapper receives a new validator bound to the
        /// current project, calculation parameters and cage wall distance, so validation reflects
        /// edits made elsewhere.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            _cageElement.SetModel(Element, new ValidatableCircularCageElement(Element, _projectInfos, _project, _project.CalculationParameters,
            () => { return Element.ParentCircularCage.CageProperties.MinimalDistanceWithWall; }));
            _cageElement.Validate(false);
            // _scale must be computed before the drawing service is created, because SetModel
            // receives it. A new drawing service is created on each refresh and announced, so the
            // view rebinds to it.
            SetScale();
            LongitudinalBarsDrawingService = new CurrentCircularLongitudinalBarDrawingService();
            LongitudinalBarsDrawingService.SetModel(_project.CircularCage, _project, _scale, _projectInfos);
            RaisePropertyChanged(nameof(LongitudinalBarsDrawingService));
            RaisePropertyChanged(nameof(CurrentLongitudinalBar));
            RaisePropertyChanged(nameof(Number));
            RaisePropertyChanged(nameof(Ztop));
            RaisePropertyChanged(nameof(Zbottom));
            RaisePropertyChanged(nameof(Height));
            RaisePropertyChanged(nameof(TotalMass));
            RaisePropertyChanged(nameof(LongitudinalBarsCount));
            RaisePropertyChanged(nameof(Errors));
            RaisePropertyChanged(nameof(ErrorColor));
            RaisePropertyChanged(nameof(IsValid));
            RaisePropertyChanged(nameof(LongitudinalBarsErrors));
            RaisePropertyChanged(nameof(LongitudinalBarsErrorColor));
            RaisePropertyChanged(nameof(AreLongitudinalBarsValid));
            RaisePropertyChanged(nameof(TransversalZonesErrors));
            RaisePropertyChanged(nameof(TransversalZonesErrorColor));
            RaisePropertyChanged(nameof(AreTransversalZonesValid));
            // Children are refreshed after the notifications above, although the validity getters
            // already refreshed each child once during this call.
            foreach (var item in LongitudinalBars)
            {
                item.Refresh();
            }
            foreach (var item in TransversalZones)
            {
                item.Refresh();
            }
        }

        /// <summary>
        /// Clones the zone with a fallback factory that builds a zone with a default ring, in the
        /// same way AddTransversalZoneCommand does. The selection is left unchanged and no
        /// RefreshMessage is sent.
        /// </summary>
        public ICommand CloneTransversalZone => _cloneTransversalZone ?? (_cloneTransversalZone = new RelayCommand<ICircularTransversalZoneViewModel>((x) =>
        {
            var barTypeProvider = ServiceLocator.Current.GetInstance<IBarTypeProvider>();
            var ringFoldingProvider = ServiceLocator.Current.GetInstance<IRingFoldingProvider>();
            Element.AddTransversalZone(CloneService.Clone(x.TransversalZone, 
                                        () => new CircularTransversalZone(Element,
                                        new Ring(_cageElement.Model.ParentCircularCage,
                                        ringFoldingProvider.GetFirstFolding(), barTypeProvider.GetBarTypeByName("HA16")))));
            RefreshTransversalZones();            
            RefreshValues();
        }));
    }
}
