/*
 * Backs the circular steel section tab. It shows envelope-based result charts for circular wall
 * sections and lets the user switch between ULS and SLS and pick a graph type. The user can add
 * custom levels by clicking on a chart, then read the results at the selected level: the
 * interaction diagram, the SLS stress diagram, the section and elevation drawings, and the
 * formatted forces. Refresh rebuilds the level labels and the phase lines, then calls
 * RefreshResults. RefreshResults finds the load result nearest the selected level and feeds every
 * level-based view from it. UpdateCharts fills the ten envelope chart view models. State is shared
 * through _project, _selectedGraphType, _resultMode and _loadSectionResult, and changes are
 * announced to other view models through the messenger.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Common;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using OxyPlot;
using Providers.DataFormater;
using Providers.DrawingService.CircularSection;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Wall;
using SydeNo.Localisation;
using SydeNo.Logging;
using SydeNo.ModelUtils;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.GraphWithTable.ViewModel;
using Unity;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.CircularCage;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using Point = System.Windows.Point;

namespace ViewModels.ViewModel.CircularSteelSections
{
    /// <summary>
    /// Adds the circular-cage specifics to the envelope-based base view model: three graph-type
    /// lists, level selection, result modes and the per-level result views.
    /// </summary>
    public class CircularSteelSectionsTabViewModel : PhasesEnvelopesBasedViewModel, ICircularSteelSectionsTabViewModel
    {
        /// <summary>
        /// Display strings, one per entry of _project.CircularCage.PersonnalizedLevels and in the
        /// same order. Because the order matches, a combo-box index maps straight onto the model
        /// list. The list is replaced, not edited, by RefreshPersonnalizedLevels.
        /// </summary>
        public List<string> PersonnalizedLevels { get; set; } = new List<string>();
        /// <summary>
        /// Line view models for the phases of the selected envelope. RefreshPhaseLines replaces the
        /// collection on each call, so bindings only see the change through the raised Phases
        /// notification.
        /// </summary>
        public RangeObservableCollection<ILinePhaseViewModel> Phases { get; set; } = new RangeObservableCollection<ILinePhaseViewModel>();

        /// <summary>
        /// Toggled by the two input-mode commands and read by IsInputModeCage and
        /// IsInputModePhasesEnvelopes.
        /// </summary>
        private CircularSteelSectionInputMode _inputMode;
        private ICommand _changeToCageInputCommand;

        private ICommand _changeToPhasesEnvelopesInputCommand;

        /// <summary>
        /// The three graph-type lists share the same GraphVisibilityViewModel instances, built by
        /// InitGraphTypes. A selection such as the N graph therefore stays valid when GraphTypes
        /// switches lists.
        /// </summary>
        public ObservableCollection<IGraphVisibilityViewModel> _ulsGraphTypes;
        public ObservableCollection<IGraphVisibilityViewModel> _slsGraphTypes;
        public ObservableCollection<IGraphVisibilityViewModel> _slsGraphTypesWithCrack;


        /// <summary>
        /// Unity uses this attribute to pick this constructor when it resolves the view model.
        /// </summary>
        [InjectionConstructor]
        public CircularSteelSectionsTabViewModel(ICircularCageEditorViewModel circularCageEditor,
            IScageFile scageFile,
            IGraphWithTableViewModel tauFlexuralMobilised,
            IGraphWithTableViewModel axialForces,
            IGraphWithTableViewModel mCombined,
            IGraphWithTableViewModel tauShearMobilised,
            IGraphWithTableViewModel vCombined,
            IGraphWithTableViewModel tensileSteelStress,
            IGraphWithTableViewModel concreteCompressiveStress,
            IGraphWithTableViewModel circularSlsCrack,
            IGraphWithTableViewModel transversalSteelSection,
            IGraphWithTableViewModel longitudinalSteelSection,
            IGraphWithTableViewModel interactionDiagramOxyModel,
            IGraphWithTableViewModel slsStresDiagramOxyModel)
            : base(scageFile)
        {
            CircularCageEditor = circularCageEditor;
            // InitGraphTypes runs before the chart properties are assigned. It only builds the
            // lists and picks the first graph type, so it does not depend on them.
            InitGraphTypes();
            TauFlexuralMobilised = tauFlexuralMobilised;
            AxialForces = axialForces;
            MCombined = mCombined;
            TauShearMobilised = tauShearMobilised;
            VCombined = vCombined;
            TensileSteelStress = tensileSteelStress;
            ConcreteCompressiveStress = concreteCompressiveStress;
            CircularSlsCrack = circularSlsCrack;
            LongitudinalSteelSection = longitudinalSteelSection;
            TransversalSteelSection = transversalSteelSection;
            InteractionDiagramOxyModel = interactionDiagramOxyModel;
            SlsStresDiagramOxyModel = slsStresDiagramOxyModel;
            // These labels prefix the X and Y values in each chart tooltip. Z is the level axis on
            // the level-based charts; the interaction diagram instead plots N against M.
            TauFlexuralMobilised.GraphXTooltipDataLabel = "τ:";
            TauFlexuralMobilised.GraphYTooltipDataLabel = "Z:";
            AxialForces.GraphXTooltipDataLabel = "N:";
            AxialForces.GraphYTooltipDataLabel = "Z:";
            MCombined.GraphXTooltipDataLabel = "M:";
            MCombined.GraphYTooltipDataLabel = "Z:";
            TauShearMobilised.GraphXTooltipDataLabel = "τ:";
            TauShearMobilised.GraphYTooltipDataLabel = "Z:";
            VCombined.GraphXTooltipDataLabel = "y:";
            VCombined.GraphYTooltipDataLabel = "Z:";
            LongitudinalSteelSection.GraphXTooltipDataLabel = "As:";
            LongitudinalSteelSection.GraphYTooltipDataLabel = "Z:";
            TransversalSteelSection.GraphXTooltipDataLabel = "As:";
            TransversalSteelSection.GraphYTooltipDataLabel = "Z:";
            InteractionDiagramOxyModel.GraphXTooltipDataLabel = "N:";
            InteractionDiagramOxyModel.GraphYTooltipDataLabel = "M:";
            SlsStresDiagramOxyModel.GraphXTooltipDataLabel = "X:";
            SlsStresDiagramOxyModel.GraphYTooltipDataLabel = "Z:";
            // The reload indicator starts hidden until a reload shows it.
            GraphReloadingVisibility = Visibility.Hidden;
        }
        /// <summary>
        /// Base-class switch, fixed to true for this tab.
        /// </summary>
        protected override bool _showDesignData
        {
            get { return true; }
        }
        /// <summary>
        /// Base-class switch, fixed to false for this tab.
        /// </summary>
        protected override bool _showPhases
        {
            get { return false ; }
        }
        public ICircularCageEditorViewModel CircularCageEditor { get; set; }

        /// <summary>
        /// Converts the steel ratio from kg per m³ into the project unit system. It divides the
        /// mass factor by the cube of the length factor, because the volume is a length cubed. For
        /// example, with a mass factor of 2 and a length factor of 2, the ratio is 2 / 8 = 0.25.
        /// </summary>
        private double _unitConversionRatio
        {
            get
            {
                return DataFormater.Formater(Mass.FromKilograms(1), EnumDataFormat.KilogramMass).GetDouble(_projectInfos.UnitSystem) /
                    Math.Pow(DataFormater.Formater(Length.FromMeters(1), EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem), 3);
            }
        }

        /// <summary>
        /// Math.Round keeps NaN as NaN. A NaN ratio from the cage therefore hides the ratio text
        /// instead of showing "NaN".
        /// </summary>
        public bool ShowSteelConcreteRatio => !double.IsNaN(_steelConcreteRatio);
        private double _steelConcreteRatio => Math.Round(_project.CircularCage.SteelConcreteRatio * _unitConversionRatio, 1);
        /// <summary>
        /// Builds a text such as "85.3 kg steel/ m³ concrete", using the converted value rounded to
        /// one decimal and localized, lower-cased material names.
        /// </summary>
        public string SteelConcreteRatio => $"{_steelConcreteRatio} {MassUnit} {LocalizationProvider.Get("Steel").ToLowerInvariant()}/" +
            $" {LengthUnit}³ {LocalizationProvider.Get("Concrete").ToLowerInvariant()}";
        public string MassUnit => KilogramMassDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";
        public string LengthUnit => MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";

        /// <summary>
        /// Chooses the list shown in the graph-type selector. ULS gets the five ULS graphs. SLS
        /// gets the stress graphs, plus the crack graph only when the selected envelope is
        /// quasi-permanent.
        /// </summary>
        public override ObservableCollection<IGraphVisibilityViewModel> GraphTypes
        {
            get
            {
                if (ShowElsElu == EnumSlsUls.Sls)
                {
                    if (_isEnvelopeQuasiPermanent)
                        return _slsGraphTypesWithCrack;
                    else
                        return _slsGraphTypes;
                }
                else
                    return _ulsGraphTypes;
            }
        }
        /// <summary>
        /// Switching between SLS and ULS can remove the current graph type from GraphTypes, so the
        /// setter repairs the selection and the result mode before it asks for a refresh.
        /// </summary>
        public override EnumSlsUls ShowElsElu
        {
            get => base.ShowElsElu;
            set
            {
                // The backing field is written directly, without going through the base setter.
                _showElsElu = value;
                RaisePropertyChanged(nameof(ShowElsElu));
                RaisePropertyChanged(nameof(IsUls));
                RaisePropertyChanged(nameof(GraphTypes));
                // Example: with the shear graph selected in ULS, switching to SLS uses a list
                // without it, so the first entry (the flexural graph) is selected. A shared graph
                // such as MCombined stays selected.
                if (!GraphTypes.Contains(_selectedGraphType) || _selectedGraphType == null)
                    _selectedGraphType = GraphTypes[0];
                // The interaction diagram mode is only allowed when
                // ShowInteractionDiagramResultChoice holds. Otherwise the result mode falls back
                // to the retained steel section.
                if (_resultMode == CircularSteelSectionResultMode.InteractionDiagram && !ShowInteractionDiagramResultChoice)
                    _resultMode = CircularSteelSectionResultMode.RetainedSteelSection;
                RaisePropertyChanged(nameof(SelectedGraphType));
                // The refresh is requested through the messenger, not by calling Refresh directly,
                // so every listener updates.
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
            }
        }
        
        /// <summary>
        /// Identifies this tab as Module1 when the base class reports data changes.
        /// </summary>
        protected override DataChangedType _dataChangedType
        {
            get { return DataChangedType.Module1; }
        }

        /// <summary>
        /// With no selected envelope, the tab reports no pending change.
        /// </summary>
        protected override bool _hasChanged => _project.Phasage.SelectedEnvelope?.HasChanged ?? false ;
        public bool IsInputModeCage
        {
            get { return _inputMode == CircularSteelSectionInputMode.Cage; }
        }
        public bool IsInputModePhasesEnvelopes
        {
            get { return _inputMode == CircularSteelSectionInputMode.PhasesEnvelopes; }
        }
        /// <summary>
        /// Each input-mode command is created once, on first read, and cached. Running it switches
        /// the mode and refreshes all bindings.
        /// </summary>
        public ICommand ChangeToCageInputCommand
        {
            get
            {
                // The lazy creation keeps one command instance per view model, so bindings always
                // see the same object.
                if (_changeToCageInputCommand == null)
                {
                    _changeToCageInputCommand = new RelayCommand(() =>
                    {
                        _inputMode = CircularSteelSectionInputMode.Cage;
                        Refresh();
                    });
                }
                return _changeToCageInputCommand;
            }
        }
        /// <summary>
        /// Same pattern as the cage command, for the phases/envelopes input.
        /// </summary>
        public ICommand ChangeToPhasesEnvelopesInputCommand
        {
            get
            {
                if (_changeToPhasesEnvelopesInputCommand == null)
                {
                    _changeToPhasesEnvelopesInputCommand = new RelayCommand(() =>
                    {
                        _inputMode = CircularSteelSectionInputMode.PhasesEnvelopes;
                        Refresh();
                    });
                }
                return _changeToPhasesEnvelopesInputCommand;
            }
        }
        /// <summary>
        /// A level out of the list means that no custom level is selected. The setter of
        /// SelectedPersonnalizedLevelIndex writes zero for index -1.
        /// </summary>
        public bool ShowInteractionDiagramResults => _project.CircularCage.PersonnalizedLevels.Contains(_project.CircularCage.SelectedPersonnalizedLevel) && SelectedPhase != null;
        /// <summary>
        /// The interaction diagram drawing is only offered in ULS. RefreshInteractionDiagram builds
        /// nothing in SLS.
        /// </summary>
        public bool ShowInteractionDiagramDrawingResults => ShowInteractionDiagramResults && ShowElsElu == EnumSlsUls.Uls;
        /// <summary>
        /// In SLS the choice is open. In ULS it needs a selected graph that is neither of the two
        /// shear graphs (TauShearMobilised, VCombined). With no selection in ULS, the choice is
        /// closed.
        /// </summary>
        public bool ShowInteractionDiagramResultChoice => ShowElsElu == EnumSlsUls.Sls || (_selectedGraphType != null && _selectedGraphType.GraphType != EnumGraph.TauShearMobilised && _selectedGraphType.GraphType != EnumGraph.VCombined);

        /// <summary>
        /// Backing store for SelectedGraphType. ShowElsElu and InitGraphTypes write it directly,
        /// which skips the undo stack and the refresh of the public setter.
        /// </summary>
        public IGraphVisibilityViewModel _selectedGraphType;

        /// <summary>
        /// Selecting a graph type goes through the undo stack and can force the result mode back to
        /// the retained steel section, because the new graph may not allow the interaction diagram.
        /// </summary>
        public IGraphVisibilityViewModel SelectedGraphType
        {
            get
            {
                return _selectedGraphType;
            }
            set
            {
                // Reselecting the same graph or passing null does nothing, which avoids an undo
                // entry and a full refresh.
                if (value == _selectedGraphType || value == null)
                {
                    return;
                }
                // StackUndo receives the new and old values, and what it returns is what gets
                // stored.
                _selectedGraphType = StackUndo(value, _selectedGraphType);
                if (_resultMode == CircularSteelSectionResultMode.InteractionDiagram && !ShowInteractionDiagramResultChoice)
                    _resultMode = CircularSteelSectionResultMode.RetainedSteelSection;
                Refresh();
            }
        }

        /// <summary>
        /// Cached callback handed to a chart, so that a click on the chart adds a custom level.
        /// </summary>
        private Action<Point, DataPoint> _selectLevel;

        public Action<Point, DataPoint> SelectLevel
        {
            get
            {
                if (_selectLevel == null)
                {
                    _selectLevel = (p, dp) =>
                    {
                        // The clicked Y coordinate is read in meters for the metric system and in
                        // feet otherwise. For example, Y = -12.5 becomes a level of -12.5 m or
                        // -12.5 ft.
                        var level = _projectInfos.UnitSystem == EnumUnitSystem.Metric
                            ? UnitsNet.Length.FromMeters(p.Y)
                            : UnitsNet.Length.FromFeet(p.Y);
                        // The level is added to the cage model. The display list is only rebuilt
                        // when the broadcast refresh reaches Refresh.
                        _project.CircularCage.AddPersonnalizedLevel(level);
                        // NoImpact marks the change so that it does not count as a change to the
                        // calculation data, and the following RefreshMessage updates the views.
                        ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact, false));
                        ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
                    };
                }
                return _selectLevel;
            }
        }

        public IDrawingService<ICircularCage, IScageProject> ElevationDrawingService { get; set; }

        /// <summary>
        /// Each Show* flag needs a circular section type and the matching selected graph type. At
        /// most one of the seven single-graph flags is true at a time.
        /// </summary>
        public bool ShowTauFlexuralMobilised
        {
            get
            {
                if (SelectedGraphType == null) return false;
                return _project.CalculationParameters.SectionType == WallSectionType.Circular && SelectedGraphType.GraphType == EnumGraph.TauFlexuralMobilised;
            }
        }
        public IGraphWithTableViewModel TauFlexuralMobilised { get; }

        public bool ShowAxialForces
        {
            get
            {
                if (SelectedGraphType == null) return false;
                return _project.CalculationParameters.SectionType == WallSectionType.Circular && SelectedGraphType.GraphType == EnumGraph.Axial;
            }
        }
        public IGraphWithTableViewModel AxialForces { get; }

        public bool ShowMCombined
        {
            get
            {
                if (SelectedGraphType == null) return false;
                return _project.CalculationParameters.SectionType == WallSectionType.Circular && SelectedGraphType.GraphType == EnumGraph.MCombined;
            }
        }
        public IGraphWithTableViewModel MCombined { get; }

        public bool ShowTauShearMobilised
        {
            get
            {
                if (SelectedGraphType == null) return false;
                return _project.CalculationParameters.SectionType == WallSectionType.Circular && SelectedGraphType.GraphType == EnumGraph.TauShearMobilised;
            }
        }
        public IGraphWithTableViewModel TauShearMobilised { get; }

        public bool ShowVCombined
        {
            get
            {
                if (SelectedGraphType == null) return false;
                return _project.CalculationParameters.SectionType == WallSectionType.Circular && SelectedGraphType.GraphType == EnumGraph.VCombined;
            }
        }
        public IGraphWithTableViewModel VCombined { get; }

        public bool ShowTensileSteelStress
        {
            get
            {
                if (SelectedGraphType == null) return false;
                return _project.CalculationParameters.SectionType == WallSectionType.Circular && SelectedGraphType.GraphType == EnumGraph.TensileSteelStress;
            }
        }
        public IGraphWithTableViewModel TensileSteelStress { get; }

        public bool ShowConcreteCompressiveStress
        {
            get
            {
                if (SelectedGraphType == null) return false;
                return _project.CalculationParameters.SectionType == WallSectionType.Circular && SelectedGraphType.GraphType == EnumGraph.ConcreteCompressiveStress;
            }
        }
        public IGraphWithTableViewModel ConcreteCompressiveStress { get; }

        /// <summary>
        /// True only when the selected envelope's SLS situation is Permanent. A null project or a
        /// null envelope gives false. This flag gates the crack graph in the list, its chart update
        /// and its visibility toggles.
        /// </summary>
        private bool _isEnvelopeQuasiPermanent => _project?.Phasage.SelectedEnvelope != null ? _project.Phasage.SelectedEnvelope.SlsSituation == EnumSlsSituation.Permanent : false;
        public bool ShowCircularSlsCrack
        {
            get
            {
                if (SelectedGraphType == null) return false;
                return _project.CalculationParameters.SectionType == WallSectionType.Circular && _isEnvelopeQuasiPermanent && SelectedGraphType.GraphType == EnumGraph.CircularSlsCrack;
            }
        }
        public IGraphWithTableViewModel CircularSlsCrack { get; }

        /// <summary>
        /// The longitudinal steel chart goes with the six flexural and stress graphs, and the
        /// transversal one (below) with the two shear graphs. On a circular section, each of the
        /// eight graph types built in InitGraphTypes therefore shows exactly one of the two steel
        /// charts.
        /// </summary>
        public bool ShowLongitudinalSteelSection
        {
            get
            {
                if (SelectedGraphType == null) return false;
                return _project.CalculationParameters.SectionType == WallSectionType.Circular && (SelectedGraphType.GraphType == EnumGraph.TauFlexuralMobilised
                        || SelectedGraphType.GraphType == EnumGraph.Axial || SelectedGraphType.GraphType == EnumGraph.MCombined 
                        || SelectedGraphType.GraphType == EnumGraph.TensileSteelStress || SelectedGraphType.GraphType == EnumGraph.ConcreteCompressiveStress || SelectedGraphType.GraphType == EnumGraph.CircularSlsCrack);
            }
        }
        public IGraphWithTableViewModel LongitudinalSteelSection { get; }

        public bool ShowTransversalSteelSection
        {
            get
            {
                if (SelectedGraphType == null) return false;
                return _project.CalculationParameters.SectionType == WallSectionType.Circular && (SelectedGraphType.GraphType == EnumGraph.TauShearMobilised
                        || SelectedGraphType.GraphType == EnumGraph.VCombined);
            }
        }
        public IGraphWithTableViewModel TransversalSteelSection { get; }

        public IGraphWithTableViewModel InteractionDiagramOxyModel { get; }
        
        /// <summary>
        /// The SLS stress diagram needs the same level and phase conditions as the interaction
        /// results, but only in SLS.
        /// </summary>
        public bool ShowSlsStresDiagram => ShowInteractionDiagramResults && ShowElsElu == EnumSlsUls.Sls;
        public IGraphWithTableViewModel SlsStresDiagramOxyModel { get; }

        public ICircularCageSectionGeometrySlsStressDrawingService SectionGeometrySlsStressDrawingService { get; private set; }

        /// <summary>
        /// Load result at the selected custom level for the selected phase, or null when none is
        /// found. RefreshPhaseResults writes it, and the force texts, diagrams and section drawing
        /// read it.
        /// </summary>
        private ICircularLoadSectionResult _loadSectionResult;

        /// <summary>
        /// Axial force at the selected level: the first item of the equivalent torsor from the SLS
        /// or ULS results, formatted in the project units and followed by the force unit and the
        /// localized word for pile.
        /// </summary>
        public string SelectedNEd

        {
            get
            {
                // Without a load result, every result text is empty rather than showing a zero.
                if (_loadSectionResult == null) return "";

                var res = "";
                if (ShowElsElu == EnumSlsUls.Sls)
                {
                    res += DataFormater.Formater(_loadSectionResult.SlsCircularResults.EquivalentTorsor.Item1, EnumDataFormat.KiloNewtonForce).Get(_projectInfos.UnitSystem, "");
                }
                else
                {
                    res += DataFormater.Formater(_loadSectionResult.UlsCircularResults.EquivalentTorsor.Item1, EnumDataFormat.KiloNewtonForce).Get(_projectInfos.UnitSystem, "");
                }
                res += " "+ KiloNewtonForceDataFormater.GetUnit(_projectInfos.UnitSystem) + "/" + LocalizationProvider.Get("Pile");
                return res;
            }
        }

        /// <summary>
        /// Same construction as SelectedNEd, using the moment (second item of the torsor) and the
        /// torque unit.
        /// </summary>
        public string SelectedMEd
        {
            get
            {
                if (_loadSectionResult == null) return "";

                var res = "";
                if (ShowElsElu == EnumSlsUls.Sls)
                {
                    res += DataFormater.Formater(_loadSectionResult.SlsCircularResults.EquivalentTorsor.Item2, EnumDataFormat.KiloNewtonMeterTorque).Get(_projectInfos.UnitSystem, "");
                }
                else
                {
                    res += DataFormater.Formater(_loadSectionResult.UlsCircularResults.EquivalentTorsor.Item2, EnumDataFormat.KiloNewtonMeterTorque).Get(_projectInfos.UnitSystem, "");
                }
                res += " " + KiloNewtonTorqueDataFormater.GetUnit(_projectInfos.UnitSystem) + "/" + LocalizationProvider.Get("Pile");
                return res;
            }
        }
        /// <summary>
        /// Allowable bending at the selected level, taken from the SLS or ULS results to match the
        /// current view.
        /// </summary>
        public string SelectedAllowableMEd
        {
            get
            {
                if (_loadSectionResult == null) return "";

                var res = "";
                if (ShowElsElu == EnumSlsUls.Sls)
                {
                    res += DataFormater.Formater(_loadSectionResult.SlsCircularResults.AllowableBending, EnumDataFormat.KiloNewtonMeterTorque).Get(_projectInfos.UnitSystem, "");
                }
                else
                {
                    res += DataFormater.Formater(_loadSectionResult.UlsCircularResults.AllowableBending, EnumDataFormat.KiloNewtonMeterTorque).Get(_projectInfos.UnitSystem, "");
                }
                res += " " + KiloNewtonTorqueDataFormater.GetUnit(_projectInfos.UnitSystem) + "/" + LocalizationProvider.Get("Pile");
                return res;
            }
        }
        /// <summary>
        /// Bending-strength mobilization rate at the selected level, with no unit appended.
        /// </summary>
        public string SelectedMobilizationRate
        {
            get
            {
                if (_loadSectionResult == null) return "";

                var res = "";
                if (ShowElsElu == EnumSlsUls.Sls)
                {
                    // "F0" rounds to a whole number, so 87.6 shows as "88".
                    res += _loadSectionResult.SlsCircularResults.MobilizationRateOfBendingStrength.ToString("F0");
                }
                else
                {
                    res += _loadSectionResult.UlsCircularResults.MobilizationRateOfBendingStrength.ToString("F0");
                }
                return res;
            }
        }



        /// <summary>
        /// Maps between the combo-box index and the selected level in the cage model. The getter
        /// searches the model list, and the setter writes the level back.
        /// </summary>
        public int SelectedPersonnalizedLevelIndex
        {
            get
            {
                // This returns -1 when the selected level is not in the list, including when the
                // selection is cleared, so the combo box shows nothing selected.
                if (_project.CircularCage.PersonnalizedLevels.Exists(x => x.Equals(_project.CircularCage.SelectedPersonnalizedLevel)))
                {
                    return _project.CircularCage.PersonnalizedLevels.IndexOf(_project.CircularCage.SelectedPersonnalizedLevel);
                }
                return -1;
            }
            set
            {
                // Index -1 clears the selection to a level out of the list (zero when the list is
                // empty), which hides the interaction results.
                if (value == -1)
                {
                    _project.CircularCage.SelectedPersonnalizedLevel = UnitsNet.Length.Zero;
                }
                else if (value < _project.CircularCage.PersonnalizedLevels.Count)
                {
                    // An index within the list selects that level. The old level is passed to
                    // StackUndo so the selection can be undone.
                    var level = _project.CircularCage.PersonnalizedLevels[value];
                    _project.CircularCage.SelectedPersonnalizedLevel = StackUndo(level, _project.CircularCage.SelectedPersonnalizedLevel);
                    // ReloadResults is started on the thread pool without awaiting it.
                    // RefreshResults then runs at once on the calling thread with the results
                    // available at that moment.
                    Task.Run(() => ReloadResults());
                    RefreshResults();
                    RaisePropertyChanged(nameof(SelectedPersonnalizedLevelIndex));
                    RaisePropertyChanged(nameof(ShowInteractionDiagramResults));
                    RaisePropertyChanged(nameof(ShowInteractionDiagramDrawingResults));
                    RaisePropertyChanged(nameof(ShowInteractionDiagramResultChoice));
                    RaisePropertyChanged(nameof(ShowSlsStresDiagram));

                    // Marks the project as changed without invalidating calculation data.
                    ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact, false));
                }
            }
        }
        private ICommand _removeSelectedLineCommand;

        /// <summary>
        /// Removes the selected custom level and then repeats the refresh steps of the level
        /// setter, so that the combo box, result texts and visibility flags follow the shorter
        /// list.
        /// </summary>
        public ICommand RemoveSelectedLineCommand
        {
            get
            {
                if (_removeSelectedLineCommand == null)
                {
                    _removeSelectedLineCommand = new RelayCommand(() =>
                    {
                        // The level is removed from the model first. RefreshPersonnalizedLevels
                        // then rebuilds the labels and only restores the old selection if it is
                        // still present.
                        _project.CircularCage.RemovePersonnalizedLevel(_project.CircularCage.SelectedPersonnalizedLevel);
                        RefreshPersonnalizedLevels();
                        Task.Run(() => ReloadResults());
                        RefreshResults();
                        RaisePropertyChanged(nameof(ShowInteractionDiagramResults));
                        RaisePropertyChanged(nameof(ShowInteractionDiagramDrawingResults));
                        RaisePropertyChanged(nameof(ShowInteractionDiagramResultChoice));
                        RaisePropertyChanged(nameof(ShowSlsStresDiagram));
                        RaisePropertyChanged(nameof(SelectedPersonnalizedLevelIndex));
                    });
                }
                return _removeSelectedLineCommand;
            }
        }

        /// <summary>
        /// Chooses between the retained steel section view and the interaction diagram. The
        /// ShowElsElu and SelectedGraphType setters can force it back to the retained steel
        /// section.
        /// </summary>
        private CircularSteelSectionResultMode _resultMode;

        public bool IsRetainedSteelSection
        {
            get { return _resultMode == CircularSteelSectionResultMode.RetainedSteelSection; }
        }

        private ICommand _changeToRetainedSteelSectionCommand;

        public ICommand ChangeToRetainedSteelSectionCommand
        {
            get
            {
                if (_changeToRetainedSteelSectionCommand == null)
                {
                    _changeToRetainedSteelSectionCommand = new RelayCommand(() =>
                    {
                        _resultMode = CircularSteelSectionResultMode.RetainedSteelSection;
                        Refresh();
                    });
                }
                return _changeToRetainedSteelSectionCommand;
            }
        }

        public bool IsInteractionDiagram
        {
            get { return _resultMode == CircularSteelSectionResultMode.InteractionDiagram; }
        }
        /// <summary>
        /// The interaction diagram mode needs at least one custom level to pick from.
        /// </summary>
        public bool EnableInteractionDiagram => _project.CircularCage.PersonnalizedLevels.Count > 0;

        private ICommand _changeToInteractionDiagramCommand;

        public ICommand ChangeToInteractionDiagramCommand
        {
            get
            {
                if (_changeToInteractionDiagramCommand == null)
                {
                    _changeToInteractionDiagramCommand = new RelayCommand(() =>
                    {
                        _resultMode = CircularSteelSectionResultMode.InteractionDiagram;
                        Refresh();
                    });
                }
                return _changeToInteractionDiagramCommand;
            }
        }

        /// <summary>
        /// The selected line is derived from the project model, not stored here. The getter returns
        /// the line whose Phase equals the project's selected phase, or null if the rebuilt list
        /// has none.
        /// </summary>
        public ILinePhaseViewModel SelectedPhase {
            get
            {
                foreach (var lineView in Phases)
                {
                    if (_project.Phasage.SelectedPhase == lineView.Phase)
                        return lineView;
                }
                return null;
            }
            set
            {
                // A null value or the phase already selected changes nothing, which avoids extra
                // messages and refreshes.
                if (_project.Phasage.SelectedPhase == value?.Phase || value == null)
                    return;
                _project.Phasage.SelectedPhase = value?.Phase;

                // Other view models learn of the new phase through the messenger, and the
                // RefreshMessage then triggers Refresh, which recomputes the level results for
                // this phase.
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new OnChangePhaseSelectionMessage());
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
                RaisePropertyChanged(nameof(SelectedPhase));
            }
        }

        /// <summary>
        /// Rebuilds the phase lines for the selected envelope while keeping the selected phase
        /// unchanged.
        /// </summary>
        protected void RefreshPhaseLines()
        {
            // The selected phase is read before the lines are built and written back after them,
            // so that building the lines leaves the current case's selection as it was.
            var currentPhase = _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.SelectedPhase;
            Phases = new RangeObservableCollection<ILinePhaseViewModel>();
            // Only the phases of the selected envelope are listed. Each one is wrapped in a new
            // LinePhaseViewModel that shares _context.
            Phases.AddRange(_project.Phasage.GetPhasesForEnvelope(_project.Phasage.SelectedEnvelope).Select(x => new LinePhaseViewModel(x, _context)));
            _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.SelectedPhase = currentPhase;
            RaisePropertyChanged(nameof(SelectedPhase));
            RaisePropertyChanged(nameof(Phases));
            RaisePropertyChanged(nameof(SelectedPhase));
        }

        /// <summary>
        /// Rebuilds the level labels from the cage model, formatting each level in the project
        /// length unit, for example "-12.50 m".
        /// </summary>
        protected void RefreshPersonnalizedLevels()
        {
            var actualSelectedLevel = _project.CircularCage.SelectedPersonnalizedLevel;
            // A new list is assigned rather than cleared, so the binding only picks it up through
            // the PersonnalizedLevels notification raised below.
            PersonnalizedLevels = new List<string>();
            foreach (var level in _project.CircularCage.PersonnalizedLevels)
            {
                var f = DataFormater.Formater(level, EnumDataFormat.MeterLength);
                PersonnalizedLevels.Add(f.Get(_projectInfos.UnitSystem, "") + " " + MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem));
            }
            RaisePropertyChanged(nameof(PersonnalizedLevels));
            RaisePropertyChanged(nameof(SelectedPersonnalizedLevelIndex));
            // The previous selection is written back only if that level still exists. After a
            // removal, the model keeps whatever selection it had.
            if (_project.CircularCage.PersonnalizedLevels.Contains(actualSelectedLevel))
                _project.CircularCage.SelectedPersonnalizedLevel = actualSelectedLevel;
        }

        /// <summary>
        /// Switches every envelope chart between graph and table. ShowGraphTable at its default
        /// value selects graphs. The interaction and SLS stress diagrams are not switched.
        /// </summary>
        protected override void ChangeTableVisibility()
        {
            if (ShowGraphTable == default)
            {
                TauFlexuralMobilised?.ShowGraphCommand?.Execute(null);
                AxialForces?.ShowGraphCommand?.Execute(null);
                MCombined?.ShowGraphCommand?.Execute(null);
                TauShearMobilised?.ShowGraphCommand?.Execute(null);
                VCombined?.ShowGraphCommand?.Execute(null);
                TensileSteelStress?.ShowGraphCommand?.Execute(null);
                ConcreteCompressiveStress?.ShowGraphCommand?.Execute(null);
                // The crack chart is only switched while the envelope is quasi-permanent, the only
                // case in which it is listed.
                if (_isEnvelopeQuasiPermanent) CircularSlsCrack?.ShowGraphCommand?.Execute(null);
                LongitudinalSteelSection?.ShowGraphCommand?.Execute(null);
                TransversalSteelSection?.ShowGraphCommand?.Execute(null);
            }
            else
            {
                TauFlexuralMobilised?.ShowTableCommand?.Execute(null);
                AxialForces?.ShowTableCommand?.Execute(null);
                MCombined?.ShowTableCommand?.Execute(null);
                TauShearMobilised?.ShowTableCommand?.Execute(null);
                VCombined?.ShowTableCommand?.Execute(null);
                TensileSteelStress?.ShowTableCommand?.Execute(null);
                ConcreteCompressiveStress?.ShowTableCommand?.Execute(null);
                if (_isEnvelopeQuasiPermanent) CircularSlsCrack?.ShowTableCommand?.Execute(null);
                LongitudinalSteelSection?.ShowTableCommand?.Execute(null);
                TransversalSteelSection?.ShowTableCommand?.Execute(null);
            }
            // Refresh re-raises the visibility and chart properties after the switch.
            Refresh();
        }

        /// <summary>
        /// Announces a Module1 data change flagged true to the listeners.
        /// </summary>
        protected override void Notify()
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1, true));
        }

        /// <summary>
        /// Fills the ten envelope charts from the envelope results one at a time, awaiting each,
        /// then sets their table editability and refreshes. Any exception is logged with its stack
        /// trace and not rethrown, so the caller continues.
        /// </summary>
        protected override async Task UpdateCharts(EnvelopeGraphResult results)
        {
            try
            {
                // Tables can be edited only when the phases graph option is on.
                bool isReadOnly = !_project.Phasage.PhasageParameters.ShowPhasesGraph;
                var helper = new ChartHelper(_project, _project.Phasage.SelectedEnvelope, _projectInfos);
                await helper.UpdateCharts(TauFlexuralMobilised, results, EnumGraph.TauFlexuralMobilised, true, true);
                await helper.UpdateCharts(AxialForces, results, EnumGraph.Axial, true, true);
                await helper.UpdateCharts(MCombined, results, EnumGraph.MCombined, true, true);
                await helper.UpdateCharts(TauShearMobilised, results, EnumGraph.TauShearMobilised, true, true);
                await helper.UpdateCharts(VCombined, results, EnumGraph.VCombined, true, true);
                await helper.UpdateCharts(TensileSteelStress, results, EnumGraph.TensileSteelStress, true, true);
                await helper.UpdateCharts(ConcreteCompressiveStress, results, EnumGraph.ConcreteCompressiveStress, true, true);
                if (_isEnvelopeQuasiPermanent) await helper.UpdateCharts(CircularSlsCrack, results, EnumGraph.CircularSlsCrack, true, true);
                // The two steel section charts are called with false as the last flag, while the
                // eight result charts pass true.
                await helper.UpdateCharts(LongitudinalSteelSection, results, EnumGraph.Longitudinal, true, false);
                await helper.UpdateCharts(TransversalSteelSection, results, EnumGraph.Transversal, true, false);

                // Editability is set on all ten charts, including the crack chart when it was not
                // updated above.
                TauFlexuralMobilised.IsTableReadOnly = isReadOnly;
                AxialForces.IsTableReadOnly = isReadOnly;
                MCombined.IsTableReadOnly = isReadOnly;
                TauShearMobilised.IsTableReadOnly = isReadOnly;
                VCombined.IsTableReadOnly = isReadOnly;
                TensileSteelStress.IsTableReadOnly = isReadOnly;
                ConcreteCompressiveStress.IsTableReadOnly = isReadOnly;
                CircularSlsCrack.IsTableReadOnly = isReadOnly;
                LongitudinalSteelSection.IsTableReadOnly = isReadOnly;
                TransversalSteelSection.IsTableReadOnly = isReadOnly;
                Refresh();
            }
            catch (Exception e)
            {
                // The error is logged as its message followed by its stack trace.
                ServiceLocator.Current.GetInstance<ILoggerService>().Error(e.Message + ": " + e.StackTrace);
            }
        }

        /// <summary>
        /// Picks the load result of the selected phase that belongs to the selected custom level.
        /// It takes an exact match in meters, or otherwise the nearer of the two consecutive
        /// results whose levels bracket the custom level.
        /// </summary>
        private void RefreshPhaseResults()
        {
            // With no phase, no circular results or an empty list, there is nothing to show, so
            // the previous result is cleared.
            if (_project.Phasage.SelectedPhase?.CircularPhaseResult?.LoadResults == null ||
                _project.Phasage.SelectedPhase.CircularPhaseResult.LoadResults.Count == 0)
            {
                _loadSectionResult = null;
                return;
            }

            // The loop works whether the levels ascend or descend, because the bracket test below
            // checks both orders.
            ICircularLoadSectionResult foundResult = null;
            for (var i = 0; i < _project.Phasage.SelectedPhase.CircularPhaseResult.LoadResults.Count; i++)
            {
                var slResults1 = _project.Phasage.SelectedPhase.CircularPhaseResult.LoadResults[i];
                // Example with result levels 0, -2 and -4 m and a custom level of -2.6 m: at i = 0
                // there is no match and -2.6 lies outside (0, -2). At i = 1, it lies inside (-2,
                // -4), with distances 0.6 and 1.4, so the -2 m result is taken.
                if (slResults1.Loads.Level.Meters == _project.CircularCage.SelectedPersonnalizedLevel.Meters)
                {
                    foundResult = slResults1;
                    break;
                }
                // When the last entry is reached without a match, the current result is cleared.
                // The same happens when the level is outside every bracket.
                if (i == _project.Phasage.SelectedPhase.CircularPhaseResult.LoadResults.Count - 1)
                {
                    _loadSectionResult = null;
                    return;
                }
                var slResults2 = _project.Phasage.SelectedPhase.CircularPhaseResult.LoadResults[i + 1];
                // Both bounds are strict, so a level equal to an entry is handled by the
                // exact-match test of a later iteration instead of here.
                if ((_project.CircularCage.SelectedPersonnalizedLevel > slResults1.Loads.Level && _project.CircularCage.SelectedPersonnalizedLevel < slResults2.Loads.Level) ||
                    (_project.CircularCage.SelectedPersonnalizedLevel > slResults2.Loads.Level && _project.CircularCage.SelectedPersonnalizedLevel < slResults1.Loads.Level))
                {
                    // The comparison is strict, so a tie goes to the second entry. For example, -3
                    // m between -2 m and -4 m selects the -4 m result.
                    if (Math.Abs(_project.CircularCage.SelectedPersonnalizedLevel.Meters - slResults1.Loads.Level.Meters)
                        < Math.Abs(_project.CircularCage.SelectedPersonnalizedLevel.Meters - slResults2.Loads.Level.Meters))
                    {
                        foundResult = slResults1;
                        break;
                    }
                    else
                    {
                        foundResult = slResults2;
                        break;
                    }
                }
            }
            // A null result here leaves the previous result in place.
            if (foundResult == null)
            {
                return;
            }
            _loadSectionResult = foundResult;
        }

        /// <summary>
        /// Rebuilds the ULS interaction diagram for the current load result. It is async void, so
        /// callers go on before the chart is filled, and the property change is raised once the
        /// background work ends.
        /// </summary>
        private async void RefreshInteractionDiagram()
        {
            if (_loadSectionResult == null) return;
            InteractionDiagramChartHelper<ICircularLoadSectionResult> helper = null;
            // No interaction diagram is drawn in SLS. The stress diagram covers that case.
            if (ShowElsElu == EnumSlsUls.Sls)
            {
                return;
            }
            else
            {
                // The accessors tell the generic helper where to find the positive and negative
                // diagrams, with and without steel, in the ULS results. The equivalent torsor is
                // supplied as a single (N, M) point to plot against them.
                helper = new InteractionDiagramChartHelper<ICircularLoadSectionResult>(_projectInfos)
                {
                    GetPositiveInteractionDiagram = x => x.UlsCircularResults.UlsInteractionDiagram.UlsPositiveInteractionDiagram,
                    GetNegativeInteractionDiagram = x => x.UlsCircularResults.UlsInteractionDiagram.UlsNegativeInteractionDiagram,
                    GetPositiveInteractionDiagramOnlyConcrete = x => x.UlsCircularResults.UlsInteractionDiagram.UlsPositiveDiagramInteractionOnlyConcrete,
                    GetNegativeInteractionDiagramOnlyConcrete = x => x.UlsCircularResults.UlsInteractionDiagram.UlsNegativeDiagramInteractionOnlyConcrete,
                    GetEquivalentTorsor = x => new List<Tuple<Force, Torque>> { x.UlsCircularResults.EquivalentTorsor }
                };
            }
            // The diagram is computed on the thread pool so the UI thread does not wait for it.
            await Task.Run(() => helper.UpdateInteractionDiagram(InteractionDiagramOxyModel, _loadSectionResult));
            RaisePropertyChanged(nameof(InteractionDiagramOxyModel));
        }
        /// <summary>
        /// Fills the SLS stress diagram for the current load result and the wall material on the
        /// thread pool. The change is raised when the work ends.
        /// </summary>
        private async void RefreshStressDiagram()
        {
            var helper = new StressDiagramChartHelper(_projectInfos);
            await Task.Run(() => helper.UpdateStressDiagram(SlsStresDiagramOxyModel, _loadSectionResult, _project.WallMaterial));
            RaisePropertyChanged(nameof(SlsStresDiagramOxyModel));
        }

        /// <summary>
        /// Resolves a drawing service for the cage elevation and gives it the cage model with
        /// scaling parameters.
        /// </summary>
        private void RefreshElevationDrawing()
        {
            // The vertical scale is the cage height in meters plus 2, so a 10 m cage gets 12. The
            // horizontal scale is NaN, and the margin is 5 %.
            var sp = new ScalingParameters
            {
                XScale = double.NaN,
                YScale = _project.CircularCage.GetHeight().Meters + 2,
                ScalingMargin = 0.05
            };
            // A new service instance is requested from the locator and assigned on every refresh.
            ElevationDrawingService = ServiceLocator.Current.GetInstance<IDrawingService<ICircularCage, IScageProject>>();
            ElevationDrawingService.SetModel(_project.CircularCage, _project, sp, _projectInfos);
            RaisePropertyChanged(nameof(ElevationDrawingService));
        }

        /// <summary>
        /// Builds the section drawing for the current load result, showing SLS stresses only in
        /// SLS. Without a load result, the previous drawing stays.
        /// </summary>
        private void RefreshSectionGeometry()
        {
            if (_loadSectionResult == null) return;

            const double margin = 0.05;
            // Both axes use 1.15 times the section diameter in centimeters, so an 80 cm pile gets
            // a scale of 92 around the section.
            var sp = new ScalingParameters
            {
                XScale = _project.CalculationParameters.CircularSectionGeometry.Diameter.Centimeters * 1.15,
                YScale = _project.CalculationParameters.CircularSectionGeometry.Diameter.Centimeters * 1.15,
                ScalingMargin = margin
            };
            // A new drawing service is created on every call and replaces the previous one.
            SectionGeometrySlsStressDrawingService = new CircularCageSectionGeometryDrawingService();
            SectionGeometrySlsStressDrawingService.ShowSlsStress = ShowElsElu == EnumSlsUls.Sls;
            SectionGeometrySlsStressDrawingService.SetModel(_loadSectionResult, _project, sp, _projectInfos);
            RaisePropertyChanged(nameof(SectionGeometrySlsStressDrawingService));
        }

        /// <summary>
        /// Recomputes everything that depends on the selected level and phase, then raises the four
        /// result texts.
        /// </summary>
        private void RefreshResults()
        {
            // RefreshPhaseResults must run first, because the diagrams, section drawing and result
            // texts all read the _loadSectionResult it sets.
            RefreshPhaseResults();
            RefreshInteractionDiagram();
            RefreshStressDiagram();
            RefreshSectionGeometry();
            RefreshElevationDrawing();
            RaisePropertyChanged(nameof(SelectedNEd));
            RaisePropertyChanged(nameof(SelectedMEd));
            RaisePropertyChanged(nameof(SelectedAllowableMEd));
            RaisePropertyChanged(nameof(SelectedMobilizationRate));
        }

        #region Refresh
        /// <summary>
        /// Full refresh after any change to selection, mode or data. The base runs first, then the
        /// level labels, the phase lines and the level results, then the property notifications,
        /// and finally the cage editor.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // The level labels are rebuilt before RefreshResults so that the labels and the
            // selected level agree when the results are computed.
            RefreshPersonnalizedLevels();
            RefreshPhaseLines();
            RefreshResults();

            RaisePropertyChanged(nameof(PersonnalizedLevels));
            RaisePropertyChanged(nameof(SelectedPersonnalizedLevelIndex));
            RaisePropertyChanged(nameof(SteelConcreteRatio));
            RaisePropertyChanged(nameof(ShowSteelConcreteRatio));
            RaisePropertyChanged(nameof(MassUnit));
            RaisePropertyChanged(nameof(LengthUnit));
            RaisePropertyChanged(nameof(IsInputModeCage));
            RaisePropertyChanged(nameof(IsInputModePhasesEnvelopes));
            RaisePropertyChanged(nameof(ShowInteractionDiagramResults));
            RaisePropertyChanged(nameof(ShowInteractionDiagramDrawingResults));
            RaisePropertyChanged(nameof(ShowInteractionDiagramResultChoice));
            RaisePropertyChanged(nameof(ShowSlsStresDiagram));
            RaisePropertyChanged(nameof(IsRetainedSteelSection));
            RaisePropertyChanged(nameof(IsInteractionDiagram));
            RaisePropertyChanged(nameof(EnableInteractionDiagram));
            RaisePropertyChanged(nameof(SelectedGraphType));
            RaisePropertyChanged(nameof(GraphTypes));
            RaisePropertyChanged(nameof(ShowTauFlexuralMobilised));
            RaisePropertyChanged(nameof(TauFlexuralMobilised));
            RaisePropertyChanged(nameof(ShowAxialForces));
            RaisePropertyChanged(nameof(AxialForces));
            RaisePropertyChanged(nameof(ShowMCombined));
            RaisePropertyChanged(nameof(MCombined));
            RaisePropertyChanged(nameof(ShowTauShearMobilised));
            RaisePropertyChanged(nameof(TauShearMobilised));
            RaisePropertyChanged(nameof(ShowVCombined));
            RaisePropertyChanged(nameof(VCombined));
            RaisePropertyChanged(nameof(ShowTensileSteelStress));
            RaisePropertyChanged(nameof(TensileSteelStress));
            RaisePropertyChanged(nameof(ShowConcreteCompressiveStress));
            RaisePropertyChanged(nameof(ConcreteCompressiveStress));
            RaisePropertyChanged(nameof(ShowCircularSlsCrack));
            RaisePropertyChanged(nameof(CircularSlsCrack));
            RaisePropertyChanged(nameof(LongitudinalSteelSection));
            RaisePropertyChanged(nameof(ShowLongitudinalSteelSection));
            RaisePropertyChanged(nameof(ShowTransversalSteelSection));
            RaisePropertyChanged(nameof(TransversalSteelSection));

            // The cage editor is refreshed last, after this tab's own properties.
            CircularCageEditor.Refresh();
        }
        #endregion Refresh

        #region Update
        /// <summary>
        /// Runs the base update, rebuilds the phase lines for the selected envelope, then updates
        /// the cage editor.
        /// </summary>
        public override void Update()
        {
            base.Update();
            RefreshPhaseLines();
            CircularCageEditor.Update();
        }
        #endregion Update

        #region SetDatas
        /// <summary>
        /// On a new file, the base loads the data first. The graph types are then rebuilt, since
        /// InitGraphTypes reads the new context and project, and the cage editor gets the same
        /// file.
        /// </summary>
        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);
            // InitGraphTypes creates new graph instances and resets the selection to the first
            // graph of the current list, so an earlier selection does not carry over to the new
            // file.
            InitGraphTypes();
            CircularCageEditor.SetDatas(scageFile);
        }
        #endregion SetDatas
        /// <summary>
        /// Creates the eight graph-type entries with localized labels, except the axial graph,
        /// which is labelled "N". It then groups them into the three lists that GraphTypes chooses
        /// from.
        /// </summary>
        private void InitGraphTypes()
        {
            var graph1 = new GraphVisibilityViewModel(_context, EnumGraph.TauFlexuralMobilised, true)
            {
                Label = LocalizationProvider.Get("EnumGraph_TauFlexuralMobilised")
            };
            var graph2 = new GraphVisibilityViewModel(_context, EnumGraph.Axial, true)
            {
                Label = "N"
            };
            var graph3 = new GraphVisibilityViewModel(_context, EnumGraph.MCombined, true)
            {
                Label = LocalizationProvider.Get("EnumGraph_MCombined")
            };
            var graph4 = new GraphVisibilityViewModel(_context, EnumGraph.TauShearMobilised, true)
            {
                Label = LocalizationProvider.Get("EnumGraph_TauShearMobilised")
            };
            var graph5 = new GraphVisibilityViewModel(_context, EnumGraph.VCombined, true)
            {
                Label = LocalizationProvider.Get("EnumGraph_VCombined")
            };
            var graph6 = new GraphVisibilityViewModel(_context, EnumGraph.TensileSteelStress, true)
            {
                Label = LocalizationProvider.Get("EnumGraph_TensileSteelStress")
            };
            var graph7 = new GraphVisibilityViewModel(_context, EnumGraph.ConcreteCompressiveStress, true)
            {
                Label = LocalizationProvider.Get("EnumGraph_ConcreteCompressiveStress")
            };
            var graph8 = new GraphVisibilityViewModel(_context, EnumGraph.CircularSlsCrack, true)
            {
                Label = LocalizationProvider.Get("EnumGraph_CircularSlsCrack")
            };
            // ULS lists the flexural, axial, moment and two shear graphs. SLS swaps the shear
            // graphs for the steel and concrete stress graphs. The crack list adds the crack graph
            // at the end.
            _ulsGraphTypes = new ObservableCollection<IGraphVisibilityViewModel> { graph1, graph2, graph3, graph4, graph5 };
            _slsGraphTypes = new ObservableCollection<IGraphVisibilityViewModel> { graph1, graph2, graph3, graph6, graph7 };
            _slsGraphTypesWithCrack = new ObservableCollection<IGraphVisibilityViewModel> { graph1, graph2, graph3, graph6, graph7, graph8 };
            // GraphTypes depends on ShowElsElu and the selected envelope at the moment of the
            // call, so the selection is the first entry of whichever list applies then.
            _selectedGraphType = GraphTypes[0];
        }
    }
}
