/*
 * Edits one rectangular cage element. It wraps the element in an observable, validatable wrapper
 * and shows its longitudinal bars and transversal zones as child view models, along with the
 * parent cage's personalised levels as formatted strings. Each command changes the element,
 * rebuilds the affected collection, and then sends a DataChangedMessage through RefreshValues.
 * Changes of selection or section send a RefreshMessage through the messenger instead.
 * RefreshDrawing uses CurrentSection to pick a drawing service and clears the selections that
 * belong to other sections. RefreshResults and Refresh re-validate the element and its children,
 * then re-raise the bound properties.
 */
using Common;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Providers.DataFormater;
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.ObservableModels.Cage;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Cage
{
    public class CageElementEditorViewModel : CardViewModel, ICageElementEditorViewModel
    {
        /// <summary>
        /// Observable wrapper around Element. RefreshResults swaps in a fresh validation model, and
        /// validity, errors, Ztop, Zbottom, mass and number are all read through it.
        /// </summary>
        private readonly IObservableRectangularCageElement _cageElement;
        /// <summary>
        /// Backing index into PersonnalizedLevels, where -1 means no level is selected. The public
        /// setter refuses -1, so only RefreshPersonnalizedLevels can bring it back to -1.
        /// </summary>
        private int _selectedPersonnalizedLevelIndex;
        /// <summary>
        /// The four sections the editor can show, in the order they are offered for selection.
        /// </summary>
        public List<EnumSectionZone> SectionList { get; } = new List<EnumSectionZone> { EnumSectionZone.CurrentElement, EnumSectionZone.CurrentLongitudinalBar, EnumSectionZone.CurrentTransversalZone, EnumSectionZone.PersonnalizedLevel };
        /// <summary>
        /// Selection test supplied by the owner. IsSelected reports false when this delegate is
        /// null.
        /// </summary>
        private readonly Func<ICageElementEditorViewModel, bool> _isSelected;

        /// <summary>
        /// Display strings of the parent cage's levels, ordered from highest to lowest. The same
        /// strings act as keys to find the matching Length again.
        /// </summary>
        public List<string> PersonnalizedLevels { get; private set; } = new List<string>();
        /// <summary>
        /// Scaling handed to every drawing service. Each RefreshDrawing call replaces it.
        /// </summary>
        private IScalingParameters _scale;
        
        public CageElementEditorViewModel(IRectangularCageElement element, IScageFile scageFile, Func<ICageElementEditorViewModel, bool> isSelected, IScalingParameters scale) : base(scageFile)
        {
            Element = element;

            // The wrapper calls RefreshValues when a value changes, so edits made through Ztop or
            // Zbottom also send a DataChangedMessage.
            _cageElement = new ObservableRectangularCageElement(element, RefreshValues, new ValidatableRectangularCageElement(element, _projectInfos, _project));

            _isSelected = isSelected;
            _scale = scale;

            // The child collections are built here, before any command exists, so the Refresh and
            // Update loops over them always have a list to walk.
            RefreshLongitudinalBars();
            RefreshTransversalZones();
            RefreshPersonnalizedLevels();

            AddLongitudinalBarCommand = new RelayCommand(() =>
            {
                // The option is read at the moment the command runs, so a changed option applies
                // to the next bar added.
                var option = CommonServiceLocator.ServiceLocator.Current.GetInstance<IOptionFile>();
                // default type 

                Element.AddLongitudinalBar(new RectangularLongitudinalBar(Element, CommonServiceLocator.ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16")), option.FillAutomaticallyLongitudinalBarDimensions);

                // The collection is rebuilt after every change, not patched, so the child view
                // models always mirror GetLongitudinalBarItems.
                RefreshLongitudinalBars();
                RefreshValues();
            });
            RemoveLongitudinalBar = new RelayCommand<ILongitudinalBarViewModel>(n => {

                Element.RemoveLongitudinalBar(n.LongitudinalBar);

                RefreshLongitudinalBars();
                RefreshValues();
            });
            CloneLongitudinalBar = new RelayCommand<ILongitudinalBarViewModel>(n => {
                // The clone gets a fresh bar bound to Element and copies the source into it. It
                // passes false where the add command passes the
                // FillAutomaticallyLongitudinalBarDimensions option.
                Element.AddLongitudinalBar(CloneService.Clone(n.LongitudinalBar, () => new RectangularLongitudinalBar(Element, CommonServiceLocator.ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16"))), false);
                RefreshLongitudinalBars();
                RefreshValues();
            });


            AddTransversalZoneCommand = new RelayCommand(() => {
                Element.AddTransversalZone(new RectangularTransversalZone(Element));
                RefreshTransversalZones();
                // The last item of the rebuilt list is taken as the new zone and selected.
                // Selecting it also switches the drawn section to that zone.
                CurrentTransversalZone = TransversalZones[TransversalZones.Count - 1];
                RefreshValues();
            });
            RemoveTransversalZone = new RelayCommand<ITransversalZoneViewModel>(n => {
                Element.RemoveTransversalZone(n.TransversalZone);
                RefreshTransversalZones();
                RefreshValues();
            });
            CloneTransversalZone = new RelayCommand<ITransversalZoneViewModel>(n => {
                // The zone is cloned into a fresh RectangularTransversalZone owned by Element, so
                // the copy belongs to this element rather than to the source's owner.
                Element.AddTransversalZone(CloneService.Clone(n.TransversalZone, () => new RectangularTransversalZone(Element)));
                RefreshTransversalZones();
                RefreshValues();
            });

            RemoveLevel = new RelayCommand(() =>
            {
                // With nothing selected the command does nothing, so
                // SelectedPersonnalizedLevelLength is never asked for its zero fallback here.
                if (SelectedPersonnalizedLevelIndex == -1)
                    return;

                Element.ParentCage.PersonnalizedLevels.Remove(SelectedPersonnalizedLevelLength);
                RefreshPersonnalizedLevels();
                // When the last level is removed, RefreshPersonnalizedLevels has already clamped
                // the index to Count - 1, which is -1. The -1 assigned here is refused by the
                // setter, but the field already holds it. Otherwise the first level is selected.
                SelectedPersonnalizedLevelIndex = (PersonnalizedLevels.Count > 0) ? 0 : -1;
                CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
            });

            

        }
        public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;
        /// <summary>
        /// Read through the context on every access, so a change of project case is picked up
        /// without rebuilding this view model.
        /// </summary>
        private IProjectInfos _projectInfos { get => _context.ProjectInfos; }
        private IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;


        
        public ITransversalZoneViewModel CurrentTransversalZone
        {
            // The element stores the selected model object, and this finds the view model wrapping
            // it by reference. The lookup still works after the collection is rebuilt, and it
            // yields null when nothing matches.
            get => TransversalZones?.FindFirst(x => x.TransversalZone == Element.CurrentTransversalZoneSelected);
            set
            {
                // Choosing a zone also makes the transversal-zone section the displayed one. The
                // RefreshMessage then lets listeners redraw.
                Element.CurrentTransversalZoneSelected = value?.TransversalZone;
                Element.SelectedSectionZoneDisplayed = EnumSectionZone.CurrentTransversalZone;
                CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());

            }
        }
        public ILongitudinalBarViewModel CurrentLongitudinalBar
        {
            get => LongitudinalBars?.FindFirst(x => x.LongitudinalBar == Element.CurrentLongitudinalBarSelected);
            set
            {
                Element.CurrentLongitudinalBarSelected = value?.LongitudinalBar;
                Element.SelectedSectionZoneDisplayed = EnumSectionZone.CurrentLongitudinalBar;
                CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
            }
        }

        /// <summary>
        /// Stored on the element, not here, so every view model over the same element sees the same
        /// section.
        /// </summary>
        public EnumSectionZone CurrentSection
        {
            get => Element.SelectedSectionZoneDisplayed;
            set
            {
                Element.SelectedSectionZoneDisplayed = value;
                CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
            }
        }

        private Length SelectedPersonnalizedLevelLength
        {
            get
            {
                // No level selected gives zero: RemoveLevel and RefreshDrawing test the index for it
                // first.
                if (SelectedPersonnalizedLevelIndex == -1)
                    return Length.Zero;
                else
                    return Element.ParentCage.PersonnalizedLevels.Find(n => FormatLength(n) == PersonnalizedLevels[SelectedPersonnalizedLevelIndex]);
            }
        }

        public int SelectedPersonnalizedLevelIndex
        {
            get => _selectedPersonnalizedLevelIndex;
            set
            {
                // Assigning the current value, or -1, changes nothing and sends no message.
                if (value == -1 || _selectedPersonnalizedLevelIndex == value)
                    return;

                _selectedPersonnalizedLevelIndex = value;
                RaisePropertyChanged(nameof(SelectedPersonnalizedLevelIndex));
                CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
            }
        }

        /// <summary>
        /// Exactly one of these two flags is true while the personalised-level section is shown:
        /// the picker when levels exist, the empty message when none do.
        /// </summary>
        public bool ShowPersonnalizedLevel { get => CurrentSection == EnumSectionZone.PersonnalizedLevel && PersonnalizedLevels.Count > 0; }
        public bool ShowEmptyPersonnalizedLevelMessage { get => CurrentSection == EnumSectionZone.PersonnalizedLevel && PersonnalizedLevels.Count == 0; }

        /// <summary>
        /// Every case hands DrawingService a service resolved by the section's name. When the
        /// section's selection is missing, it falls back to drawing the whole element. Selections
        /// that belong to other sections are cleared afterwards.
        /// </summary>
        public void RefreshDrawing(IScalingParameters scale)
        {
            _scale = scale;
            switch(CurrentSection)
            {
                case EnumSectionZone.CurrentElement:
                    SetDrawingCurrentElement();
                    // In the whole-element section both selections are cleared, so returning to a
                    // bar or zone section starts with nothing selected.
                    Element.CurrentLongitudinalBarSelected = null;
                    Element.CurrentTransversalZoneSelected = null;
                    break;
                case EnumSectionZone.CurrentLongitudinalBar:
                    if(Element.CurrentLongitudinalBarSelected == null)
                    {
                        SetDrawingCurrentElement();
                    }
                    else
                    {
                        // The service is keyed by the enum name, so each section's drawing service
                        // must be registered under that exact name.
                        var DrawingService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IDrawingService<IRectangularLongitudinalBar, IScageProject>>(CurrentSection.ToString());
                        DrawingService.SetModel(Element.CurrentLongitudinalBarSelected, _project, _scale, _projectInfos);
                        this.DrawingService = DrawingService;
                    }
                    Element.CurrentTransversalZoneSelected = null;
                    break;
                case EnumSectionZone.CurrentTransversalZone:
                    if (Element.CurrentTransversalZoneSelected == null)
                    {
                        SetDrawingCurrentElement();
                    }
                    else
                    {
                        var DrawingService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IDrawingService<IRectangularTransversalZone, IScageProject>>(CurrentSection.ToString());
                        DrawingService.SetModel(Element.CurrentTransversalZoneSelected, _project, _scale, _projectInfos);
                        this.DrawingService = DrawingService;
                    }
                    Element.CurrentLongitudinalBarSelected = null;
                    break;
                case EnumSectionZone.PersonnalizedLevel:
                    if (SelectedPersonnalizedLevelIndex == -1)
                    {
                        SetDrawingCurrentElement();
                    }
                    else
                    {
                        var DrawingService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IDrawingService<Tuple<IRectangularCage, Length>, IScageProject>>(CurrentSection.ToString());
                        // The drawn model pairs the parent cage with the selected level's length,
                        // so the level is drawn across the whole cage and not only this element.
                        DrawingService.SetModel(new Tuple<IRectangularCage, Length>(Element.ParentRectangularCage, SelectedPersonnalizedLevelLength), _project, _scale, _projectInfos);
                        this.DrawingService = DrawingService;
                    }
                    Element.CurrentLongitudinalBarSelected = null;
                    Element.CurrentTransversalZoneSelected = null;
                    break;
            }

            // These raises come after the switch, so bound views read the selection and drawing
            // state as the switch left them.
            RaisePropertyChanged(nameof(CurrentTransversalZone));
            RaisePropertyChanged(nameof(CurrentLongitudinalBar));
            RaisePropertyChanged(nameof(ShowPersonnalizedLevel));
            RaisePropertyChanged(nameof(ShowEmptyPersonnalizedLevelMessage));
            RaisePropertyChanged(nameof(DrawingService));
            RaisePropertyChanged(nameof(CurrentSection));
        }

        

        /// <summary>
        /// Resolves the service registered under the CurrentElement name and points it at the whole
        /// element with the current scale.
        /// </summary>
        private void SetDrawingCurrentElement()
        {
            var DrawingService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IDrawingService<IRectangularCageElement, IScageProject>>(EnumSectionZone.CurrentElement.ToString());
            DrawingService.SetModel(Element, _project, _scale, _projectInfos);
            this.DrawingService = DrawingService;
        }

        /// <summary>
        /// Replaced, not updated, on each redraw. The private setter raises nothing, so
        /// RefreshDrawing raises the change itself.
        /// </summary>
        public IDrawingService DrawingService { get; private set; }

        private void RefreshLongitudinalBars()
        {
            // A new collection instance is assigned, so a view only sees it after the change
            // notification below.
            LongitudinalBars = new RangeObservableCollection<ILongitudinalBarViewModel>();
            // Each child view model shares this view model's context.
            LongitudinalBars.AddRange(Element.GetLongitudinalBarItems().Select(x => new LongitudinalBarViewModel(x, _context)));
            RaisePropertyChanged(nameof(LongitudinalBars));
            RaisePropertyChanged(nameof(LongitudinalBarsCount));
        }
        private void RefreshTransversalZones()
        {
            TransversalZones = new RangeObservableCollection<ITransversalZoneViewModel>();
            TransversalZones.AddRange(Element.GetTransversalZoneItems().Select(x => new TransversalZoneViewModel(x, _context)));
            RaisePropertyChanged(nameof(TransversalZones));
            RaisePropertyChanged(nameof(TransversalZonesCount));
        }

        /// <summary>
        /// Computed by the owner's delegate, so RefreshSelection must be called whenever the
        /// owner's selection changes.
        /// </summary>
        public bool IsSelected => _isSelected?.Invoke(this) ?? false;

        public IRectangularCageElement Element { get; private set; }
        public void RefreshSelection()
        {
            RaisePropertyChanged(nameof(IsSelected));
        }

       
        /// <summary>
        /// Adds the level to the parent cage, rebuilds the list, and selects the new level's
        /// string.
        /// </summary>
        public void AddPersonnalizedLevel(Length level)
        {
            Element.ParentRectangularCage.PersonnalizedLevels.Add(level);
            RefreshPersonnalizedLevels();

            //Selection au nouveau palier personalisé
            int index = -1;
            // The search stops at the first string equal to the new level's formatted text. An
            // existing level that formats the same way is therefore the one selected.
            for (int i = 0; i < PersonnalizedLevels.Count && index == -1; i++)
                if (PersonnalizedLevels[i] == FormatLength(level))
                    index = i;

            // When no string matches, index stays -1. That passes this check, but the setter then
            // refuses it and leaves the selection as it was.
            if (index < PersonnalizedLevels.Count)
                SelectedPersonnalizedLevelIndex = index;
                
            CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }

        private void RefreshPersonnalizedLevels()
        {
            // Keeps the old index so it can be restored or clamped against the new list. Example:
            // index 3 with two levels left becomes 1.
            int tempSelectedPersonnalizedLevelIndex = _selectedPersonnalizedLevelIndex;

            PersonnalizedLevels = new List<string>();
            // Sorted by meters from highest to lowest, so index 0 is always the top level.
            foreach (var level in Element.ParentCage.PersonnalizedLevels.OrderByDescending(n => n.Meters))
                PersonnalizedLevels.Add(FormatLength(level));

            if (tempSelectedPersonnalizedLevelIndex != -1 && tempSelectedPersonnalizedLevelIndex < PersonnalizedLevels.Count)
                _selectedPersonnalizedLevelIndex = tempSelectedPersonnalizedLevelIndex;
            else if (tempSelectedPersonnalizedLevelIndex >= PersonnalizedLevels.Count)
                _selectedPersonnalizedLevelIndex = PersonnalizedLevels.Count - 1;
            
        }

        private string FormatLength(Length level)
        {
            // The formatted value is followed by a space and the unit. The result serves as
            // display text and also as the key compared in SelectedPersonnalizedLevelLength and
            // AddPersonnalizedLevel.
            return DataFormater.Formater(level, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem, "") + " " + LengthUnit;
        }

        public string LengthUnit => MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";

        private void RefreshValues()
        {
            // A single message tells listeners that cage data changed. Every add, remove and clone
            // command ends with this call.
            CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Cage));
        }

        public void RefreshResults()
        {
            // A new validation wrapper is built from the current project state before validating,
            // so the checks use the current project infos and project.
            _cageElement.SetModel(Element, new ValidatableRectangularCageElement(Element, _projectInfos, _project));
            _cageElement.Validate();

            foreach (var item in TransversalZones)
                item.RefreshResults();

            foreach (var item in LongitudinalBars)
                item.RefreshResults();

            RaisePropertyChanged(nameof(LongitudinalBarsWarningImage));
            RaisePropertyChanged(nameof(LongitudinalBarsConflicts));

            // The bound properties are raised again after the children refresh, so the summaries
            // reflect their new results.
            RaisePropertyChanged(nameof(IsSelected));
            RaisePropertyChanged(nameof(Errors));
            RaisePropertyChanged(nameof(IsValid));
            RaisePropertyChanged(nameof(Ztop));
            RaisePropertyChanged(nameof(Zbottom));
            RaisePropertyChanged(nameof(Height));
            RaisePropertyChanged(nameof(TotalMass));
            RaisePropertyChanged(nameof(Number));

            // This validates again and raises Errors with ErrorColor, so indicator-only refreshes
            // can call it alone.
            RefreshValidityIndicators();
        }
        public void RefreshValidityIndicators()
        {
            _cageElement.Validate();
            RaisePropertyChanged(nameof(Errors));
            RaisePropertyChanged(nameof(ErrorColor));
        }

        /// <summary>
        /// Shows the localised "Ok" when the element and all its children are valid. Otherwise it
        /// shows the element wrapper's combined errors.
        /// </summary>
        public string Errors => IsValid ? LocalizationProvider.Get("Ok") : _cageElement.AllErrorsInOne;
        public Brush ErrorColor => IsValid ? Brushes.Green : Brushes.OrangeRed;
        /// <summary>
        /// Reading this calls RefreshResults on every child, even after a false result has been
        /// found. A read therefore costs one refresh per bar and per zone.
        /// </summary>
        public bool IsValid
        {
            get
            {
                bool isValid = _cageElement.IsValid;

                foreach (var item in LongitudinalBars)
                {
                    item.RefreshResults();
                    isValid = isValid && item.IsValid;
                }

                foreach (var item in TransversalZones)
                {
                    item.RefreshResults();
                    isValid = isValid && item.IsValid;
                }
                    

                return isValid;
            }
        }

        public IObservableProperty<Length> Ztop { get => _cageElement.Ztop; }
        public IObservableProperty<Length> Zbottom { get => _cageElement.Zbottom; }

        /// <summary>
        /// Spans the element's own Ztop–Zbottom range widened by every bar's two ends. Example:
        /// element from 0 to 3 m with a bar from -0.5 to 3.2 m gives 3.7 m.
        /// </summary>
        public Length Height
        {
            get
            {
                double zTop = Ztop.Value.Meters;
                double zBottom = Zbottom.Value.Meters;

                foreach (IRectangularLongitudinalBar longitudinalBar in _cageElement.Model.GetLongitudinalBarItems())
                {
                    // Both ends are checked against both bounds, so a bar stored with Ztop below
                    // Zbottom still widens the span correctly.
                    zTop = Math.Max(zTop, longitudinalBar.Ztop.Meters);
                    zTop = Math.Max(zTop, longitudinalBar.Zbottom.Meters);

                    zBottom = Math.Min(zBottom, longitudinalBar.Ztop.Meters);
                    zBottom = Math.Min(zBottom, longitudinalBar.Zbottom.Meters);
                }

                return Length.FromMeters(zTop - zBottom);
            }
        }

        public Mass TotalMass
        {
            // Delegated to the model's own mass calculation. RefreshResults and Refresh raise it
            // so bound totals follow edits.
            get => _cageElement.Model.GetMass();
        }

        public RelayCommand RemoveLevel { get; }
        public int Number { get => _cageElement.Model.Number; }
        public RelayCommand<ITransversalZoneViewModel> CloneTransversalZone { get; }

        /// <summary>
        /// Counts the model's items directly, not the view model collection, followed by the
        /// localised word "Bars".
        /// </summary>
        public string LongitudinalBarsCount => $"{Element.GetLongitudinalBarItems().Count} {LocalizationProvider.Get("Bars")}";
        public RelayCommand<ILongitudinalBarViewModel> CloneLongitudinalBar { get; }
        public RangeObservableCollection<ILongitudinalBarViewModel> LongitudinalBars { get; set; }
        public RelayCommand AddLongitudinalBarCommand { get; }

        public string LongitudinalBarsWarningImage => $"pack://application:,,,/Resources;component/Images/Module2Icons/warning.png";
        public string LongitudinalBarsConflicts => $"conflict";
        public RelayCommand<ILongitudinalBarViewModel> RemoveLongitudinalBar { get; }

        public RangeObservableCollection<ITransversalZoneViewModel> TransversalZones { get; set; }
        /// <summary>
        /// Counts the model's zones directly and appends the localised word "Zones".
        /// </summary>
        public string TransversalZonesCount => $"{Element.GetTransversalZoneItems().Count} {LocalizationProvider.Get("Zones")}";
        public string TransversalZonesWarningImage => $"pack://application:,,,/Resources;component/Images/Module2Icons/warning.png";
        public string TransversalZonesConflicts => $"conflict";
        public RelayCommand AddTransversalZoneCommand { get; }
        public RelayCommand<ITransversalZoneViewModel> RemoveTransversalZone { get; }

        /// <summary>
        /// The base class updates first, then each zone and bar view model updates in place. The
        /// collections are not rebuilt.
        /// </summary>
        public override void Update()
        {
            base.Update();

            foreach (var item in TransversalZones)
                item.Update();

            foreach (var item in LongitudinalBars)
                item.Update();
        }
        public override void Refresh()
        {
            base.Refresh();

            // The levels are rebuilt here so that the index raised below has already been clamped
            // to the new list. The bar and zone collections are not rebuilt here, so their
            // children refresh in place.
            RefreshPersonnalizedLevels();

            RaisePropertyChanged(nameof(LongitudinalBarsWarningImage));
            RaisePropertyChanged(nameof(LongitudinalBarsConflicts));

            RaisePropertyChanged(nameof(IsSelected));
            RaisePropertyChanged(nameof(Ztop));
            RaisePropertyChanged(nameof(Zbottom));
            RaisePropertyChanged(nameof(Height));
            RaisePropertyChanged(nameof(TotalMass));
            RaisePropertyChanged(nameof(Number));
            RaisePropertyChanged(nameof(Errors));
            RaisePropertyChanged(nameof(IsValid));
            RaisePropertyChanged(nameof(SelectedPersonnalizedLevelIndex));
            RaisePropertyChanged(nameof(PersonnalizedLevels));
            RaisePropertyChanged(nameof(ShowPersonnalizedLevel));
            RaisePropertyChanged(nameof(ShowEmptyPersonnalizedLevelMessage));
            
            foreach (var item in TransversalZones)
                item.Refresh();
            RaisePropertyChanged(nameof(TransversalZones));

            foreach (var item in LongitudinalBars)
                item.Refresh();
            RaisePropertyChanged(nameof(LongitudinalBars));
            // The current bar and zone are raised last, after both collections have refreshed, so
            // the lookups search the final items.
            RaisePropertyChanged(nameof(CurrentLongitudinalBar));
            RaisePropertyChanged(nameof(CurrentTransversalZone));
        }
    }
}
