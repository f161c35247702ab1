/*
 * Turns one load case's circular-section results into display strings and pass/fail flags, and
 * fills three charts, a section drawing and two clipboard export commands. The strings cover ULS
 * and SLS bending, ULS shear and SLS cracking, and are formatted in the project's unit system. The
 * constructor only stores the result and the design parameters and creates empty chart models.
 * Refresh fills the charts, rebuilds the drawing and then raises a change notification for each
 * displayed value, so views re-read the getters. Getters read ModelResult and the project info on
 * every call; only the two commands, the scale and the drawing service are kept between calls.
 */
using MonitoredUndo;
using Providers.DataFormater;
using Providers.DrawingService.CircularSection;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using UnitsNet;
using UnitsNet.Units;
using ViewModels.Shared;
using ViewModels.ViewModel.Charts;

namespace ViewModels.ViewModel.Calculator.Circular
{
    /// <summary>
    /// The project file given to the base becomes _context, from which the unit system, the
    /// calculator, the wall material and the section geometry are read on each use.
    /// </summary>
    public class CalculatorCircularLoadResultViewModel : UndoableDataVm<ScageBusinessLibrary.IScageFile>, ICalculatorCircularLoadResultViewModel
    {
        /// <summary>
        /// Only handed on to the drawing service in RefreshDrawing; no getter reads it.
        /// </summary>
        private ScageBusinessLibrary.Wall.ICircularDesignParameters _designParameters;
        /// <summary>
        /// Rebuilt by SetScale at the start of every RefreshDrawing and passed to the drawing
        /// service's SetModel.
        /// </summary>
        private IScalingParameters _modelScale;
        /// <summary>
        /// Created lazily by its property getter and then reused, so every binding gets the same
        /// command instance.
        /// </summary>
        private System.Windows.Input.ICommand _copyUlsInteractionDiagramToClipboardCommand;
        /// <summary>
        /// Same lazy pattern as the ULS command, but the SLS command exports without the Nt and Mt
        /// columns.
        /// </summary>
        private System.Windows.Input.ICommand _copySlsInteractionDiagramToClipboardCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="CalculatorCircularLoadResultViewModel"/> class.
        /// </summary>
        /// <param name="context">Project file</param>
        /// <param name="loadSectionResult">Result of the load case</param>
        /// <param name="designParameters">Design parameters of the circular section</param>
        public CalculatorCircularLoadResultViewModel(ScageBusinessLibrary.IScageFile context, ICircularLoadSectionResult loadSectionResult, ICircularDesignParameters designParameters)
            : base(context)
        {
            // Getters that test ModelResult for null first return an empty string or false instead
            // of formatting.
            ModelResult = loadSectionResult;
            _designParameters = designParameters;
            // The three chart models start empty and get series only when Refresh runs the chart
            // helpers, so a view bound before Refresh shows blank charts.
            UlsInteractionDiagramOxyModel = new SydeNo.GraphWithTable.ViewModel.GraphWithTableViewModel();
            SlsInteractionDiagramOxyModel = new SydeNo.GraphWithTable.ViewModel.GraphWithTableViewModel();
            // This instance stays the same for the object's lifetime because its setter is only
            // used here; the helpers update its content in place.
            SlsStresDiagramOxyModel = new SydeNo.GraphWithTable.ViewModel.GraphWithTableViewModel();
        }

        /// <summary>
        /// Read live from the project on every access, not copied, so it follows any later change
        /// of the project's unit system.
        /// </summary>
        public EnumUnitSystem UnitSystem { get { return _context.ProjectInfos.UnitSystem; } }

        /// <summary>
        /// Shorthand for the project info that every formatter, unit label and chart helper below
        /// uses.
        /// </summary>
        private IProjectInfos _projectInfos { get { return _context.ProjectInfos; } }

        /// <summary>
        /// Model
        /// </summary>
        public ICircularLoadSectionResult ModelResult { get; private set; }

        /// <summary>
        /// Mobilisation of resisted bending moment at the ULS
        /// </summary>
        public string UlsMobilizationRateOfBendingStrength
        {
            get
            {
                // Without a result the rate shows as blank rather than as zero.
                if (ModelResult == null) return "";
                // F1 gives one decimal in the current culture, so 87.456 becomes "87.5"; no unit
                // or percent sign is added here.
                return ModelResult.UlsCircularResults.MobilizationRateOfBendingStrength.ToString("F1");
            }
        }

