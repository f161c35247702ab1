/*
 * Builds the results screen for a rectangular reinforcement cage: a cage drawing plus two graphs
 * of steel area against depth Z, one longitudinal and one transversal. Refresh rebuilds the
 * drawing, and ReloadResults rebuilds the graphs. ReloadResults clears both series collections,
 * checks the licence and the cage state, and plots the practical steel diagrams. For each envelope
 * it then adds either per-phase series (GeneratePhaseGraphs) or one series set for all phases,
 * draws dashed level lines, and finally sets the axis bounds. The extreme fields (_minLong,
 * _maxTrans, _globalZMin and the rest) are reset at the start of ReloadResults, widened by every
 * plotting step including GeneratePhaseGraphs, and read at the end to size both graphs.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using OxyPlot;
using Providers.DataFormater;
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using DalveNo.DiagramManager;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.Licence;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using Unity;
using static Common.Utils;

namespace ViewModels.ViewModel.Cage
{
    /// <summary>
    ///     Class for displaying main results
    /// </summary>
    public sealed class CageResultViewModel : AbstractCageResultViewModel, ICageResultViewModel
    {
        /// <summary>
        /// Backing field of CageResultDisplayType; switching it to ElevationView starts a graph
        /// reload.
        /// </summary>
        private CageResultDisplayTypeEnum _cageResultDisplayType;
        /// <summary>
        /// Rebuilt by SetScale on every RefreshDrawing and handed to the drawing service.
        /// </summary>
        private IScalingParameters _modelScale;


        // main parameters
        // needed for Graph Rendering
        private double _maxLong;

        /// <summary>
        /// Left-side longitudinal areas are plotted as negative x values, so this holds the most
        /// negative value on the longitudinal axis. It is reset to double.MaxValue at each reload
        /// so the first Math.Min replaces it.
        /// </summary>
        private double _minLong;

        /// <summary>
        /// Range of the transversal x axis; the personalized-level lines on the transversal graph
        /// also run between _minTrans and _maxTrans.
        /// </summary>
        private double _maxTrans;
        private double _minTrans;

        /// <summary>
        /// Vertical range shared by both graphs, in display length units. It starts as NaN at each
        /// reload and is widened by ref calls to the graph services and by GeneratePhaseGraphs.
        /// </summary>
        private double _globalZMin;
        private double _globalZMax;
        /// <summary>
        /// Overwritten for each envelope that has results, so after the loop these hold the last
        /// such envelope's values; otherwise they stay NaN. They are shown as the graphs'
        /// ComplementaryValue.
        /// </summary>
        private double _minRequiredAsTrans;
        private double _minRequiredAsLong;

        /// <summary>
        /// Practical longitudinal diagram for the left side, as (level, area) pairs.
        /// GeneratePhaseGraphs compares required left sections against it to mark errors.
        /// </summary>
        private List<Tuple<Length, Area>> _asDiagramLeft;

        /// <summary>
        /// Practical longitudinal diagram for the right side, plotted on positive x and used for
        /// the right-side error checks.
        /// </summary>
        private List<Tuple<Length, Area>> _asDiagramRight;

        /// <summary>
        /// Practical transversal diagram, used for the transversal series and the transversal error
        /// check.
        /// </summary>
        private List<Tuple<Length, Area>> _asDiagramTrans;

        /// <summary>
        ///     Default constructor (Design ViewModel)
        /// </summary>
        public CageResultViewModel() : base(IsInDesignModeStatic
            ? ServiceLocator.Current.GetInstance<IScageFile>()
            : null)
        {
            // Outside the designer this constructor always throws, so runtime instances come from
            // the injection constructor.
            if (!IsInDesignMode) throw new Exception("Design constructor only");

            var project = ServiceLocator.Current.GetInstance<IScageProject>();

            // Both graphs are resolved from the service locator instead of being injected.
            TransversalGraph = ServiceLocator.Current.GetInstance<IGraphWithTableViewModel>();
            LongitudinalGraph = ServiceLocator.Current.GetInstance<IGraphWithTableViewModel>();
        }

        /// <summary>
        ///     Dependeny injection constructor
        /// </summary>
        [InjectionConstructor]
        public CageResultViewModel(IGraphWithTableViewModel asLong, IGraphWithTableViewModel asTrans,
            IScageFile scageFile)
            : base(scageFile)
        {
            // Both graphs are set to plot only, with no table, and tooltips label x as the steel
            // area and y as Z.
            LongitudinalGraph = asLong;
            LongitudinalGraph.PopulateTable = false;
            LongitudinalGraph.GraphXTooltipDataLabel = "As,long:";
            LongitudinalGraph.GraphYTooltipDataLabel = "Z:";
            TransversalGraph = asTrans;
            TransversalGraph.PopulateTable = false;
            TransversalGraph.GraphXTooltipDataLabel = "As,trans:";
            TransversalGraph.GraphYTooltipDataLabel = "Z:";
            // Graph click handler: only the clicked point's Y is used. It is read as meters in the
            // Metric system and as feet otherwise, matching the units the Z axis is plotted in,
            // and sent as a GraphicalClickMessage through the messenger.
            SelectLevel = (point, p, i) =>
            {
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new GraphicalClickMessage(
                    _projectInfos.UnitSystem == EnumUnitSystem.Metric
                        ? Length.FromMeters(point.Y)
                        : Length.FromFeet(point.Y)));
            };
        }

        /// <summary>
        ///     Set the type of result displayed: envelope or steel section
        /// </summary>
        public CageResultDisplayTypeEnum CageResultDisplayType
        {
            // Getter returns the stored display type unchanged.
            get => _cageResultDisplayType;
            // The setter always refreshes the drawing and notifications; it reloads the graphs
            // only for ElevationView.
            set
            {
                _cageResultDisplayType = value;
                // The reload runs on a thread-pool task and is not awaited, so Refresh below runs
                // before the graphs are rebuilt; ReloadResults calls base.Refresh itself when it
                // completes.
                if (_cageResultDisplayType == CageResultDisplayTypeEnum.ElevationView)
                    Task.Run(() => ReloadResults());
                Refresh();
            }
        }


        /// <summary>
        ///     True if the envelope type is set to Steel Sections
        /// </summary>
        public bool ShowSteelSections =>
            CageResultDisplayType == CageResultDisplayTypeEnum.SteelSection;

        /// <summary>
        /// Click callback for the graphs; the injection constructor sets it to publish the clicked
        /// Z level.
        /// </summary>
        public Action<System.Windows.Point, DataPoint, int> SelectLevel { get; set; }


        /// <summary>
        ///     Overriden Refresh method
        /// </summary>
        public override void Refresh()
        {
            // Base refresh runs first, then the drawing is rebuilt, then the view is told that the
            // display-type properties may have changed.
            base.Refresh();
            RefreshDrawing();
            RaisePropertyChanged(nameof(ShowSteelSections));
            RaisePropertyChanged(nameof(CageResultDisplayType));
        }

        /// <summary>
        /// Recomputes the scale before handing the model to a freshly resolved drawing service.
        /// </summary>
        private void RefreshDrawing()
        {
            // Must run before SetModel, which receives _modelScale.
            SetScale();
            DrawingService = ServiceLocator.Current.GetInstance<IDrawingService<IRectangularCage, IScageProject>>();
            DrawingService.SetModel(_project.Cage, _project, _modelScale, _projectInfos);
            RaisePropertyChanged(nameof(DrawingService));
        }

        /// <summary>
        /// Shortcut to the current cage's properties, read on every access.
        /// </summary>
        private ICageProperties _cageProperties => _project.Cage.CageProperties;

        /// <summary>
        /// Derives the drawing scale from the current cage height.
        /// </summary>
        private void SetScale()
        {
            // XScale is left as NaN and YScale is the cage height in meters plus 2, so a 12 m cage
            // gives YScale 14. The margin is 0.05.
            _modelScale = new ScalingParameters
            {
                XScale = double.NaN,
                YScale = _project.Cage.GetHeight().Meters + 2,
                ScalingMargin = 0.05
            };
        }

        /// <summary>
        /// Replaced on every RefreshDrawing; the PropertyChanged raised there makes the view bind
        /// to the new instance.
        /// </summary>
        public IDrawingService<IRectangularCage, IScageProject> DrawingService { get; private set; }

        /// <summary>
        ///     Reload all results generated after user interaction
        /// </summary>
        public override async Task ReloadResults()
        {
            // New empty collections come before any early return, so no exit path keeps series
            // from a previous reload.
            LongitudinalGraph.SeriesCollection = new SeriesCollection();
            TransversalGraph.SeriesCollection = new SeriesCollection();

            // Logs in with a null argument and checks IsLoggedScage. Without the licence an error
            // message is sent and the graphs are left empty and unrendered.
            var licenceProvider = ServiceLocator.Current.GetInstance<ILicenceProvider>();
            licenceProvider.LogIn(null);
            if (!licenceProvider.IsLoggedScage)
            {
                ServiceLocator.Current.GetInstance<IMessenger>().Send(UserErrorMessage.NoLicenceErrorMessage);
                return;
            }

            // A changed cage stops the reload here: the loading indicator is hidden and the
            // cleared graphs are not rendered.
            if (_project.Cage.HasChanged)
            {
                GraphReloadingVisibility = Visibility.Hidden;
                RaisePropertyChanged(nameof(GraphReloadingVisibility));
                return;
            }
            
            var st = Stopwatch.StartNew();
            // The validation result only decides whether the practical diagrams are drawn; their
            // areas still feed the axis extremes.
            var isValidated = new ValidatableRectangularCage(_project.Cage, _project, _projectInfos).Validate();
            // Without envelopes or cage results, both graphs are rendered empty and the indicator
            // collapses.
            if (_project?.Phasage?.Envelopes == null || _project.Phasage.Envelopes.Count == 0 || _project.Cage.CageResults == null)
            {
                LongitudinalGraph.Render();
                TransversalGraph.Render();
                GraphReloadingVisibility = Visibility.Collapsed;
                return;
            }

            // The indicator stays visible until the end of the reload.
            GraphReloadingVisibility = Visibility.Visible;




            var allModule2PhaseResults = new List<IPhaseResult>();
            var concrete = new ConcreteDesign(_project.WallMaterial.Concrete,
                _project.WallMaterial.ConcreteDesignParameters);

            // Sentinel starting values, so the first Math.Max or Math.Min with real data replaces
            // them.
            _maxLong = double.MinValue;
            _minLong = double.MaxValue;
            _maxTrans = double.MinValue;
            _minTrans = double.MaxValue;


            // Z range and minimum requirements start as NaN instead of sentinels, marking that no
            // value has been seen yet.
            _globalZMin = double.NaN;
            _globalZMax = double.NaN;

            _minRequiredAsTrans = double.NaN;
            _minRequiredAsLong = double.NaN;

            // Transversal practical diagram: its series is added only when validated, but its
            // areas always set the transversal range. Areas are converted with the
            // square-centimeter format into the project unit system.
            _asDiagramTrans = _project.Cage.CageResults.PracticalSteelSections.TransversalDiagram;
            if (_asDiagramTrans.Count > 0)
            {
                if (isValidated)
                    TransversalGraph.SeriesCollection.Add(
                        GraphGenerationService.GetSeriesFromList(_projectInfos, _asDiagramTrans, false, ref _globalZMin,
                            ref _globalZMax));
                // Example: diagram areas 5 and 12 cm² give _minTrans 5 and _maxTrans 12 in the
                // metric system.
                _asDiagramTrans.ForEach(n => _minTrans =
                    Math.Min(_minTrans, n.Item2.Formater(EnumDataFormat.SquareCentimeterArea)
                        .GetDouble(_projectInfos.UnitSystem)));
                _asDiagramTrans.ForEach(n => _maxTrans =
                    Math.Max(_maxTrans, n.Item2.Formater(EnumDataFormat.SquareCentimeterArea)
                        .GetDouble(_projectInfos.UnitSystem)));
            }

            var fsk = _project.WallMaterial.Steel.Fyk;
            var gammaS = _project.WallMaterial.PartialFactors[EnumUlsSituation.Transient].GammaS;


            // Left and right longitudinal diagrams are also kept in fields, because
            // GeneratePhaseGraphs and the aggregated generators check required areas against them.
            _asDiagramLeft = _project.Cage.CageResults.PracticalSteelSections.LongitudinalDiagramLeft;
            _asDiagramRight = _project.Cage.CageResults.PracticalSteelSections.LongitudinalDiagramRight;

            // Display as long
            if (_asDiagramRight.Count > 0)
            {
                // Right-side areas only raise _maxLong; left-side areas are negated below and only
                // lower _minLong. Example: a left area of 8 cm² becomes -8 and sets _minLong to
                // -8.
                _asDiagramRight.ForEach(n => _maxLong =
                    Math.Max(_maxLong, n.Item2.Formater(EnumDataFormat.SquareCentimeterArea)
                        .GetDouble(_projectInfos.UnitSystem)));
                if (isValidated)
                    LongitudinalGraph.SeriesCollection.Add(GraphGenerationService.GetSeriesFromList(_projectInfos,
                        _asDiagramRight, false, ref _globalZMin, ref _globalZMax));
            }

            if (_asDiagramLeft.Count > 0)
            {
                _asDiagramLeft.ForEach(n => _minLong = Math.Min(_minLong,
                    -n.Item2.Formater(EnumDataFormat.SquareCentimeterArea)
                        .GetDouble(_projectInfos.UnitSystem)));
                if (isValidated)
                    LongitudinalGraph.SeriesCollection.Add(GraphGenerationService.GetSeriesFromList(_projectInfos,
                        _asDiagramLeft, true, ref _globalZMin, ref _globalZMax));
            }

            // Each envelope adds its own series and widens the shared extremes.
            foreach (var e in _project.Phasage.Envelopes)
            {
                // Sentinels kept when the first phase result has no load results.
                var minZ = double.MaxValue;
                var maxZ = double.MinValue;
                // ULS graph results for this envelope. The ShowPhasesGraph flag is passed both to
                // this call and to the branch below.
                var envelopeResult =
                    new RectangularGraphGenerationService(_project, _projectInfos, e, EnumSlsUls.Uls)
                        .GetGraphResults(
                            null, true, _project.Phasage.PhasageParameters.ShowPhasesGraph);
                // Envelopes with no graph result or no phase results add nothing.
                if (envelopeResult != null && e.Module2Results != null && e.Module2Results.Count != 0)
                {
                    // With per-phase graphs each phase gets its own series now. Otherwise the
                    // phase results are collected and plotted together after the loop.
                    if (_project.Phasage.PhasageParameters.ShowPhasesGraph)
                        GeneratePhaseGraphs(e, envelopeResult);
                    else allModule2PhaseResults.AddRange(e.Module2Results);
                    // Steel design uses the partial factors of this envelope's ULS situation.
                    var steel = new SteelDesign(_project.WallMaterial.Steel,
                        _project.WallMaterial.PartialFactors[e.UlsSituation].GammaS, _project.WallMaterial.PartialFactors[e.UlsSituation].AlphaE);
                    var concreteDesign = new ConcreteDesign(_project.WallMaterial.Concrete,
                        _project.WallMaterial.ConcreteDesignParameters);
                    // The last load result's Z is taken as the minimum and the first as the
                    // maximum, which relies on load results running from top to bottom. Example:
                    // first Z 0 m and last Z -15 m give maxZ 0 and minZ -15, or about -49.2 ft
                    // outside the metric system.
                    if (e.Module2Results[0].LoadResults.Count > 0)
                    {
                        minZ = _projectInfos.UnitSystem != EnumUnitSystem.Metric
                            ? Length.FromMeters(e.Module2Results[0].LoadResults[e.Module2Results[0].LoadResults.Count - 1].GetZ()).Feet
                            : e.Module2Results[0].LoadResults[e.Module2Results[0].LoadResults.Count - 1].GetZ();
                        maxZ = _projectInfos.UnitSystem != EnumUnitSystem.Metric
                            ? Length.FromMeters(e.Module2Results[0].LoadResults[0].GetZ()).Feet 
                            : e.Module2Results[0].LoadResults[0].GetZ();
                    }


                    // Adds this envelope's min/max series to both collections, within the Z range
                    // found above.
                    LoadsResultsServiceHelpers.AddAsTransLongMinMax(_project.CalculationParameters.RectangularSectionGeometry, envelopeResult, minZ, maxZ, steel, _projectInfos, concreteDesign, _project.Phasage.PhasageParameters.Dtop, _project.Phasage.PhasageParameters.Dbottom, LongitudinalGraph.SeriesCollection, TransversalGraph.SeriesCollection);

                    // The bounds from the envelope result are merged into the shared extremes, and
                    // the minimum requirements are replaced.
                    _minRequiredAsTrans = envelopeResult.Bounds.MinRequiredAsTrans;
                    _minRequiredAsLong = envelopeResult.Bounds.MinRequiredAsLongBottom;
                    _maxLong = Math.Max(_maxLong, envelopeResult.Bounds.MaxAsLong);
                    _minLong = Math.Min(_minLong, envelopeResult.Bounds.MinAsLong);
                    _maxTrans = Math.Max(_maxTrans, envelopeResult.Bounds.MaxAsTrans);
                    _minTrans = Math.Min(_minTrans, envelopeResult.Bounds.MinAsTrans);
                }
            }

            // Aggregated mode: one generator with no envelope plots all collected phase results.
            // It widens the extremes through ref and compares against the practical diagrams.
            if (!_project.Phasage.PhasageParameters.ShowPhasesGraph)
            {
                var graphGenerationService =
                    new RectangularGraphGenerationService(_project, _projectInfos, null, EnumSlsUls.Uls);
                graphGenerationService.GenerateAsTransModule2(TransversalGraph.SeriesCollection,
                    allModule2PhaseResults, ref _minTrans, ref _maxTrans, ref _globalZMin, ref _globalZMax, isValidated,
                    _asDiagramTrans);
                graphGenerationService.GenerateAsLongModule2(LongitudinalGraph.SeriesCollection, allModule2PhaseResults,
                    ref _minLong, ref _maxLong, ref _globalZMin, ref _globalZMax, isValidated, _asDiagramLeft,
                    _asDiagramRight);
            }

            // lines for personalized Levels
            foreach (var personalizedLevel in _project.Cage.PersonnalizedLevels)
            {
                // Horizontal dashed line at each personalized level, spanning the current x range.
                // It comes after all data has been plotted so the line spans the final range.
                var pl = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 1,
                    LineStyle = LineStyle.Dash,
                    Color = Colors.OrangeRed,
                    Graphlegend = LocalizationProvider.Get("PersonnalizedLevel") ?? "",
                    ShowInTable = false,
                    ShowInLegend = true
                };
                // Both endpoints share the level converted to display length units, so the line is
                // horizontal.
                pl.DataPointValues.Add(new DataPoint(_minTrans,
                    personalizedLevel.Formater(EnumDataFormat.MeterLength)
                        .GetDouble(_projectInfos.UnitSystem)));
                pl.DataPointValues.Add(new DataPoint(_maxTrans,
                    personalizedLevel.Formater(EnumDataFormat.MeterLength)
                        .GetDouble(_projectInfos.UnitSystem)));
                TransversalGraph.SeriesCollection.Add(pl);
                // The same level drawn on the longitudinal graph, spanning the longitudinal range
                // instead.
                var plLong = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 1,
                    LineStyle = LineStyle.Dash,
                    Color = Colors.OrangeRed,
                    Graphlegend = LocalizationProvider.Get("PersonnalizedLevel") ?? "",
                    ShowInTable = false,
                    ShowInLegend = true
                };
                // Endpoints use _minLong and _maxLong, which include the negated left-side areas.
                plLong.DataPointValues.Add(new DataPoint(_minLong,
                    personalizedLevel.Formater(EnumDataFormat.MeterLength)
                        .GetDouble(_projectInfos.UnitSystem)));
                plLong.DataPointValues.Add(new DataPoint(_maxLong,
                    personalizedLevel.Formater(EnumDataFormat.MeterLength)
                        .GetDouble(_projectInfos.UnitSystem)));
                LongitudinalGraph.SeriesCollection.Add(plLong);
            }

            // lines for cage top and bottom
            foreach (var transversalMaximum in _project.Cage.GetTransversalMaximums())
            {
                // Horizontal dashed line at each transversal maximum of the cage, added to the
                // transversal graph.
                var series = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 1,
                    LineStyle = LineStyle.Dash,
                    Color = Colors.DarkBlue,
                    Graphlegend = LocalizationProvider.Get("TopElementLevel") ?? "",
                    ShowInLegend = true
                };
                // Endpoints are taken from the longitudinal range.
                series.DataPointValues.Add(new DataPoint(_minLong,
                    transversalMaximum.Formater(EnumDataFormat.MeterLength)
                        .GetDouble(_projectInfos.UnitSystem)));
                series.DataPointValues.Add(new DataPoint(_maxLong,
                    transversalMaximum.Formater(EnumDataFormat.MeterLength)
                        .GetDouble(_projectInfos.UnitSystem)));
                TransversalGraph.SeriesCollection.Add(series);
            }

            // The same construction for each transversal minimum, in a different color and with
            // its own legend.
            foreach (var transversalMinimum in _project.Cage.GetTransversalMinimums())
            {
                var series = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 1,
                    LineStyle = LineStyle.Dash,
                    Color = Colors.DarkCyan,
                    Graphlegend = LocalizationProvider.Get("BottomElementLevel") ?? "",
                    ShowInLegend = true
                };
                // Endpoints again come from the longitudinal range.
                series.DataPointValues.Add(new DataPoint(_minLong,
                    transversalMinimum.Formater(EnumDataFormat.MeterLength)
                        .GetDouble(_projectInfos.UnitSystem)));
                series.DataPointValues.Add(new DataPoint(_maxLong,
                    transversalMinimum.Formater(EnumDataFormat.MeterLength)
                        .GetDouble(_projectInfos.UnitSystem)));
                TransversalGraph.SeriesCollection.Add(series);
            }

            // calculation is over
            UpdateChartsTitle();
            // Displayed limits are rounded to 2 decimals, and the plotted x range is padded by 5%
            // of the span on each side. Example: _minLong -20 and _maxLong 30 give a span of 50,
            // so the axis runs from -22.5 to 32.5.
            LongitudinalGraph.XMinValue = Math.Round(_minLong, 2);
            LongitudinalGraph.XMaxValue = Math.Round(_maxLong, 2);
            LongitudinalGraph.GraphXMaxValue =
                _maxLong + 0.05 * (_maxLong - _minLong);
            LongitudinalGraph.GraphXMinValue =
                _minLong - 0.05 * (_maxLong - _minLong);
            // Z is padded by 2.5% of its span. Example: Z from -15 to 0 gives an axis from -15.375
            // to 0.375. A NaN Z bound carries through to NaN here.
            LongitudinalGraph.GraphYMaxValue = _globalZMax + 0.025 * (_globalZMax - _globalZMin);
            LongitudinalGraph.GraphYMinValue = _globalZMin - 0.025 * (_globalZMax - _globalZMin);
            // Shown with the same unit as the x axis (see UpdateChartsTitle); NaN when no envelope
            // set it.
            LongitudinalGraph.ComplementaryValue = Math.Round(_minRequiredAsLong, 2);
            TransversalGraph.XMinValue = Math.Round(_minTrans, 2);
            TransversalGraph.XMaxValue = Math.Round(_maxTrans, 2);
            // The upper transversal bound uses the larger of the maximum area and the minimum
            // requirement, so the requirement stays in view. Example: _minTrans 2, _maxTrans 6 and
            // a requirement of 8 give a span of 6 and an axis from 1.7 to 8.3. Math.Max returns
            // NaN when the requirement is still NaN.
            TransversalGraph.GraphXMaxValue =
                Math.Max(_minRequiredAsTrans, _maxTrans) + 0.05 *
                (Math.Max(_minRequiredAsTrans, _maxTrans) - _minTrans);
            TransversalGraph.GraphXMinValue = _minTrans - 0.05 *
                                              (Math.Max(_minRequiredAsTrans, _maxTrans) - _minTrans);
            TransversalGraph.GraphYMaxValue = _globalZMax + 0.025 * (_globalZMax - _globalZMin);
            TransversalGraph.GraphYMinValue = _globalZMin - 0.025 * (_globalZMax - _globalZMin);
            TransversalGraph.ComplementaryValue = Math.Round(_minRequiredAsTrans, 2);
            // Rendering happens only after every series and bound is set.
            LongitudinalGraph.Render();
            TransversalGraph.Render();

            // Hides the indicator and runs the base refresh, because the not-awaited call from the
            // display-type setter refreshed before the graphs existed.
            GraphReloadingVisibility = Visibility.Hidden;
            base.Refresh();
        }

        /// <summary>
        /// For each phase result it builds ten series with one point per load result. Eight go to
        /// the longitudinal graph and two to the transversal graph. It needs the _asDiagram fields
        /// set first, and it widens the shared extremes and Z range.
        /// </summary>
        private void GeneratePhaseGraphs(IEnvelope envelope, EnvelopeGraphResult envelopeResult)
        {
            foreach (var result in envelope.Module2Results)
            {
                // Thick red series hold real points only where a required area is in error. The
                // NaN points added elsewhere break the line, so only the failing stretches show.
                var asLongOver = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 3,
                    Color = Colors.Red,
                    ShowInTable = false,
                    Graphlegend = LocalizationProvider.Get("AsLongInError") ?? "",
                    ShowInLegend = true
                };
                var asTransOver = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 3,
                    Color = Colors.Red,
                    ShowInTable = false,
                    Graphlegend = LocalizationProvider.Get("AsLongInError") ?? ""
                };
                var asUntestedLongOver = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 3,
                    Color = Colors.Red,
                    ShowInTable = false,
                    Graphlegend = LocalizationProvider.Get("AsLongInError") ?? ""
                };
                var AsUntestedTransOver = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 3,
                    Color = Colors.Red,
                    ShowInTable = false,
                    Graphlegend = LocalizationProvider.Get("AsLongInError") ?? ""
                };
                var asTransOverLim = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 3,
                    Color = Colors.Red,
                    ShowInTable = false,
                    Graphlegend = LocalizationProvider.Get("AsTransInError") ?? "",
                    ShowInLegend = true
                };
                // Dashed black series plot the full required-area curves for ULS and SLS, with
                // left sides negated.
                var asLong = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 1,
                    LineStyle = LineStyle.Dash,
                    Dashes = new[] { 5d },
                    Color = Colors.Black,
                    Graphlegend = LocalizationProvider.Get("AsLong") ?? "",
                    ShowInLegend = true
                };
                var asUntestedLong = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 1,
                    LineStyle = LineStyle.Dash,
                    Dashes = new[] { 5d },
                    Color = Colors.Black
                };
                var asLongSls = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 1,
                    LineStyle = LineStyle.Dash,
                    Dashes = new[] { 5d },
                    Color = Colors.Black
                };
                var asUntestedLongSls = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 1,
                    LineStyle = LineStyle.Dash,
                    Dashes = new[] { 5d },
                    Color = Colors.Black
                };
                var asTrans = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 1,
                    LineStyle = LineStyle.Dash,
                    Dashes = new[] { 5d },
                    Color = Colors.Black,
                    Graphlegend = LocalizationProvider.Get("AsTrans") ?? "",
                    ShowInLegend = true
                };
                // One point per load result is added to every series, so all ten stay aligned by
                // index.
                for (var i = 0; i < result.LoadResults.Count; i++)
                {
                    var levelResult = result.LoadResults[i];
                    // The level in meters feeds IsAsInError; the same level in display units is
                    // the plotted Y.
                    var l = levelResult.Loads.Level.Meters;
                    var l1 = levelResult.Loads.Level
                        .Formater(EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem);
                    // A NaN level is kept out of the Z range but is still plotted.
                    if (!double.IsNaN(l1))
                    {
                        _globalZMin = NoNaNMin(_globalZMin, l1);
                        _globalZMax = NoNaNMax(_globalZMax, l1);
                    }

                    // NaN areas are skipped for the extremes but still plotted, which leaves gaps
                    // in the curves.
                    if (!double.IsNaN(levelResult.RequiredSteelSectionsUls.AsRight.Section
                            .Formater(EnumDataFormat.SquareCentimeterArea)
                            .GetDouble(_projectInfos.UnitSystem)))
                    {
                        _maxLong = Math.Max(_maxLong,
                            levelResult.RequiredSteelSectionsUls.AsRight.Section
                                .Formater(EnumDataFormat.SquareCentimeterArea)
                                .GetDouble(_projectInfos.UnitSystem));
                    }

                    if (!double.IsNaN(levelResult.RequiredSteelSectionsUls.AsLeft.Section
                            .Formater(EnumDataFormat.SquareCentimeterArea)
                            .GetDouble(_projectInfos.UnitSystem)))
                    {
                        _minLong = Math.Min(_minLong,
                            -levelResult.RequiredSteelSectionsUls.AsLeft.Section
                                .Formater(EnumDataFormat.SquareCentimeterArea)
                                .GetDouble(_projectInfos.UnitSystem));
                    }

                    // Right-side areas are plotted as positive x and left-side areas as negative
                    // x, for both ULS and SLS.
                    asLong.DataPointValues.Add(new DataPoint(
                        levelResult.RequiredSteelSectionsUls.AsRight.Section
                            .Formater(EnumDataFormat.SquareCentimeterArea)
                            .GetDouble(_projectInfos.UnitSystem),
                        l1));
                    asUntestedLong.DataPointValues.Add(new DataPoint(
                        -(levelResult.RequiredSteelSectionsUls.AsLeft.Section
                            .Formater(EnumDataFormat.SquareCentimeterArea)
                            .GetDouble(_projectInfos.UnitSystem)),
                        l1));
                    // SLS requirements widen the longitudinal range too, so both limit states fit
                    // on the axis.
                    if (!double.IsNaN(levelResult.RequiredSteelSectionsSls.AsRight.Section
                            .Formater(EnumDataFormat.SquareCentimeterArea)
                            .GetDouble(_projectInfos.UnitSystem)))
                    {
                        _maxLong = Math.Max(_maxLong,
                            levelResult.RequiredSteelSectionsSls.AsRight.Section
                                .Formater(EnumDataFormat.SquareCentimeterArea)
                                .GetDouble(_projectInfos.UnitSystem));
                    }

                    if (!double.IsNaN(levelResult.RequiredSteelSectionsSls.AsLeft.Section
                            .Formater(EnumDataFormat.SquareCentimeterArea)
                            .GetDouble(_projectInfos.UnitSystem)))
                    {
                        _minLong = Math.Min(_minLong,
                            -levelResult.RequiredSteelSectionsSls.AsLeft.Section
                                .Formater(EnumDataFormat.SquareCentimeterArea)
                                .GetDouble(_projectInfos.UnitSystem));
                    }

                    asLongSls.DataPointValues.Add(new DataPoint(
                        levelResult.RequiredSteelSectionsSls.AsRight.Section
                            .Formater(EnumDataFormat.SquareCentimeterArea)
                            .GetDouble(_projectInfos.UnitSystem),
                        l1));
                    asUntestedLongSls.DataPointValues.Add(new DataPoint(
                        -(levelResult.RequiredSteelSectionsSls.AsLeft.Section
                            .Formater(EnumDataFormat.SquareCentimeterArea)
                            .GetDouble(_projectInfos.UnitSystem)),
                        l1));
                    // The ULS transversal requirement widens both ends of the transversal range.
                    if (!double.IsNaN(levelResult.RequiredSteelSectionsUls.AsTrans.Section
                            .Formater(EnumDataFormat.SquareCentimeterArea)
                            .GetDouble(_projectInfos.UnitSystem)))
                    {
                        _maxTrans = Math.Max(_maxTrans,
                            levelResult.RequiredSteelSectionsUls.AsTrans.Section
                                .Formater(EnumDataFormat.SquareCentimeterArea)
                                .GetDouble(_projectInfos.UnitSystem));
                        _minTrans = Math.Min(_minTrans,
                            levelResult.RequiredSteelSectionsUls.AsTrans.Section
                                .Formater(EnumDataFormat.SquareCentimeterArea)
                                .GetDouble(_projectInfos.UnitSystem));
                    }

                    asTrans.DataPointValues.Add(new DataPoint(
                        levelResult.RequiredSteelSectionsUls.AsTrans.Section
                            .Formater(EnumDataFormat.SquareCentimeterArea)
                            .GetDouble(_projectInfos.UnitSystem),
                        l1));

                    // Each required area in cm² is checked against the matching practical diagram
                    // at this level; a point is added on error and a NaN gap otherwise.
                    if (RectangularGraphGenerationService.IsAsInError(_asDiagramLeft,
                            levelResult.RequiredSteelSectionsUls.AsLeft.Section.SquareCentimeters, l))
                        asUntestedLongOver.DataPointValues.Add(new DataPoint(
                            -(levelResult.RequiredSteelSectionsUls.AsLeft.Section
                                .Formater(EnumDataFormat.SquareCentimeterArea)
                                .GetDouble(_projectInfos.UnitSystem)),
                            l1));
                    else
                        asUntestedLongOver.DataPointValues.Add(new DataPoint(double.NaN, double.NaN));

                    if (RectangularGraphGenerationService.IsAsInError(_asDiagramRight,
                            levelResult.RequiredSteelSectionsUls.AsRight.Section.SquareCentimeters, l))
                        asLongOver.DataPointValues.Add(new DataPoint(
                            levelResult.RequiredSteelSectionsUls.AsRight.Section
                                .Formater(EnumDataFormat.SquareCentimeterArea)
                                .GetDouble(_projectInfos.UnitSystem),
                            l1));
                    else
                        asLongOver.DataPointValues.Add(new DataPoint(double.NaN, double.NaN));

                    // The SLS left and right requirements are checked against the same practical
                    // diagrams as the ULS ones.
                    if (RectangularGraphGenerationService.IsAsInError(_asDiagramLeft,
                            levelResult.RequiredSteelSectionsSls.AsLeft.Section.SquareCentimeters, l))
                        AsUntestedTransOver.DataPointValues.Add(new DataPoint(
                            -(levelResult.RequiredSteelSectionsSls.AsLeft.Section
                                .Formater(EnumDataFormat.SquareCentimeterArea)
                                .GetDouble(_projectInfos.UnitSystem)),
                            l1));
                    else
                        AsUntestedTransOver.DataPointValues.Add(new DataPoint(double.NaN, double.NaN));

                    if (RectangularGraphGenerationService.IsAsInError(_asDiagramRight,
                            levelResult.RequiredSteelSectionsSls.AsRight.Section.SquareCentimeters, l))
                        asTransOver.DataPointValues.Add(new DataPoint(
                            levelResult.RequiredSteelSectionsSls.AsRight.Section
                                .Formater(EnumDataFormat.SquareCentimeterArea)
                                .GetDouble(_projectInfos.UnitSystem),
                            l1));
                    else
                        asTransOver.DataPointValues.Add(new DataPoint(double.NaN, double.NaN));

                    // The ULS transversal requirement is checked against the practical transversal
                    // diagram.
                    if (RectangularGraphGenerationService.IsAsInError(_asDiagramTrans,
                            levelResult.RequiredSteelSectionsUls.AsTrans.Section.SquareCentimeters, l))
                        asTransOverLim.DataPointValues.Add(new DataPoint(
                            levelResult.RequiredSteelSectionsUls.AsTrans.Section
                                .Formater(EnumDataFormat.SquareCentimeterArea)
                                .GetDouble(_projectInfos.UnitSystem),
                            l1));
                    else
                        asTransOverLim.DataPointValues.Add(new DataPoint(double.NaN, double.NaN));
                }

                // The curves are added before the error overlays, so the red stretches are added
                // after the dashed curves they cover.
                LongitudinalGraph.SeriesCollection.Add(asLong);
                LongitudinalGraph.SeriesCollection.Add(asUntestedLong);
                LongitudinalGraph.SeriesCollection.Add(asLongSls);
                LongitudinalGraph.SeriesCollection.Add(asUntestedLongSls);
                LongitudinalGraph.SeriesCollection.Add(asUntestedLongOver);
                LongitudinalGraph.SeriesCollection.Add(asLongOver);
                LongitudinalGraph.SeriesCollection.Add(AsUntestedTransOver);
                LongitudinalGraph.SeriesCollection.Add(asTransOver);
                TransversalGraph.SeriesCollection.Add(asTrans);
                TransversalGraph.SeriesCollection.Add(asTransOverLim);
            }
        }


        /// <summary>
        /// Sets axis titles, units and legends. The longitudinal axis is area per cage, and the
        /// transversal axis is area per length per cage, in the project's unit system.
        /// </summary>
        private void UpdateChartsTitle()
        {
            LongitudinalGraph.GraphXTitle = LocalizationProvider.Get("EnumGraph_Longitudinal") + " [" +
                                            DataFormatToStringConverter.Convert(EnumDataFormat.SquareCentimeterArea,
                                                _projectInfos.UnitSystem) + "/" +
                                            LocalizationProvider.Get("Cage_") +
                                            "]";
            LongitudinalGraph.XUnit =
                DataFormatToStringConverter.Convert(EnumDataFormat.SquareCentimeterArea,
                    _projectInfos.UnitSystem) + "/" + LocalizationProvider.Get("Cage_");
            // The complementary value uses the axis unit, since it is a value on the same x axis.
            LongitudinalGraph.ComplementaryValueUnit = LongitudinalGraph.XUnit;
            LongitudinalGraph.LeftLegend = _project.Phasage.PhasageParameters.LeftLegendOfGraph;
            LongitudinalGraph.RightLegend = _project.Phasage.PhasageParameters.RightLegendOfGraph;
            TransversalGraph.GraphXTitle = LocalizationProvider.Get("EnumGraph_Transversal") + " [" +
                                           DataFormatToStringConverter.Convert(EnumDataFormat.SquareCentimeterArea,
                                               _projectInfos.UnitSystem) + "/" +
                                            DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength,
                                               _projectInfos.UnitSystem) + "/" +
                                           LocalizationProvider.Get("Cage_") +
                                           "]";
            TransversalGraph.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.SquareCentimeterArea,
                _projectInfos.UnitSystem) + "/" + DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength,
                _projectInfos.UnitSystem) + "/" +
                                     LocalizationProvider.Get("Cage_");
            TransversalGraph.ComplementaryValueUnit = TransversalGraph.XUnit;
            // The transversal graph hides its minimum marker and its left and right legends,
            // although the legend texts are still assigned.
            TransversalGraph.ShowMinOnGraph = false;
            TransversalGraph.LeftLegend = _project.Phasage.PhasageParameters.LeftLegendOfGraph;
            TransversalGraph.RightLegend = _project.Phasage.PhasageParameters.RightLegendOfGraph;
            TransversalGraph.ShowLeftAndRightLegend = false;
        }

        #region Graph

        /// <summary>
        ///     ViewModel for transversal result graph
        /// </summary>
        public IGraphWithTableViewModel TransversalGraph { get; }

        /// <summary>
        ///     ViewModel for longitudinal result graph
        /// </summary>
        public IGraphWithTableViewModel LongitudinalGraph { get; }

        #endregion
    }
}
