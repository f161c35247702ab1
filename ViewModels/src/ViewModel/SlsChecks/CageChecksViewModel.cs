/*
 * Builds the serviceability check charts for a cage: allowable bending moment, steel stress,
 * concrete stress and crack opening, each plotted against level z. ReloadResults checks the
 * licence, clears the four charts, validates the cage and then calls UpdateGraphs for the selected
 * envelope. UpdateGraphs resets the running extreme fields and draws the limit lines. It then
 * draws either per-phase curves (GeneratePhaseGraphs) or envelope curves (AddGraphEnvelope), and
 * uses the extremes those steps collected to set every chart's axis bounds before rendering.
 * UpdateChartsTitle must run after the four charts are assigned, because it writes unit-dependent
 * titles into them.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using Common;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using OxyPlot;
using Providers;
using Providers.DataFormater;
using Providers.Validation.ModelValidation.Cage;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DalveNo.DiagramManager;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Licence;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using LineSeries = SydeNo.GraphWithTable.ViewModel.LineSeries;

namespace ViewModels.ViewModel.SlsChecks
{
    /// <summary>
    /// View model behind the serviceability check screen; the chart instances come from the
    /// constructor and stay the same for the object's lifetime.
    /// </summary>
    public class CageChecksViewModel : AbstractCageResultViewModel, ICageChecksViewModel
    {
        /// <summary>
        /// Backing field for ShowGraphTable; it only takes effect through the property setter,
        /// which also switches every chart.
        /// </summary>
        private EnumGraphTable _showGraphTable;
        /// <summary>
        /// Selects the envelope whose results are plotted; SetDatas, Update and Refresh forward to
        /// it.
        /// </summary>
        public IEnvelopeSelectionHandlerViewModel EnvelopeSelectionHandler { get; set; }

        /// <summary>
        /// Running extremes folded while series are generated. Maxima start at double.MinValue and
        /// minima at double.MaxValue, so the first real value always replaces them. UpdateGraphs
        /// resets them all before each redraw.
        /// </summary>
        private double _maxSteel = double.MinValue;
        private double _minSteel = double.MaxValue;
        private double _maxConcrete = double.MinValue;
        private double _minAllowableMoment = double.MaxValue;
        private double _maxAllowableMoment = double.MinValue;
        private double _minConcrete = double.MaxValue;
        /// <summary>
        /// Axis range for the concrete chart. UpdateGraphs seeds it with plus and minus the allowed
        /// concrete stress, then widens it to the data extremes, so the limit lines always stay in
        /// view.
        /// </summary>
        private double _graphmaxConcrete = double.MinValue;
        private double _graphminConcrete = double.MaxValue;
        private double _maxCrack = double.MinValue;
        private double _minCrack = double.MaxValue;
        /// <summary>
        /// Vertical range shared by all four charts. The infinities make the first Math.Min or
        /// Math.Max call take the real level.
        /// </summary>
        private double _yMin = double.PositiveInfinity;
        private double _yMax = double.NegativeInfinity;

        /// <summary>
        /// Design-time constructor: in design mode the base receives the IScageFile from the
        /// service locator, and outside design mode it throws at once.
        /// </summary>
        public CageChecksViewModel()
            : base(GalaSoft.MvvmLight.ViewModelBase.IsInDesignModeStatic
                ? CommonServiceLocator.ServiceLocator.Current.GetInstance<IScageFile>()
                : null)
        {
            // Any runtime use must go through the injection constructor below; this guard stops a
            // half-built instance.
            if (!IsInDesignMode)
            {
                throw new Exception("Design constructor only");
            }

            // All four charts and the envelope handler come from the locator; they must exist
            // before UpdateChartsTitle writes into them.
            AllowableMomentChart = CommonServiceLocator.ServiceLocator.Current.GetInstance<IGraphWithTableViewModel>();
            SteelStressCheckChart = CommonServiceLocator.ServiceLocator.Current.GetInstance<IGraphWithTableViewModel>();
            ConcreteStressCheckChart = CommonServiceLocator.ServiceLocator.Current
                .GetInstance<IGraphWithTableViewModel>();
            CrackOpeningCheckChart = CommonServiceLocator.ServiceLocator.Current.GetInstance<IGraphWithTableViewModel>();
            EnvelopeSelectionHandler = CommonServiceLocator.ServiceLocator.Current
                .GetInstance<IEnvelopeSelectionHandlerViewModel>();
            // Titles depend on the unit system and the phasage legends read through the base
            // fields.
            UpdateChartsTitle();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CageChecksViewModel" /> class.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        [Unity.InjectionConstructor]
        public CageChecksViewModel(IGraphWithTableViewModel steel, IGraphWithTableViewModel concrete,
            IEnvelopeSelectionHandlerViewModel envelopeSelectionHandler, IGraphWithTableViewModel crackOpening,
            IGraphWithTableViewModel allowableMomentChart, IScageFile scageFile) : base(scageFile)
        {
            // Charts are assigned before UpdateChartsTitle runs, since that method dereferences
            // each of them. The allowable-moment chart keeps its default tooltip labels; only the
            // three check charts get custom labels.
            EnvelopeSelectionHandler = envelopeSelectionHandler;
            SteelStressCheckChart = steel;
            // Tooltip labels pair the plotted X quantity with the level Z.
            SteelStressCheckChart.GraphXTooltipDataLabel = "σ:";
            SteelStressCheckChart.GraphYTooltipDataLabel = "Z:";
            AllowableMomentChart = allowableMomentChart;
            ConcreteStressCheckChart = concrete;
            ConcreteStressCheckChart.GraphXTooltipDataLabel = "σ:";
            ConcreteStressCheckChart.GraphYTooltipDataLabel = "Z:";
            CrackOpeningCheckChart = crackOpening;
            CrackOpeningCheckChart.GraphXTooltipDataLabel = "wk:";
            CrackOpeningCheckChart.GraphYTooltipDataLabel = "Z:";

            // Sets the initial axis titles in the project's current unit system.
            UpdateChartsTitle();
        }

        /// <summary>
        /// Writes the axis titles, table headers, units and legends of all four charts from
        /// _projectInfos.UnitSystem and the phasage parameters. It is called again from
        /// UpdateGraphs and Refresh, so a change of unit system or legend shows up on the next
        /// redraw.
        /// </summary>
        private void UpdateChartsTitle()
        {
            var option = CommonServiceLocator.ServiceLocator.Current.GetInstance<IOptionFile>();

            // Y is level z in metre-length units for every chart; the table header puts the unit
            // on a second line through the newline.
            AllowableMomentChart.GraphYTitle = "z [" +
                                               DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength,
                                                   _projectInfos.UnitSystem) + "]";
            AllowableMomentChart.TableYTitle = "z"
                                               + "\n"
                                               + DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength,
                                                   _projectInfos.UnitSystem);
            // The null-coalescing keeps YUnit a non-null string even when the converter yields
            // null.
            AllowableMomentChart.YUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength,
                                             _projectInfos.UnitSystem) ?? "";
            // X axis of the moment chart shows a moment unit divided by the localized "Cage_"
            // text.
            AllowableMomentChart.GraphXTitle = LocalizationProvider.Get("SlsAllowableBendingMoment") + " [" +
                                               DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonMeterTorque,
                                                   _projectInfos.UnitSystem)
                                               + "/"
                                               + LocalizationProvider.Get("Cage_")
                                               + "]";
            AllowableMomentChart.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonMeterTorque,
                                             _projectInfos.UnitSystem)
                                         + "/"
                                         + LocalizationProvider.Get("Cage_");
            // Legends come from the phasage parameters, so all four charts show the same left and
            // right legend.
            AllowableMomentChart.LeftLegend = _project.Phasage.PhasageParameters.LeftLegendOfGraph;
            AllowableMomentChart.RightLegend = _project.Phasage.PhasageParameters.RightLegendOfGraph;

            SteelStressCheckChart.GraphYTitle = "z [" +
                                                DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength,
                                                    _projectInfos.UnitSystem) + "]";
            SteelStressCheckChart.TableYTitle = "z"
                                                + "\n"
                                                + DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength,
                                                    _projectInfos.UnitSystem);
            SteelStressCheckChart.YUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength,
                                              _projectInfos.UnitSystem) ?? "";
            SteelStressCheckChart.GraphXTitle = LocalizationProvider.Get("SteelStressCheckChartTitle") + " [" +
                                                DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure,
                                                    _projectInfos.UnitSystem) + "]";
            SteelStressCheckChart.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure,
                                              _projectInfos.UnitSystem) ?? "";
            SteelStressCheckChart.LeftLegend = _project.Phasage.PhasageParameters.LeftLegendOfGraph;
            SteelStressCheckChart.RightLegend = _project.Phasage.PhasageParameters.RightLegendOfGraph;

            ConcreteStressCheckChart.GraphYTitle = "z [" +
                                                   DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength,
                                                       _projectInfos.UnitSystem) + "]";
            ConcreteStressCheckChart.TableYTitle = "z"
                                                   + "\n"
                                                   + DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength,
                                                       _projectInfos.UnitSystem);
            ConcreteStressCheckChart.YUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength,
                                                 _projectInfos.UnitSystem) ?? "";
            ConcreteStressCheckChart.GraphXTitle = LocalizationProvider.Get("ConcreteStressCheckChartTitle") + " [" +
                                                   DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure,
                                                       _projectInfos.UnitSystem) + "]";
            ConcreteStressCheckChart.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure,
                                                 _projectInfos.UnitSystem) ?? "";
            ConcreteStressCheckChart.LeftLegend = _project.Phasage.PhasageParameters.LeftLegendOfGraph;
            ConcreteStressCheckChart.RightLegend = _project.Phasage.PhasageParameters.RightLegendOfGraph;

            CrackOpeningCheckChart.GraphYTitle = "z [" +
                                                 DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength,
                                                     _projectInfos.UnitSystem) + "]";
            CrackOpeningCheckChart.TableYTitle = "z"
                                                 + "\n"
                                                 + DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength,
                                                     _projectInfos.UnitSystem);
            CrackOpeningCheckChart.YUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength,
                                               _projectInfos.UnitSystem) ?? "";
            // Crack opening is plotted in millimetres, unlike the stresses, which are in
            // megapascals.
            CrackOpeningCheckChart.GraphXTitle = LocalizationProvider.Get("CrackOpeningChartTitle") + " [" +
                                                 DataFormatToStringConverter.Convert(EnumDataFormat.MilimeterLength,
                                                     _projectInfos.UnitSystem) + "]";
            CrackOpeningCheckChart.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MilimeterLength,
                                               _projectInfos.UnitSystem) ?? "";
            CrackOpeningCheckChart.LeftLegend = _project.Phasage.PhasageParameters.LeftLegendOfGraph;
            CrackOpeningCheckChart.RightLegend = _project.Phasage.PhasageParameters.RightLegendOfGraph;
        }

        /// <summary>
        /// Stored on _projectInfos rather than in the view model, so the value follows the project
        /// data.
        /// </summary>
        public bool EnableCrackOpening
        {
            get => _projectInfos.EnableCrackOpening;

            set
            {
                // StackUndo receives the new and old values, and its result is what gets stored.
                _projectInfos.EnableCrackOpening =
                    StackUndo(value, _projectInfos.EnableCrackOpening, nameof(EnableCrackOpening));
                RaisePropertyChanged(nameof(EnableCrackOpening));
                // Broadcasts a RefreshMessage so other listeners redraw; IsCrackOpeningVisible
                // depends on this flag.
                CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>()
                    .Send<RefreshMessage>(new RefreshMessage());
            }
        }

        public IGraphWithTableViewModel AllowableMomentChart { get; }

        public IGraphWithTableViewModel SteelStressCheckChart { get; }

        public IGraphWithTableViewModel ConcreteStressCheckChart { get; }

        public IGraphWithTableViewModel CrackOpeningCheckChart { get; }

        /// <summary>
        /// Falls back to Permanent when no envelope is selected, so the crack options stay visible
        /// by default.
        /// </summary>
        public EnumSlsSituation Situation =>
            _project.Phasage.SelectedEnvelope?.SlsSituation ?? EnumSlsSituation.Permanent;

        /// <summary>
        /// The localization key is "EnumSlsSituation_" plus the enum member name, for example
        /// "EnumSlsSituation_Permanent".
        /// </summary>
        public string SituationLocalizedText =>
            LocalizationProvider.Get("EnumSlsSituation_" + Situation.ToString());

        /// <summary>
        /// Stores the choice first, then switches each chart, so ChangeTableVisibility reads the
        /// new value.
        /// </summary>
        public EnumGraphTable ShowGraphTable
        {
            get { return _showGraphTable; }
            set
            {
                _showGraphTable = value;
                ChangeTableVisibility();
                RaisePropertyChanged(nameof(ShowGraphTable));
            }
        }

        /// <summary>
        /// Graph shows graphs on all four charts; any other value shows tables. The
        /// null-conditionals skip charts or commands that are not yet set.
        /// </summary>
        private void ChangeTableVisibility()
        {
            // Graph mode returns early so the table commands below never run.
            if (ShowGraphTable == EnumGraphTable.Graph)
            {
                AllowableMomentChart?.ShowGraphCommand?.Execute(null);
                SteelStressCheckChart?.ShowGraphCommand?.Execute(null);
                ConcreteStressCheckChart?.ShowGraphCommand?.Execute(null);
                CrackOpeningCheckChart?.ShowGraphCommand?.Execute(null);
                return;
            }

            // Reached for every value other than EnumGraphTable.Graph.
            AllowableMomentChart?.ShowTableCommand?.Execute(null);
            SteelStressCheckChart?.ShowTableCommand?.Execute(null);
            ConcreteStressCheckChart?.ShowTableCommand?.Execute(null);
            CrackOpeningCheckChart?.ShowTableCommand?.Execute(null);
        }

        /// <summary>
        /// Full reload of the four charts for the selected envelope. The loading indicator is
        /// Visible during the work, Collapsed when the method stops early and Hidden after a
        /// successful draw.
        /// </summary>
        public override async System.Threading.Tasks.Task ReloadResults()
        {
            var licenceProvider = CommonServiceLocator.ServiceLocator.Current.GetInstance<ILicenceProvider>();
            // A login is attempted before IsLoggedScage is read; without the licence an error
            // message is sent and nothing is drawn.
            licenceProvider.LogIn(null);
            if (!licenceProvider.IsLoggedScage)
            {
                CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>()
                    .Send(UserErrorMessage.NoLicenceErrorMessage);
                return;
            }

            var option =
                CommonServiceLocator.ServiceLocator.Current
                    .GetInstance<IOptionFile>();
            // Shows the loading indicator before the charts are cleared.
            GraphReloadingVisibility = Visibility.Visible;

            // Fresh collections drop every series from the previous envelope; rendering them here
            // clears the display even when a guard below returns.
            AllowableMomentChart.SeriesCollection = new SeriesCollection();
            SteelStressCheckChart.SeriesCollection = new SeriesCollection();
            ConcreteStressCheckChart.SeriesCollection = new SeriesCollection();
            CrackOpeningCheckChart.SeriesCollection = new SeriesCollection();
            AllowableMomentChart.Render();
            SteelStressCheckChart.Render();
            ConcreteStressCheckChart.Render();
            CrackOpeningCheckChart.Render();

            // Captured before validation; the guard below checks it for null.
            var envelope = _project.Phasage.SelectedEnvelope;

            // The cage is validated first; an invalid cage stops the reload with the charts left
            // empty.
            var validator = new ValidatableRectangularCage(_project.Cage, _project, _projectInfos);
            validator.Validate();

            // Stops when there is no envelope list, no selected envelope, or the cage fails
            // validation.
            if (_project?.Phasage?.Envelopes == null
                || envelope == null
                || _project.Phasage.Envelopes.Count < 0
                || !validator.IsValid)
            {
                GraphReloadingVisibility = Visibility.Collapsed;
                return;
            }

            // The drawing code reads Module2Results[0].LoadResults[0] and its last entry, so at
            // least one phase result with at least one load result is required.
            if (_project.Phasage.SelectedEnvelope.Module2Results == null
                || _project.Phasage.SelectedEnvelope.Module2Results.Count == 0
                || _project.Phasage.SelectedEnvelope.Module2Results[0].LoadResults.Count == 0)
            {
                GraphReloadingVisibility = Visibility.Collapsed;
                return;
            }

            // Reads the envelope again from the project rather than the local captured above.
            UpdateGraphs(_project.Phasage.SelectedEnvelope);
            // Hidden rather than Collapsed marks a completed draw.
            GraphReloadingVisibility = Visibility.Hidden;
            base.Refresh();
        }

        /// <summary>
        /// Resets the extremes, draws the limit lines, then draws either per-phase or envelope
        /// curves, and finally turns the collected extremes into axis bounds. The order matters:
        /// the bounds read fields that the series generators fill.
        /// </summary>
        private void UpdateGraphs(IEnvelope envelope)
        {
            // Reset to sentinels so extremes from a previous envelope cannot leak into this one.
            _maxSteel = double.MinValue;
            _minSteel = double.MaxValue;
            _maxConcrete = double.MinValue;
            _minAllowableMoment = double.MaxValue;
            _maxAllowableMoment = double.MinValue;
            _minConcrete = double.MaxValue;
            // The concrete axis starts as plus and minus the allowed concrete stress; for example,
            // 15 MPa gives an initial range of -15 to 15.
            _graphmaxConcrete = _project.WallMaterial.ConcreteDesignParameters.SlsSigmaMaxAllowed.Value
                .Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem);
            _graphminConcrete = -_project.WallMaterial.ConcreteDesignParameters.SlsSigmaMaxAllowed.Value
                .Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem);
            _maxCrack = double.MinValue;
            _minCrack = double.MaxValue;
            _yMin = double.PositiveInfinity;
            _yMax = double.NegativeInfinity;

            // Limit lines are added first, so they sit ahead of the data series in each chart's
            // collection.
            AddMaxConcreteSeries(envelope.Module2Results);
            // The out values are the steel zone limit extremes, which always include 0 because
            // AddMaxSteelSeries starts them there.
            AddMaxSteelSeries(envelope, envelope.Module2Results, out var pMaxSteel, out var pMinSteel);
            // The fields still hold their reset sentinels here, so these lines reduce to the zone
            // limits pMaxSteel and pMinSteel.
            var maxSteel = Math.Max(_maxSteel, pMaxSteel);
            var minSteel = Math.Min(_minSteel, pMinSteel);

            // ShowPhasesGraph draws one curve per phase on all four charts; otherwise envelope
            // curves are drawn, and per-phase curves appear only on the moment chart.
            if (_project.Phasage.PhasageParameters.ShowPhasesGraph)
                GeneratePhaseGraphs(envelope.Module2Results, false);
            else
            {
                // SlsDeltaAllowableBending has no case in AddGraphEnvelope's switch, so it adds
                // nothing there. SlsAllowableBending comes first, so phase-based extremes are
                // gathered before the envelope callbacks assign theirs.
                var graphAsked = new List<EnumGraph>
                {
                    EnumGraph.SlsDeltaAllowableBending,
                    EnumGraph.SlsAllowableBending,
                    EnumGraph.SlsConcreteStress,
                    EnumGraph.SlsSteelStress
                };
                // Crack opening is drawn in envelope mode only for the Permanent situation, in
                // line with IsCrackOpeningVisible.
                if (envelope.SlsSituation == EnumSlsSituation.Permanent)
                {
                    graphAsked.Add(EnumGraph.SlsCrack);
                }

                // Fills the fields through callbacks passed to the graph generation service.
                AddGraphEnvelope(envelope, graphAsked);
            }

            // Titles are refreshed so they match the unit system used for the values just
            // computed.
            UpdateChartsTitle();
            // XMin and XMax hold the data extremes rounded to 2 decimals. The GraphX bounds below
            // add 5 % of the range on each side; for example, -80 to 120 becomes -90 to 130.
            AllowableMomentChart.XMinValue = Math.Round(_minAllowableMoment, 2);
            AllowableMomentChart.XMaxValue = Math.Round(_maxAllowableMoment, 2);
            AllowableMomentChart.GraphYMaxValue = _yMax;
            AllowableMomentChart.GraphYMinValue = _yMin;

            // The padding reuses the rounded values just stored.
            AllowableMomentChart.GraphXMinValue = AllowableMomentChart.XMinValue -
                                                  0.05 *
                                                  (AllowableMomentChart.XMaxValue - AllowableMomentChart.XMinValue);
            AllowableMomentChart.GraphXMaxValue = AllowableMomentChart.XMaxValue +
                                                  0.05 * (AllowableMomentChart.XMaxValue -
                                                          AllowableMomentChart.XMinValue);

            // Folds in the data extremes found since the earlier combination, so the steel axis
            // covers both the zone limit lines and the curves.
            maxSteel = Math.Max(_maxSteel, maxSteel);
            minSteel = Math.Min(_minSteel, minSteel);

            // The rounded steel XMin and XMax hold the data extremes only; just the graph bounds
            // include the limits.
            SteelStressCheckChart.XMinValue = Math.Round(_minSteel, 2);
            SteelStressCheckChart.XMaxValue = Math.Round(_maxSteel, 2);
            SteelStressCheckChart.GraphYMaxValue = _yMax;
            SteelStressCheckChart.GraphYMinValue = _yMin;
            // For example, limits -250 to 300 and data -200 to 280 give a range of -250 to 300,
            // padded by 27.5 to -277.5 and 327.5.
            SteelStressCheckChart.GraphXMaxValue = maxSteel + 0.05 * (maxSteel - minSteel);
            SteelStressCheckChart.GraphXMinValue = minSteel - 0.05 * (maxSteel - minSteel);

            // Widens the ±allowed range to the data; for example, allowed 15 and data -10 to 18
            // give -15 to 18, then a padding of 1.65.
            _graphmaxConcrete = Math.Max(_maxConcrete, _graphmaxConcrete);
            _graphminConcrete = Math.Min(_minConcrete, _graphminConcrete);

            ConcreteStressCheckChart.XMinValue = Math.Round(_minConcrete, 2);
            ConcreteStressCheckChart.XMaxValue = Math.Round(_maxConcrete, 2);
            ConcreteStressCheckChart.GraphYMaxValue = _yMax;
            ConcreteStressCheckChart.GraphYMinValue = _yMin;
            // Concrete padding is based on the widened range, not on the rounded XMin and XMax.
            ConcreteStressCheckChart.GraphXMaxValue =
                _graphmaxConcrete + 0.05 * (_graphmaxConcrete - _graphminConcrete);
            ConcreteStressCheckChart.GraphXMinValue =
                _graphminConcrete - 0.05 * (_graphmaxConcrete - _graphminConcrete);

            // The crack range has no limit line, so it comes only from the plotted crack values.
            CrackOpeningCheckChart.XMinValue = Math.Round(_minCrack, 2);
            CrackOpeningCheckChart.XMaxValue = Math.Round(_maxCrack, 2);
            CrackOpeningCheckChart.GraphYMaxValue = _yMax;
            CrackOpeningCheckChart.GraphYMinValue = _yMin;
            // The same 5 % padding on each side as the other charts.
            CrackOpeningCheckChart.GraphXMaxValue = _maxCrack + 0.05 * (_maxCrack - _minCrack);
            CrackOpeningCheckChart.GraphXMinValue = _minCrack - 0.05 * (_maxCrack - _minCrack);
            // A single render per chart after all series and bounds are set.
            AllowableMomentChart.Render();
            SteelStressCheckChart.Render();
            ConcreteStressCheckChart.Render();
            CrackOpeningCheckChart.Render();
        }

        /// <summary>
        /// Draws the requested graph types for one envelope. The stress and crack types use a
        /// boundary diagram built from two per-load selectors: the first gives the positive-side
        /// value, the second gives the other side negated, and each yields NaN when the flexural
        /// result it checks is null. The shared generation service then adds the series and reports
        /// extremes through callbacks.
        /// </summary>
        private void AddGraphEnvelope(IEnvelope envelope, List<EnumGraph> graphAsked)
        {
            List<IBoundaryDiagramResult> diagram = null;

            // The phases of this envelope are looked up and projected to their results.
            var phasesRes = _project.Phasage.GetPhasesForEnvelope(envelope).Select(x => x.PhaseResult).ToList();
            var rectangularGraphGenerationService =
                new RectangularGraphGenerationService(_project, _projectInfos, envelope, EnumSlsUls.Sls);

            // Types are handled in list order, which fixes the order of the field writes made by
            // each case.
            foreach (var graphtype in graphAsked)
            {
                switch (graphtype)
                {
                    // Adds only the phase moment curves; the phase steel, concrete and crack
                    // series are built but not added. That call still updates the steel, concrete
                    // and crack extremes, which later callbacks may replace.
                    case EnumGraph.SlsAllowableBending:
                        GeneratePhaseGraphs(envelope.Module2Results, true);
                        break;
                    // Positive side is the larger of PositiveFlexural.SigmaS2 and
                    // NegativeFlexural.SigmaS1. Negative side is minus the larger of
                    // PositiveFlexural.SigmaS1 and NegativeFlexural.SigmaS2. Both flexural results
                    // must be non-null, otherwise both sides are NaN.
                    case EnumGraph.SlsSteelStress:
                        diagram = new BoundaryDiagramService<IPhaseResult, ILoadsSectionResults>(
                                envelope.Module2Results,
                                x => x.Results.SlsCheck.PositiveFlexural != null
                                     && x.Results.SlsCheck.NegativeFlexural != null
                                    ? Math.Max(x.Results.SlsCheck.PositiveFlexural.SigmaS2
                                        .Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem),
                                        x.Results.SlsCheck.NegativeFlexural.SigmaS1
                                            .Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem)
                                    )
                                    : double.NaN,
                                x => x.Results.SlsCheck.PositiveFlexural != null
                                     && x.Results.SlsCheck.NegativeFlexural != null
                                    ? -Math.Max(x.Results.SlsCheck.PositiveFlexural.SigmaS1
                                        .Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem),
                                        x.Results.SlsCheck.NegativeFlexural.SigmaS2
                                            .Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem)
                                    )
                                    : double.NaN)
                            .Calculate();
                        // The min and max callbacks assign rather than fold, so a reported value
                        // replaces what GeneratePhaseGraphs stored. The level callbacks fold into
                        // the shared vertical range.
                        rectangularGraphGenerationService.GenerateEnvelope(diagram, envelope.Module2Results,
                            SteelStressCheckChart.SeriesCollection,
                            EnumSlsUls.Sls, graphtype, "S2",
                            x => { _minSteel = x; },
                            x => { _maxSteel = x; },
                            x => { _yMin = Math.Min(_yMin, x); },
                            x => { _yMax = Math.Max(_yMax, x); });
                        break;
                    // Concrete stress: PositiveFlexural.SigmaC plotted as-is,
                    // NegativeFlexural.SigmaC negated; each side is checked for null on its own.
                    case EnumGraph.SlsConcreteStress:
                        diagram = new BoundaryDiagramService<IPhaseResult, ILoadsSectionResults>(
                                envelope.Module2Results,
                                x => x.Results.SlsCheck.PositiveFlexural != null
                                    ? x.Results.SlsCheck.PositiveFlexural.SigmaC
                                        .Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem)
                                    : double.NaN,
                                x => x.Results.SlsCheck.NegativeFlexural != null
                                    ? -x.Results.SlsCheck.NegativeFlexural.SigmaC
                                        .Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem)
                                    : double.NaN)
                            .Calculate();
                        // "σ" is the label passed to the generation service for this envelope.
                        rectangularGraphGenerationService.GenerateEnvelope(diagram, envelope.Module2Results,
                            ConcreteStressCheckChart.SeriesCollection,
                            EnumSlsUls.Sls, graphtype, "σ",
                            x => { _minConcrete = x; },
                            x => { _maxConcrete = x; },
                            x => { _yMin = Math.Min(_yMin, x); },
                            x => { _yMax = Math.Max(_yMax, x); });
                        break;
                    // Crack opening: CrackResults.Negative.Wk is plotted on the positive side and
                    // CrackResults.Positive.Wk negated on the other, each guarded by the matching
                    // flexural result.
                    case EnumGraph.SlsCrack:
                        diagram = new BoundaryDiagramService<IPhaseResult, ILoadsSectionResults>(
                                envelope.Module2Results,
                                x => x.Results.SlsCheck.PositiveFlexural != null
                                    ? x.Results.SlsCheck.CrackResults.Negative.Wk
                                        .Formater(EnumDataFormat.MilimeterLength).GetDouble(_projectInfos.UnitSystem)
                                    : double.NaN,
                                x => x.Results.SlsCheck.NegativeFlexural != null
                                    ? -x.Results.SlsCheck.CrackResults.Positive.Wk
                                        .Formater(EnumDataFormat.MilimeterLength).GetDouble(_projectInfos.UnitSystem)
                                    : double.NaN)
                            .Calculate();
                        // Crack extremes are set only through these callbacks in envelope mode.
                        rectangularGraphGenerationService.GenerateEnvelope(diagram, envelope.Module2Results,
                            CrackOpeningCheckChart.SeriesCollection,
                            EnumSlsUls.Sls, graphtype, "wk",
                            x => { _minCrack = x; },
                            x => { _maxCrack = x; },
                            x => { _yMin = Math.Min(_yMin, x); },
                            x => { _yMax = Math.Max(_yMax, x); });
                        break;
                }
            }
        }

        /// <summary>
        /// Plots the resistant moment lines from the section validity domain, then, for each phase
        /// result, moment, steel, concrete and crack series in one color per phase, folding every
        /// value into the extreme fields. With showOnlyBending only the moment series are added,
        /// but all series are still computed and the extremes still updated.
        /// </summary>
        private void GeneratePhaseGraphs(List<IPhaseResult> resultsMod2, bool showOnlyBending)
        {
            var option = CommonServiceLocator.ServiceLocator.Current.GetInstance<IOptionFile>();
            var colorGenerator = new LineColorEnumerator();
            // Dashed black line of the positive resistant moment. Only this line of the pair
            // carries a legend entry.
            var minimalMomentSeries = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                LineStyle = LineStyle.Dash,
                Color = Colors.Black,
                Title = "Mres+",
                Graphlegend = "Mres",
                ShowInLegend = true
            };
            // Dashed black line of the negative resistant moment, with no legend entry, so the
            // pair shows once as "Mres".
            var maximalMomentSeries = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                LineStyle = LineStyle.Dash,
                Color = Colors.Black,
                Title = "Mres-"
            };
            // The limits sit 0.2 m inside the first (highest) and last (lowest) section validity
            // levels. Both reads require SectionValidityDomain to hold at least one entry.
            var topLevelConsidered = _project.Cage.CageResults.EnvelopeResults.SectionValidityDomain[0].Level
                                       - Length.FromMeters(0.2);
            var bottomLevelConsidered = _project.Cage.CageResults.EnvelopeResults.SectionValidityDomain[
                                           _project.Cage.CageResults.EnvelopeResults.SectionValidityDomain.Count - 1]
                                           .Level
                                       + Length.FromMeters(0.2);
            // Section validity levels become points on the resistant moment lines, in list order.
            foreach (var sectionValidityDomain in _project.Cage.CageResults.EnvelopeResults.SectionValidityDomain)
            {
                // Rounded to 2 decimals in display units for the Y coordinate.
                var levelForDisplay = Math.Round(
                    sectionValidityDomain.Level.Formater(EnumDataFormat.MeterLength)
                        .GetDouble(_projectInfos.UnitSystem), 2);
                // Levels within 0.2 m of either end are plotted at moment 0. For example, with
                // ends at 10 m and -5 m the window is -4.8 to 9.8, so 9.9 plots at 0.
                if (sectionValidityDomain.Level > topLevelConsidered ||
                    sectionValidityDomain.Level < bottomLevelConsidered)
                {
                    minimalMomentSeries.DataPointValues.Add(new DataPoint(0, levelForDisplay));
                    maximalMomentSeries.DataPointValues.Add(new DataPoint(0, levelForDisplay));
                    continue;
                }

                // With no resistant bending both moments stay NaN; the points are still added, and
                // the NaN is passed to the fold helpers.
                var resistantBending = sectionValidityDomain.Sls.ResistantBending;
                double moment = double.NaN;
                double mommentNeg = double.NaN;
                if (resistantBending != null)
                {
                    moment = Math.Round(resistantBending.Positive.Formater(EnumDataFormat.KiloNewtonMeterTorque)
                        .GetDouble(_projectInfos.UnitSystem), 2);
                    mommentNeg = Math.Round(resistantBending.Negative.Formater(EnumDataFormat.KiloNewtonMeterTorque)
                        .GetDouble(_projectInfos.UnitSystem), 2);
                }

                // The sign option negates both moments and swaps their roles. For example,
                // Positive 120 and Negative -80 normally give max 120 and min -80; flipped they
                // become -120 and 80, giving max 80 and min -120.
                if (option.ChangeBendingMomentSignConvention)
                {
                    moment = -moment;
                    mommentNeg = -mommentNeg;

                    _maxAllowableMoment = Utils.NoNaNMax(_maxAllowableMoment, mommentNeg);
                    _minAllowableMoment = Utils.NoNaNMin(_minAllowableMoment, moment);
                }
                else
                {
                    _maxAllowableMoment = Utils.NoNaNMax(_maxAllowableMoment, moment);
                    _minAllowableMoment = Utils.NoNaNMin(_minAllowableMoment, mommentNeg);
                }

                // The positive moment feeds the Mres+ line and the negative moment the Mres- line,
                // after any sign flip.
                minimalMomentSeries.DataPointValues.Add(new DataPoint(moment, levelForDisplay));
                maximalMomentSeries.DataPointValues.Add(new DataPoint(mommentNeg, levelForDisplay));
            }

            // Resistant lines go in before any phase curves.
            AllowableMomentChart.SeriesCollection.Add(minimalMomentSeries);
            AllowableMomentChart.SeriesCollection.Add(maximalMomentSeries);

            // One pass per phase result; each phase gets eight series sharing one color.
            foreach (var phaseRes in resultsMod2)
            {
                // The vertical range uses the last and first load levels of each phase.
                _yMin = Math.Min(_yMin, phaseRes.LoadResults[phaseRes.LoadResults.Count - 1].Loads.Level
                    .Formater(EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem));
                _yMax = Math.Max(_yMax, phaseRes.LoadResults[0].Loads.Level
                    .Formater(EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem));


                // Takes the current color, then advances so the next phase gets a different one.
                var color = colorGenerator.Current;
                colorGenerator.MoveNext();

                // Only the "+" series of each pair sets Graphlegend and ShowInLegend, so each
                // quantity appears once per phase in the legend.
                var positiveSteel = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 2,
                    LineStyle = LineStyle.Solid,
                    Color = color,
                    Title = phaseRes.Phase.GetComputedName() + "\n" + "S2+",
                    Graphlegend = phaseRes.Phase.GetComputedName() + " " + "S2",
                    ShowInLegend = true
                };
                var negativeSteel = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 2,
                    LineStyle = LineStyle.Solid,
                    Color = color,
                    Title = phaseRes.Phase.GetComputedName() + "\n" + "S2-"
                };

                var positiveConcrete = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 2,
                    LineStyle = LineStyle.Solid,
                    Color = color,
                    Title = phaseRes.Phase.GetComputedName() + "\n" + "σc+",
                    Graphlegend = phaseRes.Phase.GetComputedName() + " " + "σc",
                    ShowInLegend = true
                };
                var negativeConcrete = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 2,
                    LineStyle = LineStyle.Solid,
                    Color = color,
                    Title = phaseRes.Phase.GetComputedName() + "\n" + "σc-"
                };
                var positiveCrackOpenning = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 2,
                    LineStyle = LineStyle.Solid,
                    Color = color,
                    Title = phaseRes.Phase.GetComputedName() + "\n" + "wk+",
                    Graphlegend = phaseRes.Phase.GetComputedName() + " " + "wk",
                    ShowInLegend = true
                };
                var negativeCrackOpenning = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 2,
                    LineStyle = LineStyle.Solid,
                    Color = color,
                    Title = phaseRes.Phase.GetComputedName() + "\n" + "wk-"
                };

                var positiveMoment = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 2,
                    LineStyle = LineStyle.Solid,
                    Color = color,
                    Title = phaseRes.Phase.GetComputedName() + "\n" + "M+",
                    Graphlegend = phaseRes.Phase.GetComputedName() + " " + "M",
                    ShowInLegend = true
                };
                var negativeMoment = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 2,
                    LineStyle = LineStyle.Solid,
                    Color = color,
                    Title = phaseRes.Phase.GetComputedName() + "\n" + "M-"
                };
                // Each load result adds one point per series at its rounded level, so all series
                // of a phase share the same Y values.
                for (var i = 0; i < phaseRes.LoadResults.Count; i++)
                {
                    var loadsRes = phaseRes.LoadResults[i];
                    var graphLevel =
                        Math.Round(
                            loadsRes.Loads.Level.Formater(EnumDataFormat.MeterLength).GetDouble(_projectInfos
                                .UnitSystem),
                            2);

                    // Outside the 0.2 m window, the moment, steel and crack series get 0. The
                    // concrete series get no point at these levels.
                    if (loadsRes.Loads.Level > topLevelConsidered ||
                        loadsRes.Loads.Level < bottomLevelConsidered)
                    {
                        negativeMoment.DataPointValues.Add(new DataPoint(0, graphLevel));
                        positiveMoment.DataPointValues.Add(new DataPoint(0, graphLevel));
                        positiveSteel.DataPointValues.Add(new DataPoint(0, graphLevel));
                        negativeSteel.DataPointValues.Add(new DataPoint(0, graphLevel));
                        positiveCrackOpenning.DataPointValues.Add(new DataPoint(0, graphLevel));
                        negativeCrackOpenning.DataPointValues.Add(new DataPoint(0, graphLevel));
                        continue;
                    }

                    // Serviceability moments converted to display units before the sign option is
                    // applied.
                    var sMPos = loadsRes.Loads.Sls.MPos.Formater(EnumDataFormat.KiloNewtonMeterTorque)
                        .GetDouble(_projectInfos.UnitSystem);
                    var sMNeg = loadsRes.Loads.Sls.MNeg.Formater(EnumDataFormat.KiloNewtonMeterTorque)
                        .GetDouble(_projectInfos.UnitSystem);

                    // The same flip-and-swap as the resistant moments, so phase curves and Mres
                    // lines follow one convention.
                    if (option.ChangeBendingMomentSignConvention)
                    {
                        sMNeg = -sMNeg;
                        sMPos = -sMPos;

                        _maxAllowableMoment = Utils.NoNaNMax(_maxAllowableMoment, sMNeg);
                        _minAllowableMoment = Utils.NoNaNMin(_minAllowableMoment, sMPos);
                    }
                    else
                    {
                        _maxAllowableMoment = Utils.NoNaNMax(_maxAllowableMoment, sMPos);
                        _minAllowableMoment = Utils.NoNaNMin(_minAllowableMoment, sMNeg);
                    }

                    // Moments go in as converted, not rounded, unlike the resistant lines.
                    negativeMoment.DataPointValues.Add(new DataPoint(sMNeg, graphLevel));
                    positiveMoment.DataPointValues.Add(new DataPoint(sMPos, graphLevel));

                    // The four steel stresses are each NaN when the flexural result they come from
                    // is null.
                    var cenA = loadsRes.Results.SlsCheck.PositiveFlexural != null
                        ? loadsRes.Results.SlsCheck.PositiveFlexural.SigmaS2
                            .Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem)
                        : double.NaN;
                    var cenB = loadsRes.Results.SlsCheck.PositiveFlexural != null
                        ? loadsRes.Results.SlsCheck.PositiveFlexural.SigmaS1
                            .Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem)
                        : double.NaN;
                    var cenC = loadsRes.Results.SlsCheck.NegativeFlexural != null
                        ? loadsRes.Results.SlsCheck.NegativeFlexural.SigmaS2
                            .Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem)
                        : double.NaN;
                    var cenD = loadsRes.Results.SlsCheck.NegativeFlexural != null
                        ? loadsRes.Results.SlsCheck.NegativeFlexural.SigmaS1
                            .Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem)
                        : double.NaN;

                    // Extremes fold only non-NaN values, so one missing side still counts the
                    // other toward the axis range.
                    if (!double.IsNaN(cenA))
                    {
                        _maxSteel = Math.Max(_maxSteel, cenA);
                    }

                    if (!double.IsNaN(cenD))
                    {
                        _maxSteel = Math.Max(_maxSteel, cenD);
                    }

                    // Math.Max returns NaN when either argument is NaN, so this point is NaN
                    // whenever one of the two sides is missing.
                    var sigmaSPositivXMax = Math.Max(cenD, cenA);

                    if (!double.IsNaN(cenB))
                    {
                        _minSteel = Math.Min(_minSteel, -cenB);
                    }

                    if (!double.IsNaN(cenC))
                    {
                        _minSteel = Math.Min(_minSteel, -cenC);
                    }

                    // The negative steel curve is minus the larger of PositiveFlexural.SigmaS1 and
                    // NegativeFlexural.SigmaS2.
                    var sigmaSNegativMin = -Math.Max(cenB, cenC);
                    positiveSteel.DataPointValues.Add(new DataPoint(sigmaSPositivXMax, graphLevel));
                    negativeSteel.DataPointValues.Add(new DataPoint(sigmaSNegativMin, graphLevel));


                    // Concrete: the positive-flexure stress is plotted positive and the
                    // negative-flexure stress negated.
                    var cecmin = loadsRes.Results.SlsCheck.PositiveFlexural != null
                        ? loadsRes.Results.SlsCheck.PositiveFlexural.SigmaC
                            .Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem)
                        : double.NaN;
                    var cecmax = loadsRes.Results.SlsCheck.NegativeFlexural != null
                        ? loadsRes.Results.SlsCheck.NegativeFlexural.SigmaC
                            .Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem)
                        : double.NaN;

                    // As with steel, NaN values are plotted but left out of the extremes.
                    if (!double.IsNaN(cecmin))
                    {
                        _maxConcrete = Math.Max(_maxConcrete, cecmin);
                    }

                    if (!double.IsNaN(cecmax))
                    {
                        _minConcrete = Math.Min(_minConcrete, -cecmax);
                    }

                    // Unlike the moment, steel and crack series, the concrete series have no zero
                    // placeholders outside the window.
                    positiveConcrete.DataPointValues.Add(new DataPoint(cecmin, graphLevel));
                    negativeConcrete.DataPointValues.Add(new DataPoint(-cecmax, graphLevel));

                    // Crack opening: Negative.Wk on the positive side, Positive.Wk negated; both
                    // are NaN when CrackResults is null.
                    var cap = loadsRes.Results.SlsCheck.CrackResults != null
                        ? loadsRes.Results.SlsCheck.CrackResults.Negative.Wk.Formater(EnumDataFormat.MilimeterLength)
                            .GetDouble(_projectInfos.UnitSystem)
                        : double.NaN;
                    var can = loadsRes.Results.SlsCheck.CrackResults != null
                        ? -loadsRes.Results.SlsCheck.CrackResults.Positive.Wk.Formater(EnumDataFormat.MilimeterLength)
                            .GetDouble(_projectInfos.UnitSystem)
                        : double.NaN;

                    // The crack extremes feed only the crack chart's bounds.
                    if (!double.IsNaN(cap))
                    {
                        _maxCrack = Math.Max(_maxCrack, cap);
                    }

                    if (!double.IsNaN(can))
                    {
                        _minCrack = Math.Min(_minCrack, can);
                    }

                    positiveCrackOpenning.DataPointValues.Add(new DataPoint(cap, graphLevel));
                    negativeCrackOpenning.DataPointValues.Add(new DataPoint(can, graphLevel));
                }


                // Moment series are always added, whatever showOnlyBending says.
                AllowableMomentChart.SeriesCollection.Add(positiveMoment);
                AllowableMomentChart.SeriesCollection.Add(negativeMoment);


                // Only the phase-graph mode passes false and shows the stress and crack curves per
                // phase.
                if (!showOnlyBending)
                {
                    SteelStressCheckChart.SeriesCollection.Add(positiveSteel);
                    SteelStressCheckChart.SeriesCollection.Add(negativeSteel);
                    ConcreteStressCheckChart.SeriesCollection.Add(positiveConcrete);
                    ConcreteStressCheckChart.SeriesCollection.Add(negativeConcrete);
                    CrackOpeningCheckChart.SeriesCollection.Add(positiveCrackOpenning);
                    CrackOpeningCheckChart.SeriesCollection.Add(negativeCrackOpenning);
                }
            }
        }

        /// <summary>
        /// Draws two dashed black vertical lines at plus and minus the allowed concrete stress.
        /// They are kept out of the table and span the first to the last load level of the first
        /// phase result.
        /// </summary>
        private void AddMaxConcreteSeries(List<IPhaseResult> resultsMod2)
        {
            var minimalSerie = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                LineStyle = LineStyle.Dash,
                Color = Colors.Black,
                ShowInTable = false
            };
            var maximalSerie = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                LineStyle = LineStyle.Dash,
                Color = Colors.Black,
                ShowInTable = false
            };

            // Relies on ReloadResults having checked that Module2Results[0] has at least one load
            // result.
            var levelMin = resultsMod2[0].LoadResults[0].Loads.Level;
            var levelMax = resultsMod2[0].LoadResults[resultsMod2[0].LoadResults.Count - 1].Loads.Level;

            var concreteStress = _project.WallMaterial.ConcreteDesignParameters.SlsSigmaMaxAllowed.Value;

            // Each line is two points at the same stress; for example, 15 MPa gives (15, first
            // level) to (15, last level).
            minimalSerie.DataPointValues.Add(new DataPoint(
                concreteStress.Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem),
                levelMin.Formater(EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem)));

            minimalSerie.DataPointValues.Add(new DataPoint(
                concreteStress.Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem),
                levelMax.Formater(EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem)));

            // The second line mirrors the first on the negative side.
            maximalSerie.DataPointValues.Add(new DataPoint(
                -concreteStress.Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem),
                levelMin.Formater(EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem)));

            maximalSerie.DataPointValues.Add(new DataPoint(
                -concreteStress.Formater(EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem),
                levelMax.Formater(EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem)));

            // Added before any data series, so the limit lines come first in the collection.
            ConcreteStressCheckChart.SeriesCollection.Add(minimalSerie);
            ConcreteStressCheckChart.SeriesCollection.Add(maximalSerie);
        }

        /// <summary>
        /// Draws the steel stress limits as stepped dashed lines from the envelope's SigmaSlsZones
        /// and returns their extremes. SigmaSlsRight is plotted positive and SigmaSlsLeft negated.
        /// For zones at 0 m (right 300, left 250) and -5 m (right 200, left 150), the right line
        /// runs (300,0),(300,-5),(200,-5), and the outs are max 300 and min -250.
        /// </summary>
        private void AddMaxSteelSeries(IEnvelope envelope, List<IPhaseResult> resultsMod2,
            out double maxSteel, out double minSteel)
        {
            var minimalSerie = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                LineStyle = LineStyle.Dash,
                Color = Colors.Black,
                ShowInTable = false
            };
            var maximalSerie = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                LineStyle = LineStyle.Dash,
                Color = Colors.Black,
                ShowInTable = false
            };

            // The last load level of the first phase result is where the final zone's step can be
            // extended.
            var levelMin = resultsMod2[0].LoadResults[0].Loads.Level;
            var levelMax = resultsMod2[0].LoadResults[resultsMod2[0].LoadResults.Count - 1].Loads.Level;
            // Both outs start at 0, so the returned range always includes 0; with no zones they
            // stay 0 and both series are added empty.
            maxSteel = 0;
            minSteel = 0;
            // The first zone opens both lines at its own level.
            if (envelope.SigmaSlsZones.Count > 0)
            {
                maximalSerie.DataPointValues.Add(new DataPoint(
                    -envelope.SigmaSlsZones[0].SigmaSlsLeft.Formater(EnumDataFormat.MegaPascalPressure)
                        .GetDouble(_projectInfos.UnitSystem),
                    envelope.SigmaSlsZones[0].Level.Formater(EnumDataFormat.MeterLength)
                        .GetDouble(_projectInfos.UnitSystem)));

                minimalSerie.DataPointValues.Add(new DataPoint(
                    envelope.SigmaSlsZones[0].SigmaSlsRight.Formater(EnumDataFormat.MegaPascalPressure)
                        .GetDouble(_projectInfos.UnitSystem),
                    envelope.SigmaSlsZones[0].Level.Formater(EnumDataFormat.MeterLength)
                        .GetDouble(_projectInfos.UnitSystem)));
                maxSteel = Math.Max(maxSteel,
                    envelope.SigmaSlsZones[0].SigmaSlsRight.Formater(EnumDataFormat.MegaPascalPressure)
                        .GetDouble(_projectInfos.UnitSystem));
                minSteel = Math.Min(minSteel,
                    -envelope.SigmaSlsZones[0].SigmaSlsLeft.Formater(EnumDataFormat.MegaPascalPressure)
                        .GetDouble(_projectInfos.UnitSystem));
                // For each later zone, the previous zone's value is placed at this zone's level,
                // then this zone's value at the same level, which draws a horizontal step.
                for (var z = 1; z < envelope.SigmaSlsZones.Count; z++)
                {
                    // Left values are negated, so the left line sits on the negative X side.
                    maximalSerie.DataPointValues.Add(new DataPoint(
                        -envelope.SigmaSlsZones[z - 1].SigmaSlsLeft.Formater(EnumDataFormat.MegaPascalPressure)
                            .GetDouble(_projectInfos.UnitSystem),
                        envelope.SigmaSlsZones[z].Level.Formater(EnumDataFormat.MeterLength)
                            .GetDouble(_projectInfos.UnitSystem)));

                    minimalSerie.DataPointValues.Add(new DataPoint(
                        envelope.SigmaSlsZones[z - 1].SigmaSlsRight.Formater(EnumDataFormat.MegaPascalPressure)
                            .GetDouble(_projectInfos.UnitSystem),
                        envelope.SigmaSlsZones[z].Level.Formater(EnumDataFormat.MeterLength)
                            .GetDouble(_projectInfos.UnitSystem)));
                    // Second point of the step: the new zone's value at the shared level.
                    maximalSerie.DataPointValues.Add(new DataPoint(
                        -envelope.SigmaSlsZones[z].SigmaSlsLeft.Formater(EnumDataFormat.MegaPascalPressure)
                            .GetDouble(_projectInfos.UnitSystem),
                        envelope.SigmaSlsZones[z].Level.Formater(EnumDataFormat.MeterLength)
                            .GetDouble(_projectInfos.UnitSystem)));

                    minimalSerie.DataPointValues.Add(new DataPoint(
                        envelope.SigmaSlsZones[z].SigmaSlsRight.Formater(EnumDataFormat.MegaPascalPressure)
                            .GetDouble(_projectInfos.UnitSystem),
                        envelope.SigmaSlsZones[z].Level.Formater(EnumDataFormat.MeterLength)
                            .GetDouble(_projectInfos.UnitSystem)));
                    maxSteel = Math.Max(maxSteel,
                        envelope.SigmaSlsZones[z].SigmaSlsRight.Formater(EnumDataFormat.MegaPascalPressure)
                            .GetDouble(_projectInfos.UnitSystem));
                    minSteel = Math.Min(minSteel,
                        -envelope.SigmaSlsZones[z].SigmaSlsLeft.Formater(EnumDataFormat.MegaPascalPressure)
                            .GetDouble(_projectInfos.UnitSystem));
                }

                // When the last load level lies below the last zone's level, both lines extend to
                // it at the last zone's values.
                if (levelMax < envelope.SigmaSlsZones[envelope.SigmaSlsZones.Count - 1].Level)
                {
                    maximalSerie.DataPointValues.Add(new DataPoint(
                        -envelope.SigmaSlsZones[envelope.SigmaSlsZones.Count - 1].SigmaSlsLeft
                            .Formater(EnumDataFormat.MegaPascalPressure)
                            .GetDouble(_projectInfos.UnitSystem),
                        levelMax.Formater(EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem)));

                    minimalSerie.DataPointValues.Add(new DataPoint(
                        envelope.SigmaSlsZones[envelope.SigmaSlsZones.Count - 1].SigmaSlsRight
                            .Formater(EnumDataFormat.MegaPascalPressure)
                            .GetDouble(_projectInfos.UnitSystem),
                        levelMax.Formater(EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem)));
                }
            }

            // Series are added even when empty, so the chart always gets the same two limit
            // entries.
            SteelStressCheckChart.SeriesCollection.Add(minimalSerie);
            SteelStressCheckChart.SeriesCollection.Add(maximalSerie);
        }

        /// <summary>
        /// Crack output is shown only for the Permanent situation when the project flag is also on.
        /// </summary>
        public bool IsCrackOpeningVisible
        {
            get { return Situation == EnumSlsSituation.Permanent && EnableCrackOpening; }
        }

        /// <summary>
        /// The crack toggle is offered for the Permanent situation whether or not it is enabled.
        /// </summary>
        public bool IsCrackOpeningOptionVisible
        {
            get { return Situation == EnumSlsSituation.Permanent; }
        }

        /// <summary>
        /// The base call comes first so that _context is populated before the envelope handler
        /// receives it.
        /// </summary>
        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);
            EnvelopeSelectionHandler.SetDatas(_context);
        }

        /// <summary>
        /// Only the envelope handler is updated; the charts are redrawn by ReloadResults.
        /// </summary>
        public override void Update()
        {
            EnvelopeSelectionHandler.Update();
        }

        /// <summary>
        /// Refreshes the handler and titles, then raises the situation-dependent properties,
        /// because they follow the selected envelope and cannot notify on their own.
        /// </summary>
        public override void Refresh()
        {
            EnvelopeSelectionHandler.Refresh();
            UpdateChartsTitle();

            // Situation is computed from the selected envelope, so its dependents are raised
            // together here.
            RaisePropertyChanged(nameof(Situation));
            RaisePropertyChanged(nameof(SituationLocalizedText));

            RaisePropertyChanged(nameof(IsCrackOpeningVisible));
            RaisePropertyChanged(nameof(EnableCrackOpening));
            RaisePropertyChanged(nameof(IsCrackOpeningOptionVisible));
            // The base refresh runs last, after this view model's own notifications.
            base.Refresh();
        }
    }
}