        /// <summary>
        /// Mobilisation of resisted bending moment at the SLS
        /// </summary>
        public string SlsMobilizationRateOfBendingStrength
        {
            get
            {
                if (ModelResult == null) return "";
                // Same one-decimal format as the ULS rate, read from the SLS block of the result.
                return ModelResult.SlsCircularResults.MobilizationRateOfBendingStrength.ToString("F1");
            }
        }

        /// <summary>
        /// Check ULS
        /// </summary>
        public bool UlsCheck
        {
            get
            {
                // Without a result the check shows as failed rather than passed.
                if (ModelResult == null) return false;
                return ModelResult.UlsCircularResults.IsValid;
            }
        }

        /// <summary>
        /// Check SLS
        /// </summary>
        public bool SlsCheck
        {
            get
            {
                if (ModelResult == null) return false;
                return ModelResult.SlsCircularResults.IsValid;
            }
        }

        /// <summary>
        /// Equivalent torsor N ULS
        /// </summary>
        public string UlsEquivalentTorsorN
        {
            get
            {
                if (ModelResult == null) return "";
                // Item1 of the equivalent torsor tuple is the Force; DataFormater renders it with
                // the kilonewton force format for the project's unit system.
                return DataFormater.Formater(ModelResult.UlsCircularResults.EquivalentTorsor.Item1, EnumDataFormat.KiloNewtonForce).Get(_projectInfos.UnitSystem);
            }
        }

        /// <summary>
        /// Equivalent torsor N SLS
        /// </summary>
        public string SlsEquivalentTorsorN
        {
            get
            {
                if (ModelResult == null) return "";
                return DataFormater.Formater(ModelResult.SlsCircularResults.EquivalentTorsor.Item1, EnumDataFormat.KiloNewtonForce).Get(_projectInfos.UnitSystem);
            }
        }

        /// <summary>
        /// Equivalent torsor M ULS
        /// </summary>
        public string UlsEquivalentTorsorM
        {
            get
            {
                if (ModelResult == null) return "";
                // Item2 of the same tuple is the Torque, rendered with the kilonewton-metre torque
                // format.
                return DataFormater.Formater(ModelResult.UlsCircularResults.EquivalentTorsor.Item2, EnumDataFormat.KiloNewtonMeterTorque).Get(_projectInfos.UnitSystem);
            }
        }

        /// <summary>
        /// Equivalent torsor M SLS
        /// </summary>
        public string SlsEquivalentTorsorM
        {
            get
            {
                if (ModelResult == null) return "";
                return DataFormater.Formater(ModelResult.SlsCircularResults.EquivalentTorsor.Item2, EnumDataFormat.KiloNewtonMeterTorque).Get(_projectInfos.UnitSystem);
            }
        }

        /// <summary>
        /// Allowable bending moment ULS
        /// </summary>
        public string UlsAllowableBending
        {
            get
            {
                if (ModelResult == null) return "";
                // The allowable moment shares the torque format with the torsor moment, so the two
                // can be compared in the same unit.
                return DataFormater.Formater(ModelResult.UlsCircularResults.AllowableBending, EnumDataFormat.KiloNewtonMeterTorque).Get(_projectInfos.UnitSystem);
            }
        }

        /// <summary>
        /// Allowable bending moment SLS
        /// </summary>
        public string SlsAllowableBending
        {
            get
            {
                if (ModelResult == null) return "";
                return DataFormater.Formater(ModelResult.SlsCircularResults.AllowableBending, EnumDataFormat.KiloNewtonMeterTorque).Get(_projectInfos.UnitSystem);
            }
        }

        /// <summary>
        /// String of Area unit
        /// </summary>
        public string AreaUnit { get { return DataFormatToStringConverter.Convert(EnumDataFormat.SquareCentimeterArea, _projectInfos.UnitSystem); } }

        /// <summary>
        /// String of Area per length unit
        /// </summary>
        public string AreaPerLengthUnit { get { return DataFormatToStringConverter.Convert(EnumDataFormat.SquareCentimeterAreaPerMeter, _projectInfos.UnitSystem); } }

        /// <summary>
        /// String of Force unit
        /// </summary>
        public string ForceUnit { get { return DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonForce, _projectInfos.UnitSystem); } }

        /// <summary>
        /// String of Torque unit
        /// </summary>
        public string TorqueUnit { get { return DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonMeterTorque, _projectInfos.UnitSystem); } }

        /// <summary>
        /// String of Length unit
        /// </summary>
        public string LengthUnit { get { return DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, _projectInfos.UnitSystem); } }

        /// <summary>
        /// String of Millimeter length unit
        /// </summary>
        public string MilimeterLengthUnit { get { return DataFormatToStringConverter.Convert(EnumDataFormat.MilimeterLength, _projectInfos.UnitSystem); } }

        /// <summary>
        /// String of Pressure unit
        /// </summary>
        public string PressureUnit { get { return DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure, _projectInfos.UnitSystem); } }

        /// <summary>
        /// Design shear resistance of the member with respect to concrete
        /// </summary>
        public string VRdc
        {
            get
            {
                if (ModelResult == null) return "";
                // All shear values come from the ULS shear block; this view model has no SLS shear
                // counterpart.
                return DataFormater.Formater(ModelResult.UlsCircularResults.UlsShearResults.VRdc, EnumDataFormat.KiloNewtonForce).Get(_projectInfos.UnitSystem);
            }
        }

        /// <summary>
        /// Design shear resistance maximal of the member
        /// </summary>
        public string VRdMax
        {
            get
            {
                if (ModelResult == null) return "";
                return DataFormater.Formater(ModelResult.UlsCircularResults.UlsShearResults.VRdMax, EnumDataFormat.KiloNewtonForce).Get(_projectInfos.UnitSystem);
            }
        }

        /// <summary>
        /// Effective shear
        /// </summary>
        public string Ved
        {
            get
            {
                if (ModelResult == null) return "";
                // The acting shear uses the same force format as VRdc and VRdMax, so the three can
                // be read side by side.
                return DataFormater.Formater(ModelResult.UlsCircularResults.UlsShearResults.VEd, EnumDataFormat.KiloNewtonForce).Get(_projectInfos.UnitSystem);
            }
        }

        /// <summary>
        /// Effective transversal reinforcement
        /// </summary>
        public string AsTrans
        {
            get
            {
                if (ModelResult == null) return "";
                // Available, minimum and needed transverse areas share the square-centimetre
                // format so they can be compared directly.
                return DataFormater.Formater(ModelResult.UlsCircularResults.UlsShearResults.AsTransAvailable, EnumDataFormat.SquareCentimeterArea).Get(_projectInfos.UnitSystem);
            }
        }

        /// <summary>
        /// Minimal transversal reinforcement
        /// </summary>
        public string AsTransMin
        {
            get
            {
                if (ModelResult == null) return "";
                return DataFormater.Formater(ModelResult.UlsCircularResults.UlsShearResults.AsTransMin, EnumDataFormat.SquareCentimeterArea).Get(_projectInfos.UnitSystem);
            }
        }

        /// <summary>
        /// Needed transversal reinforcement
        /// </summary>
        public string AsTransNeeded
        {
            get
            {
                if (ModelResult == null) return "";
                return DataFormater.Formater(ModelResult.UlsCircularResults.UlsShearResults.AsTransNeeded, EnumDataFormat.SquareCentimeterArea).Get(_projectInfos.UnitSystem);
            }
        }

        /// <summary>
        /// Boolean for shear effort
        /// </summary>
        public bool IsEffortValid
        {
            get
            {
                if (ModelResult == null) return false;
                // Each flag below is read straight from the shear result; none is recomputed here.
                return ModelResult.UlsCircularResults.UlsShearResults.IsValidShearEffort;
            }
        }

        /// <summary>
        /// Boolean for Shear reinforcement area
        /// </summary>
        public bool IsValidShearReinforcementArea
        {
            get
            {
                if (ModelResult == null) return false;
                return ModelResult.UlsCircularResults.UlsShearResults.IsValidShearReinforcementArea;
            }
        }

        /// <summary>
        /// Boolean for ULS shear check
        /// </summary>
        public bool IsUlsShearValid
        {
            get
            {
                if (ModelResult == null) return false;
                // The overall shear check comes from the result as stored and is not derived from
                // the two flags above.
                return ModelResult.UlsCircularResults.UlsShearResults.IsValid;
            }
        }

        /// <summary>
        /// Longitudinal reinforcement area on the tensioned side
        /// </summary>
        public string AsTensioned { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : DataFormater.Formater(ModelResult.SlsCircularResults.SlsCrackSideResults.AsTraction, EnumDataFormat.SquareCentimeterArea).Get(_projectInfos.UnitSystem); } }

        /// <summary>
        /// Stress in longitudinal steel for the tensioned side
        /// </summary>
        public string SigmaS { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : DataFormater.Formater(ModelResult.SlsCircularResults.SlsCrackSideResults.SigmaS, EnumDataFormat.MegaPascalPressure).Get(_projectInfos.UnitSystem); } }

        /// <summary>
        /// Epsilon sm minus epsilon cm.
        /// </summary>
        public string EpsilonSmMinusEpsilonCm { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : ModelResult.SlsCircularResults.SlsCrackSideResults.EpsilonSmMinusEpsilonCm.ToString("E2"); } }

        /// <summary>
        /// Maximum distance between cracks.
        /// </summary>
        public string SrMax { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : DataFormater.Formater(ModelResult.SlsCircularResults.SlsCrackSideResults.SrMax, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem); } }

        /// <summary>
        /// Crack width.
        /// </summary>
        public string Wk { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : DataFormater.Formater(ModelResult.SlsCircularResults.SlsCrackSideResults.Wk, EnumDataFormat.MilimeterLength).Get(_projectInfos.UnitSystem); } }

        /// <summary>
        /// Equivalent width of the effective tension zone.
        /// </summary>
        public string Bw { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : DataFormater.Formater(ModelResult.SlsCircularResults.SlsCrackSideResults.Bw, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem); } }

        /// <summary>
        /// Effective height of the concrete tension zone.
        /// </summary>
        public string Hceff { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : DataFormater.Formater(ModelResult.SlsCircularResults.SlsCrackSideResults.Hceff, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem); } }

        /// <summary>
        /// Area of concrete within the effective tension zone.
        /// </summary>
        public string Aceff { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : DataFormater.Formater(ModelResult.SlsCircularResults.SlsCrackSideResults.Aceff, EnumDataFormat.SquareCentimeterArea).Get(_projectInfos.UnitSystem); } }

        /// <summary>
        /// Equivalent bar diameter.
        /// </summary>
        public string EquivalentBarDiameter { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : DataFormater.Formater(ModelResult.SlsCircularResults.SlsCrackSideResults.EquivalentBarDiameter, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem); } }

        /// <summary>
        /// Factor depending on the tensioned duration.
        /// </summary>
        public string Kt { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : ModelResult.SlsCircularResults.SlsCrackSideResults.Kt.ToString("F2"); } }

        /// <summary>
        /// Effective tension strength.
        /// </summary>
        public string Fcteff { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : DataFormater.Formater(ModelResult.SlsCircularResults.SlsCrackSideResults.Fcteff, EnumDataFormat.MegaPascalPressure).Get(_projectInfos.UnitSystem); } }

        /// <summary>
        /// Effective reinforcement ratio.
        /// </summary>
        public string RhoPeff { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : ModelResult.SlsCircularResults.SlsCrackSideResults.RhoPeff.ToString("F3"); } }

        /// <summary>
        /// The ratio of the modulus of elasticity of reinforcement and concrete.
        /// </summary>
        public string AlphaE { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : ModelResult.SlsCircularResults.SlsCrackSideResults.AlphaE.ToString("F2"); } }

        /// <summary>
        /// Concrete cover.
        /// </summary>
        public string C { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : DataFormater.Formater(ModelResult.SlsCircularResults.SlsCrackSideResults.C, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem); } }

        /// <summary>
        /// K1 coefficient.
        /// </summary>
        public string K1 { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : ModelResult.SlsCircularResults.SlsCrackSideResults.K1.ToString("F2"); } }

        /// <summary>
        /// K2 coefficient.
        /// </summary>
        public string K2 { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : ModelResult.SlsCircularResults.SlsCrackSideResults.K2.ToString("F2"); } }

        /// <summary>
        /// K3 coefficient.
        /// </summary>
        public string K3 { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : ModelResult.SlsCircularResults.SlsCrackSideResults.K3.ToString("F2"); } }

        /// <summary>
        /// K4 coefficient.
        /// </summary>
        public string K4 { get { return ModelResult.SlsCircularResults?.SlsCrackSideResults == null ? "" : ModelResult.SlsCircularResults.SlsCrackSideResults.K4.ToString("F2"); } }

        /// <summary>
        /// Chart
        /// </summary>
        public IGraphWithTableViewModel UlsInteractionDiagramOxyModel { get; private set; }

        /// <summary>
        /// Chart
        /// </summary>
        public IGraphWithTableViewModel SlsInteractionDiagramOxyModel { get; private set; }

        /// <summary>
        /// Chart
        /// </summary>
        public IGraphWithTableViewModel SlsStresDiagramOxyModel { get; private set; }

        /// <summary>
        /// Drawing service
        /// </summary>
        public Providers.DrawingService.CircularSection.ICalculatorSectionGeometrySlsStressDrawingService SectionGeometrySlsStressDrawingService { get; private set; }

        /// <summary>
        /// Passes true for showOnlyConcrete, which adds the Nt and Mt columns, so each ULS row has
        /// five cells.
        /// </summary>
        public System.Windows.Input.ICommand CopyUlsInteractionDiagramToClipboardCommand
        {
            get
            {
                // The lambda reads UlsInteractionDiagramOxyModel when the command runs; that
                // property is assigned only in the constructor, so it always targets the same
                // chart.
                if (_copyUlsInteractionDiagramToClipboardCommand == null)
                    _copyUlsInteractionDiagramToClipboardCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => CopyInteractionDiagramToClipboard(UlsInteractionDiagramOxyModel, true));

                return _copyUlsInteractionDiagramToClipboardCommand;
            }
        }

        /// <summary>
        /// Passes false for showOnlyConcrete, so each SLS row carries only the region number, Nc
        /// and Mc.
        /// </summary>
        public System.Windows.Input.ICommand CopySlsInteractionDiagramToClipboardCommand
        {
            get
            {
                if (_copySlsInteractionDiagramToClipboardCommand == null)
                    _copySlsInteractionDiagramToClipboardCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => CopyInteractionDiagramToClipboard(SlsInteractionDiagramOxyModel, false));

                return _copySlsInteractionDiagramToClipboardCommand;
            }
        }

        /// <summary>
        /// The three chart refreshes are async void, so each call returns at its first await and
        /// the charts fill independently; Refresh moves on to RefreshDrawing before they finish.
        /// </summary>
        private void RefreshDiagrams()
        {
            RefreshUlsInteractionDiagram();
            RefreshSlsInteractionDiagram();
            RefreshSlsStressDiagram();
        }

        /// <summary>
        /// A new helper is built on each refresh so that it formats with the current project info;
        /// the wall material is read from the project's calculator at call time.
        /// </summary>
        private async void RefreshSlsStressDiagram()
        {
            var helper = new StressDiagramChartHelper(_projectInfos);
            await helper.UpdateStressDiagram(SlsStresDiagramOxyModel, ModelResult, _context.ReinforcedConcreteCalculator.WallMaterial);

            // Raised after the await so bindings re-read the chart once its series are in place.
            RaisePropertyChanged("SlsStresDiagramOxyModel");
        }

        /// <summary>
        /// The SLS result holds single diagram segments, so each getter wraps one in a one-item
        /// list to fit the helper's list-returning delegates.
        /// </summary>
        private async void RefreshSlsInteractionDiagram()
        {
            var helper = new InteractionDiagramChartHelper<ICircularLoadSectionResult>(_projectInfos)
            {
                GetPositiveInteractionDiagram = (x) => { return new List<IInteractionDiagramSegment>() { x.SlsCircularResults.SlsInteractionDiagram.SlsPositiveInteractionDiagram }; },
                GetNegativeInteractionDiagram = (x) => { return new List<IInteractionDiagramSegment>() { x.SlsCircularResults.SlsInteractionDiagram.SlsNegativeInteractionDiagram }; },
                GetPositiveInteractionDiagramOnlyConcrete = (x) => { return new List<IInteractionDiagramSegment>() { x.SlsCircularResults.SlsInteractionDiagram.SlsPositiveInteractionDiagramOnlyConcrete }; },
                GetNegativeInteractionDiagramOnlyConcrete = (x) => { return new List<IInteractionDiagramSegment>() { x.SlsCircularResults.SlsInteractionDiagram.SlsNegativeInteractionDiagramOnlyConcrete }; },
                GetEquivalentTorsor = (x) => { return new List<Tuple<Force, Torque>>() { x.SlsCircularResults.EquivalentTorsor }; }
            };

            // The helper calls the getters above on ModelResult and writes the resulting series
            // into the chart model passed in.
            await helper.UpdateInteractionDiagram(SlsInteractionDiagramOxyModel, ModelResult);

            RaisePropertyChanged("SlsInteractionDiagramOxyModel");
        }

        private async void RefreshUlsInteractionDiagram()
        {
            // The ULS result already holds the diagram collections, so these getters pass them
            // through; only the equivalent torsor is wrapped, giving one load point.
            var helper = new InteractionDiagramChartHelper<ICircularLoadSectionResult>(_projectInfos)
            {
                GetPositiveInteractionDiagram = (x) => { return x.UlsCircularResults.UlsInteractionDiagram.UlsPositiveInteractionDiagram; },
                GetNegativeInteractionDiagram = (x) => { return x.UlsCircularResults.UlsInteractionDiagram.UlsNegativeInteractionDiagram; },
                GetPositiveInteractionDiagramOnlyConcrete = (x) => { return x.UlsCircularResults.UlsInteractionDiagram.UlsPositiveDiagramInteractionOnlyConcrete; },
                GetNegativeInteractionDiagramOnlyConcrete = (x) => { return x.UlsCircularResults.UlsInteractionDiagram.UlsNegativeDiagramInteractionOnlyConcrete; },
                GetEquivalentTorsor = (x) => { return new List<Tuple<Force, Torque>>() { x.UlsCircularResults.EquivalentTorsor }; }
            };

            await helper.UpdateInteractionDiagram(UlsInteractionDiagramOxyModel, ModelResult);

            // As for the SLS chart, the notification follows the await so the view sees the
            // updated series.
            RaisePropertyChanged("UlsInteractionDiagramOxyModel");
        }

        /// <summary>
        /// Sets the scale.
        /// </summary>
        private void SetScale()
        {
            // The margin is passed as a fraction next to the two scales.
            double myScalingMargin = 0.05;

            // Both axes get the same value, the section diameter in centimetres times 1.15, which
            // keeps the drawing's proportions. For example, a 50 cm diameter gives XScale = YScale
            // = 57.5 with a margin of 0.05.
            _modelScale = new ScalingParameters()
            {
                XScale = _context.ReinforcedConcreteCalculator.CalculationParameters.CircularSectionGeometry.Diameter.Centimeters * 1.15,
                YScale = _context.ReinforcedConcreteCalculator.CalculationParameters.CircularSectionGeometry.Diameter.Centimeters * 1.15,
                ScalingMargin = myScalingMargin
            };
        }

        private void RefreshDrawing()
        {
            // SetScale must run before SetModel, which receives _modelScale.
            SetScale();

            // Each refresh replaces the drawing service with a new instance; the notification
            // below makes the view bind to it.
            SectionGeometrySlsStressDrawingService = new Providers.DrawingService.CircularSection.CalculatorSectionGeometrySlsStressDrawingService();
            SectionGeometrySlsStressDrawingService.SetModel(ModelResult, _designParameters, _context.ReinforcedConcreteCalculator, _modelScale, _projectInfos);

            RaisePropertyChanged("SectionGeometrySlsStressDrawingService");
        }

        /// <summary>
        /// Builds tab-separated text with every cell in double quotes and one row per data point,
        /// then puts it on the clipboard. The series flagged ShowOnClipboard are treated as four
        /// equal quarters. The first quarter is paired with the second, and the third with the
        /// fourth.
        /// </summary>
        private void CopyInteractionDiagramToClipboard(SydeNo.GraphWithTable.ViewModel.IGraphWithTableViewModel diagram, bool showOnlyConcrete)
        {
            var myStringBuilder = new StringBuilder();
            try
            {
                var forceUnit = DataFormatToStringConverter.Convert(default(EnumDataFormat), _projectInfos.UnitSystem);
                var torqueUnit = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonMeterTorque, _projectInfos.UnitSystem);

                // Header row: the localised region label, then Nc and Mc with their units in
                // brackets.
                myStringBuilder.Append("\"" + LocalizationProvider.Get("Region") + "\"\t");
                myStringBuilder.Append("\"Nc[" + forceUnit + "]\"\t");
                myStringBuilder.Append("\"Mc[" + torqueUnit + "]\"");

                // The Nt and Mt header cells are added only when showOnlyConcrete is true,
                // matching the extra cells written per row below.
                if (showOnlyConcrete)
                {
                    myStringBuilder.Append("\t");
                    myStringBuilder.Append("\"Nt[" + forceUnit + "]\"\t");
                    myStringBuilder.Append("\"Mt[" + torqueUnit + "]\"");
                }

                myStringBuilder.Append(Environment.NewLine);

                // Only flagged series are kept, in collection order; the quarter pairing below
                // depends on that order.
                var mySeries = diagram.SeriesCollection.Where(x => x.ShowOnClipboard).ToList();

                // i numbers the regions, one per compression/tension pair, and every row of a
                // region repeats the same number.
                var i = 1;

                // First block. With 8 flagged series, index 0 pairs with 2 and index 1 pairs with
                // 3. With fewer than 4 series, Count/4 is 0 and the block writes nothing.
                for (int index = 0; index < mySeries.Count / 4; index++)
                {
                    // The partner series sits one quarter further into the list.
                    var tension = mySeries.Count / 4 + index;
                    if (tension >= mySeries.Count)
                        break;

                    var dataPointConcreteCompression = mySeries[index];
                    var dataPointSteelTension = mySeries[tension];

                    // The row count follows the compression series' points; if the tension series
                    // is shorter, its trailing rows keep only three cells.
                    for (int j = 0; j < dataPointConcreteCompression.DataPointValues.Count; j++)
                    {
                        myStringBuilder.Append(string.Format("\"{0}\"\t", i));

                        // X and Y pass through each series' own formatters, so the text shows the
                        // values as the chart formats them.
                        myStringBuilder.Append("\"" + dataPointConcreteCompression.XDataFormatter.Invoke(dataPointConcreteCompression.DataPointValues[j].X));
                        myStringBuilder.Append("\"\t");

                        myStringBuilder.Append("\"" + dataPointConcreteCompression.YDataFormatter.Invoke(dataPointConcreteCompression.DataPointValues[j].Y));
                        myStringBuilder.Append("\"");

                        // The tension cells are appended only when showOnlyConcrete is true and
                        // point j exists in the tension series; neither operand of & has side
                        // effects.
                        if (j < dataPointSteelTension.DataPointValues.Count & showOnlyConcrete)
                        {
                            myStringBuilder.Append("\t");

                            myStringBuilder.Append("\"" + dataPointSteelTension.XDataFormatter.Invoke(dataPointSteelTension.DataPointValues[j].X));
                            myStringBuilder.Append("\"\t");

                            myStringBuilder.Append("\"" + dataPointSteelTension.YDataFormatter.Invoke(dataPointSteelTension.DataPointValues[j].Y));
                            myStringBuilder.Append("\"");
                        }

                        myStringBuilder.Append(Environment.NewLine);
                    }

                    // Advances once per series pair, not per row.
                    i++;
                }

                // A blank line separates the first pair of quarters from the second.
                myStringBuilder.Append(Environment.NewLine);

                // Region numbering restarts at 1 for the second block.
                i = 1;
                // Second block. With 8 series, index 4 pairs with 6 and index 5 pairs with 7; at
                // index 6 the partner would be 8, so the guard below ends the loop.
                for (int index = mySeries.Count / 2; index < mySeries.Count; index++)
                {
                    var tension = mySeries.Count / 4 + index;
                    if (tension >= mySeries.Count)
                        break;

                    var dataPointConcreteCompression = mySeries[index];
                    var dataPointSteelTension = mySeries[tension];

                    // The rows are built exactly as in the first block.
                    for (int j = 0; j < dataPointConcreteCompression.DataPointValues.Count; j++)
                    {
                        myStringBuilder.Append(string.Format("\"{0}\"\t", i));

                        myStringBuilder.Append("\"" + dataPointConcreteCompression.XDataFormatter.Invoke(dataPointConcreteCompression.DataPointValues[j].X));
                        myStringBuilder.Append("\"\t");

                        myStringBuilder.Append("\"" + dataPointConcreteCompression.YDataFormatter.Invoke(dataPointConcreteCompression.DataPointValues[j].Y));
                        myStringBuilder.Append("\"");

                        if (j < dataPointSteelTension.DataPointValues.Count & showOnlyConcrete)
                        {
                            myStringBuilder.Append("\t");

                            myStringBuilder.Append("\"" + dataPointSteelTension.XDataFormatter.Invoke(dataPointSteelTension.DataPointValues[j].X));
                            myStringBuilder.Append("\"\t");

                            myStringBuilder.Append("\"" + dataPointSteelTension.YDataFormatter.Invoke(dataPointSteelTension.DataPointValues[j].Y));
                            myStringBuilder.Append("\"");
                        }

                        myStringBuilder.Append(Environment.NewLine);
                    }

                    i++;
                }

                // Runs only after the whole text is built, so an exception while building leaves
                // the clipboard as it was; the catch below discards any exception without notice.
                Clipboard.SetText(myStringBuilder.ToString());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// base.Refresh runs first. The charts are then started asynchronously and the drawing is
        /// rebuilt, and finally each displayed property is announced so bindings re-read its
        /// getter.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            RefreshDiagrams();
            RefreshDrawing();

            // These names are plain strings and must match the property names exactly, or the
            // bound value is not re-read.
            RaisePropertyChanged("UlsMobilizationRateOfBendingStrength");
            RaisePropertyChanged("SlsMobilizationRateOfBendingStrength");
            RaisePropertyChanged("UlsEquivalentTorsorN");
            RaisePropertyChanged("SlsEquivalentTorsorN");
            RaisePropertyChanged("UlsEquivalentTorsorM");
            RaisePropertyChanged("SlsEquivalentTorsorM");
            RaisePropertyChanged("UlsAllowableBending");
            RaisePropertyChanged("SlsAllowableBending");
            RaisePropertyChanged("UlsCheck");
            RaisePropertyChanged("SlsCheck");

            // Unit labels are raised as well, because they depend on the project's unit system,
            // which may have changed since the last refresh.
            RaisePropertyChanged("ForceUnit");
            RaisePropertyChanged("AreaUnit");
            RaisePropertyChanged("AreaPerLengthUnit");
            RaisePropertyChanged("TorqueUnit");
            RaisePropertyChanged("LengthUnit");
            RaisePropertyChanged("MilimeterLengthUnit");
            RaisePropertyChanged("PressureUnit");

            // Shear and crack-side values follow; the crack-side getters return an empty string
            // when the SLS crack-side block is null.
            RaisePropertyChanged("VRdc");
            RaisePropertyChanged("VRdMax");
            RaisePropertyChanged("Ved");
            RaisePropertyChanged("AsTensioned");
            RaisePropertyChanged("SigmaS");
            RaisePropertyChanged("EpsilonSmMinusEpsilonCm");
            RaisePropertyChanged("SrMax");
            RaisePropertyChanged("Wk");
            RaisePropertyChanged("Bw");
            RaisePropertyChanged("Hceff");
            RaisePropertyChanged("Aceff");
            RaisePropertyChanged("EquivalentBarDiameter");
            RaisePropertyChanged("Kt");
            RaisePropertyChanged("Fcteff");
            RaisePropertyChanged("RhoPeff");
            RaisePropertyChanged("AlphaE");
            RaisePropertyChanged("C");
            RaisePropertyChanged("K1");
            RaisePropertyChanged("K2");
            RaisePropertyChanged("K3");
            RaisePropertyChanged("K4");
            // The transverse areas and the three shear flags close the list, so every getter that
            // depends on ModelResult is announced on each refresh.
            RaisePropertyChanged("AsTrans");
            RaisePropertyChanged("AsTransMin");
            RaisePropertyChanged("AsTransNeeded");
            RaisePropertyChanged("IsEffortValid");
            RaisePropertyChanged("IsValidShearReinforcementArea");
            RaisePropertyChanged("IsUlsShearValid");
        }
    }
}
