/*
 * Builds chart series and axis bounds for circular load sections, for the serviceability or
 * ultimate limit state chosen at construction. For each phase, AddEnvelopesSeriesGraph turns every
 * load-section result into points: x is a formatted value and y is the section level. It writes
 * them into per-phase slots that AddGraphsForPhases adds, and widens the shared
 * EnvelopeGraphResult.Bounds. AddGraphEnvelope merges all phases of the envelope through
 * BoundaryDiagramService and passes each requested diagram to GenerateEnvelope, which draws
 * positive and negative envelope lines and reports their ranges through setter callbacks.
 * AddLoadSectionsInitialSeriesGraph overlays the input moments as dashed lines, and
 * AddEnvelopeGraphs adds the longitudinal and transversal reinforcement area curves. Mobilisation
 * rates above 100 are copied into red series, with a point at exactly 100 interpolated where the
 * curve crosses that threshold.
 */
using Common;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using OxyPlot;
using Providers.DataFormater;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using DalveNo.DiagramManager;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Localisation;
using SydeNo.Logging;
using SydeNo.ModelUtils;
using ViewModels.Messages;
using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using UnitsNet;

namespace ViewModels.Shared
{
    /// <summary>
    /// Fills the hooks of GraphGenerationService for circular sections. Every method reads the
    /// _project, _projectInfos, _envelope and _typeElsElu fields given to the constructor. Most
    /// methods write into one shared EnvelopeGraphResult, whose Bounds several of them widen in
    /// turn.
    /// </summary>
    public class CircularGraphGenerationService : GraphGenerationService<ICircularLoadsSection>
    {
        /// <summary>
        /// typeElsElu selects SLS or ULS torsors and results in the methods below. Some quantities
        /// ignore it and are always read from one limit state, as noted where they are read.
        /// </summary>
        public CircularGraphGenerationService(IScageProject project, IProjectInfos projectInfos, IEnvelope envelope, EnumSlsUls typeElsElu) : base(project, projectInfos, envelope, typeElsElu)
        {
        }

        /// <summary>
        /// Returns the circular load sections held by the phase; nothing is filtered or sorted
        /// here, so the order is the one the phase stores.
        /// </summary>
        protected override IList<ICircularLoadsSection> GetLoads(IPhase phase)
        {
            return phase.CircularLoadsSection;
        }

        /// <summary>
        /// Adds the practical reinforcement area curves: one series of longitudinal and one of
        /// transversal steel section against level. Both come from the envelope's circular results
        /// rather than from any single phase. Any exception raised after the guards is logged and
        /// swallowed, so series already added stay in results.
        /// </summary>
        public override void AddEnvelopeGraphs(EnvelopeGraphResult results)
        {
            // A null results object is ignored quietly; no bounds are reset and nothing is logged.
            if (results == null)
            {
                return;
            }
            try
            {
                // The null-conditional covers both a missing CircularResults and missing
                // PracticalSteelSections. In either case no series are added and the As bounds
                // keep their previous values.
                if (this._envelope.CircularResults?.PracticalSteelSections == null)
                {
                    return;
                }
                // Each direction gets its own green series. x is the reinforcement area and y the
                // level, the same axis layout as the load charts, where the level runs vertically.
                LineSeries lineSeriesAs = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 2,
                    Color = System.Windows.Media.Colors.Green,
                    Graphlegend = "As",
                    ShowInLegend = true,
                };
                LineSeries lineSeriesAsTrans = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 2,
                    Color = System.Windows.Media.Colors.Green,
                    Graphlegend = "As",
                    ShowInLegend = true,
                };

                // The four As bounds restart at 0 rather than at the first diagram value, so the
                // folded range includes zero. For areas 5 and 12 the longitudinal range ends up 0
                // to 12, given that NoNaNMin and NoNaNMax return the smaller and larger argument.
                results.Bounds.MaxAsLong = 0;
                results.Bounds.MinAsLong = 0;
                results.Bounds.MaxAsTrans = 0;
                results.Bounds.MinAsTrans = 0;

                // Walks the longitudinal diagram in its stored order, so the line joins
                // consecutive entries as the diagram lists them.
                foreach (ICircularSteelSectionSet diagram in this._envelope.CircularResults.PracticalSteelSections.LongitudinalDiagram.Diagram)
                {
                    // Both numbers are read through DataFormater for the project's unit system, so
                    // the same area and level give different numbers in metric and non-metric
                    // projects. Only the area feeds the As bounds; the level does not touch MinZ
                    // or MaxZ.
                    double xValue = Providers.DataFormater.DataFormater.Formater<Area>(diagram.Section, EnumDataFormat.SquareCentimeterArea).GetDouble(this._projectInfos.UnitSystem);
                    double yValue = Providers.DataFormater.DataFormater.Formater<Length>(diagram.Level, EnumDataFormat.MeterLength).GetDouble(this._projectInfos.UnitSystem);

                    results.Bounds.MaxAsLong = Utils.NoNaNMax(results.Bounds.MaxAsLong, xValue);
                    results.Bounds.MinAsLong = Utils.NoNaNMin(results.Bounds.MinAsLong, xValue);
                    lineSeriesAs.DataPointValues.Add(new DataPoint(xValue, yValue));
                }

                // The series is added even when the diagram is empty, so AsLong gains one entry
                // once this point is reached.
                results.AsLong.Add(lineSeriesAs);
                // The transversal diagram goes through the same conversion and folding, but into
                // its own series and the AsTrans bounds.
                foreach (ICircularSteelSectionSet diagram in this._envelope.CircularResults.PracticalSteelSections.TransversalDiagram.Diagram)
                {
                    double xValue = Providers.DataFormater.DataFormater.Formater<Area>(diagram.Section, EnumDataFormat.SquareCentimeterArea).GetDouble(this._projectInfos.UnitSystem);
                    double yValue = Providers.DataFormater.DataFormater.Formater<Length>(diagram.Level, EnumDataFormat.MeterLength).GetDouble(this._projectInfos.UnitSystem);

                    results.Bounds.MaxAsTrans = Utils.NoNaNMax(results.Bounds.MaxAsTrans, xValue);
                    results.Bounds.MinAsTrans = Utils.NoNaNMin(results.Bounds.MinAsTrans, xValue);
                    lineSeriesAsTrans.DataPointValues.Add(new DataPoint(xValue, yValue));
                }
                results.AsTrans.Add(lineSeriesAsTrans);

                IRectangularSectionGeometry dimensions;

                if (_project.WorkWidth == EnumWorkWidth.UnitLength)
                {
                    dimensions = new RectangularSectionGeometry()
                    {
                        Width = Length.FromMeters(1),
                        Thickness = this._project.CalculationParameters.RectangularSectionGeometry.Thickness,
                    };
                }
                else
                {
                    dimensions = this._project.CalculationParameters.RectangularSectionGeometry;
                }
                SteelDesign slsSteelDesignAverage = new(this._project.WallMaterial.Steel, this._project.WallMaterial.PartialFactors[this._envelope.UlsSituation].GammaS, this._project.WallMaterial.PartialFactors[this._envelope.UlsSituation].AlphaE);
                SteelDesign slsSteelDesignFine = new(this._project.WallMaterial.Steel, this._project.WallMaterial.PartialFactors[this._envelope.SlsSituation].GammaS, this._project.WallMaterial.PartialFactors[this._envelope.SlsSituation].AlphaE);
                ConcreteDesign slsConcreteFine = new(this._project.WallMaterial.Concrete, this._project.WallMaterial.ConcreteDesignParameters);

                ConcreteDesign slsConcreteAverage = new(this._project.WallMaterial.Concrete, this._project.WallMaterial.ConcreteDesignParameters);

                // The Z range passed here is whatever results.Bounds already holds, so it reflects
                // the series built earlier into the same results object. The helper also receives
                // both As series collections.
                LoadsResultsServiceHelpers.AddCircularAsTransLongMinMax(results, this._envelope.CircularResults, results.Bounds.MinZ, results.Bounds.MaxZ, this._projectInfos, results.AsLong, results.AsTrans);
            }
            catch (Exception ex)
            {
                // Message and stack trace are joined into one log entry. The exception is not
                // rethrown, so callers cannot tell that the graphs are incomplete.
                ServiceLocator.Current.GetInstance<ILoggerService>().Error(ex.Message + ": " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds one phase's series. For each load-section result it reads the torsor and result
        /// of the chosen limit state, formats them, widens the shared Bounds and appends one point
        /// per series at the section level. The finished series replace the empty slots at
        /// phaseIndex, so those slots must already exist in each collection before the call.
        /// </summary>
        protected override void AddEnvelopesSeriesGraph(IPhase phase, int phaseIndex, System.Windows.Media.Color color, EnvelopeGraphResult envelopeGraphResult, bool modelValid)
        {
            // The global option file supplies ChangeBendingMomentSignConvention, which flips the
            // sign of the moment values read below.
            IOptionFile globalOptions = ServiceLocator.Current.GetInstance<IOptionFile>();
            // A phase without circular results returns here, leaving its empty slots and the
            // shared Bounds, including MinZ and MaxZ, unchanged.
            if (phase.CircularPhaseResult == null)
            {
                return;
            }
            // Moment series come in pairs per axis. The positive one carries the legend entry and
            // the negative one shares its colour without a legend, so each axis shows one legend
            // line per phase. The line break in each Title separates the phase name from the
            // quantity label.
            LineSeries xSeriesMaxMx = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nMx+",
                Graphlegend = phase.GetComputedName() + " Mx",
                ShowInLegend = true,
            };
            // The negative Mx series has a title but no legend entry.
            LineSeries xSeriesMinMx = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nMx-",
            };
            LineSeries xSeriesMaxMy = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nMy+",
                Graphlegend = phase.GetComputedName() + " My",
                ShowInLegend = true,
            };
            LineSeries xSeriesMinMy = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nMy-",
            };

            // Shear and axial force get one series each, holding the signed Vx, Vy and N values
            // rather than separate positive and negative envelopes.
            LineSeries xSeriesMaxVx = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nV",
                Graphlegend = phase.GetComputedName() + " V",
                ShowInLegend = true,
            };
            LineSeries xSeriesMaxVy = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nVy",
                Graphlegend = phase.GetComputedName() + " Vy",
                ShowInLegend = true,
            };
            LineSeries xSeriesMaxN = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nN",
                Graphlegend = phase.GetComputedName() + " N",
                ShowInLegend = true,
            };
            // Holds every section's bending mobilisation rate; the part above 100 is also copied
            // into the red series below.
            LineSeries xSeriesRateOfBendingStrength = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nτ " + LocalizationProvider.Get("Flexural_"),
                Graphlegend = phase.GetComputedName() + " τ",
                ShowInLegend = true,
            };
            // Red series for the stretch of the bending rate above 100. It is hidden from the
            // table and is appended to the collection only when at least one crossing or exceeding
            // point was found.
            LineSeries xSeriesTauFlexuralMobilisedExcesive = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = Colors.Red,
                ShowInTable = false,
                Title = phase.GetComputedName() + " " + LocalizationProvider.Get("ExcessiveMobilisedResistance"),
                Graphlegend = phase.GetComputedName() + " " + LocalizationProvider.Get("ExcessiveMobilisedResistance"),
                ShowInLegend = true,
                ShowInGraph = true,
            };

            // Plots the moment of the equivalent torsor, which the sign convention option also
            // flips.
            LineSeries xSeriesCombineMobilisedResistance = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nM comb",
                Graphlegend = phase.GetComputedName() + " M",
                ShowInLegend = true,
            };
            // Shear mobilisation rate per section, with its own red companion for values above
            // 100.
            LineSeries xSeriesTauShearMobilised = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nτ " + LocalizationProvider.Get("Shear_"),
                Graphlegend = phase.GetComputedName() + " τ",
                ShowInLegend = true,
            };
            // Same shape as the bending excess series, fed by the shear rate instead.
            LineSeries xSeriesTauShearMobilisedExcesive = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = Colors.Red,
                ShowInTable = false,
                Title = phase.GetComputedName() + " " + LocalizationProvider.Get("ExcessiveMobilisedResistance"),
                Graphlegend = phase.GetComputedName() + " " + LocalizationProvider.Get("ExcessiveMobilisedResistance"),
                ShowInLegend = true,
                ShowInGraph = true,
            };
            // Plots the design shear VEd from the ULS shear results.
            LineSeries xSeriesCombineShear = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nV comb",
                Graphlegend = phase.GetComputedName() + " V",
                ShowInLegend = true,
            };
            // The steel stress and concrete stress series share title and legend text but go to
            // different collections, TensileSteelStress and ConcreteCompressiveStress.
            LineSeries xTensileSteelStress = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nσ",
                Graphlegend = phase.GetComputedName() + " " + LocalizationProvider.Get("Stress"),
                ShowInLegend = true,
            };
            LineSeries xSeriesConcreteCompressiveStress = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nσ",
                Graphlegend = phase.GetComputedName() + " " + LocalizationProvider.Get("Stress"),
                ShowInLegend = true,
            };
            // Crack width series; it receives points only for sections that have SLS crack
            // results.
            LineSeries xSeriesWk = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nwk",
                Graphlegend = phase.GetComputedName() + " wk",
                ShowInLegend = true,
            };
            // Level range sentinels that the first section replaces. If the phase has no load
            // results they stay at double.MaxValue and double.MinValue and are written to Bounds
            // as such.
            double minLevel = double.MaxValue, maxLevel = double.MinValue;
            SteelDesign slsSteelDesignAverage = new(this._project.WallMaterial.Steel, this._project.WallMaterial.PartialFactors[this._envelope.UlsSituation].GammaS, this._project.WallMaterial.PartialFactors[this._envelope.UlsSituation].AlphaE); ;
            SteelDesign slsSteelDesignFine = new(this._project.WallMaterial.Steel, this._project.WallMaterial.PartialFactors[this._envelope.SlsSituation].GammaS, this._project.WallMaterial.PartialFactors[this._envelope.SlsSituation].AlphaE);
            ConcreteDesign slsConcreteFine = new ConcreteDesign(this._project.WallMaterial.Concrete, this._project.WallMaterial.ConcreteDesignParameters);
            ConcreteDesign slsConcreteAverage = new ConcreteDesign(this._project.WallMaterial.Concrete, this._project.WallMaterial.ConcreteDesignParameters);
            // Previous-section values start as NaN so the first section can never produce a
            // threshold crossing point. Nullable comparisons with NaN are false, and the explicit
            // IsNaN checks repeat that guard.
            double? prevXRateOfBendingStrengthAbsolute = double.NaN, prevXRateOfShearStrengthAbsolute = double.NaN, prevLevel = double.NaN;
            // These flags are set once any crossing or exceeding point is added, and they decide
            // whether the red series are appended after the loop.
            bool addMobilisedResistanceExceed = false, addShearStressResistance = false;
            // Sections are handled in the order stored in LoadResults. The crossing logic compares
            // each section only with the one before it in this order.
            foreach (ICircularLoadSectionResult res in phase.CircularPhaseResult.LoadResults)
            {
                // Only Sls selects the SLS torsor and results; any other value reads the ULS ones.
                ICircularTorsor x = this._typeElsElu == EnumSlsUls.Sls ? res.Loads.SlsTorsor : res.Loads.UlsTorsor;
                ICircularResults circularResults = this._typeElsElu == EnumSlsUls.Sls ? res.SlsCircularResults : res.UlsCircularResults;

                // The level becomes the y of every point appended for this section and feeds the
                // phase's level range.
                double xLevel = DataFormater.Formater(res.Loads.Level, EnumDataFormat.MeterLength).GetDouble(this._projectInfos.UnitSystem);

                // The Pos and Neg torque components feed the positive and negative moment series.
                // The variables with the ForBoundaryMaterialResults suffix hold the Neg values.
                double xValueForAddMx = DataFormater.Formater(x.MxPos, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem);
                double xValueForAddMxForBoundaryMaterialResults = DataFormater.Formater(x.MxNeg, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem);
                double xValueForAddMy = DataFormater.Formater(x.MyPos, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem);
                double xValueForAddMyForBoundaryMaterialResults = DataFormater.Formater(x.MyNeg, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem);
                // Vx, Vy and N are read as single signed values; their Pos and Neg components are
                // used only by the envelope diagrams.
                double xValueForAddVx = DataFormater.Formater(x.Vx, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem);
                double xValueForAddVy = DataFormater.Formater(x.Vy, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem);
                double xValueForAddN = DataFormater.Formater(x.N, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem);
                // The bending rate is used as stored, with no unit conversion, and is compared
                // with 100 further down.
                double xValueForAddRateOfBendingStrength = circularResults.MobilizationRateOfBendingStrength;
                // Item2 of the equivalent torsor is the value plotted in the combined moment
                // graph.
                double xValueForAddEquivalentTorsorTorsor = DataFormater.Formater(circularResults.EquivalentTorsor.Item2, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem);

                // Shear rate and VEd are always taken from the ULS results, whatever limit state
                // this service was built for.
                double xValueForAddRateOfShearStrength = res.UlsCircularResults.UlsShearResults.MobilizationRateOfShearStrength;
                double xValueForAddVEd = DataFormater.Formater(res.UlsCircularResults.UlsShearResults.VEd, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem);

                // Steel stress, concrete stress and crack width are always taken from the SLS
                // results.
                double xValueForAddTensileSteelStress = DataFormater.Formater(res.SlsCircularResults.SteelStress, EnumDataFormat.MegaPascalPressure).GetDouble(this._projectInfos.UnitSystem); ;
                double xValueForAddConcreteCompressiveStress = DataFormater.Formater(res.SlsCircularResults.ConcreteStress, EnumDataFormat.MegaPascalPressure).GetDouble(this._projectInfos.UnitSystem);
                // NaN marks a section without crack results; such a section adds no crack-width
                // point.
                double xValueForAddWk = double.NaN;
                if (res.SlsCircularResults.SlsCrackSideResults != null)
                {
                    // Crack width is formatted in millimetres, or the project's other unit, unlike
                    // the levels, which are in metres.
                    xValueForAddWk = DataFormater.Formater(res.SlsCircularResults.SlsCrackSideResults.Wk, EnumDataFormat.MilimeterLength).GetDouble(this._projectInfos.UnitSystem);
                }

                #region Minimum and maximum determination

                // With the option set, each moment is negated and the bounds swap their sources.
                // MxPos 50 and MxNeg -30 become -50 and 30, so MaxMx is folded with 30 and MinMx
                // with -50, keeping the maximum above the minimum.
                if (globalOptions.ChangeBendingMomentSignConvention)
                {
                    xValueForAddMx = -xValueForAddMx;
                    xValueForAddMxForBoundaryMaterialResults = -xValueForAddMxForBoundaryMaterialResults;
                    envelopeGraphResult.Bounds.MaxMx = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxMx, xValueForAddMxForBoundaryMaterialResults);
                    envelopeGraphResult.Bounds.MinMx = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinMx, xValueForAddMx);

                    xValueForAddMy = -xValueForAddMy;
                    xValueForAddMyForBoundaryMaterialResults = -xValueForAddMyForBoundaryMaterialResults;
                    envelopeGraphResult.Bounds.MaxMy = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxMy, xValueForAddMyForBoundaryMaterialResults);
                    envelopeGraphResult.Bounds.MinMy = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinMy, xValueForAddMy);

                    // The combined moment is negated too, but its bounds below fold the same value
                    // into both ends, so no swap is needed.
                    xValueForAddEquivalentTorsorTorsor = -xValueForAddEquivalentTorsorTorsor;
                }
                else
                {
                    // Without the option, the positive component widens the maximum and the
                    // negative one the minimum.
                    envelopeGraphResult.Bounds.MaxMx = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxMx, xValueForAddMx);
                    envelopeGraphResult.Bounds.MinMx = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinMx, xValueForAddMxForBoundaryMaterialResults);
                    envelopeGraphResult.Bounds.MaxMy = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxMy, xValueForAddMy);
                    envelopeGraphResult.Bounds.MinMy = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinMy, xValueForAddMyForBoundaryMaterialResults);
                }
                // Shear and axial forces are signed single values, so each one is folded into both
                // its minimum and its maximum.
                envelopeGraphResult.Bounds.MaxVx = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxVx, xValueForAddVx);
                envelopeGraphResult.Bounds.MaxVy = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxVy, xValueForAddVy);
                envelopeGraphResult.Bounds.MinVx = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinVx, xValueForAddVx);
                envelopeGraphResult.Bounds.MinVy = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinVy, xValueForAddVy);
                envelopeGraphResult.Bounds.MaxN = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxN, xValueForAddN);
                envelopeGraphResult.Bounds.MinN = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinN, xValueForAddN);
                // Bounds for the rates, stresses and crack width fold the same single value into
                // both ends. This method never resets them, so they accumulate over every call
                // that shares this result object.
                envelopeGraphResult.Bounds.MaxTauFlexuralMobilised = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxTauFlexuralMobilised, xValueForAddRateOfBendingStrength);
                envelopeGraphResult.Bounds.MinTauFlexuralMobilised = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinTauFlexuralMobilised, xValueForAddRateOfBendingStrength);
                envelopeGraphResult.Bounds.MaxMCombined = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxMCombined, xValueForAddEquivalentTorsorTorsor);
                envelopeGraphResult.Bounds.MinMCombined = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinMCombined, xValueForAddEquivalentTorsorTorsor);

                envelopeGraphResult.Bounds.MaxTauShearMobilised = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxTauShearMobilised, xValueForAddRateOfShearStrength);
                envelopeGraphResult.Bounds.MinTauShearMobilised = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinTauShearMobilised, xValueForAddRateOfShearStrength);
                envelopeGraphResult.Bounds.MaxVCombined = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxVCombined, xValueForAddVEd);
                envelopeGraphResult.Bounds.MinVCombined = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinVCombined, xValueForAddVEd);

                envelopeGraphResult.Bounds.MaxTensileSteelStress = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxTensileSteelStress, xValueForAddTensileSteelStress);
                envelopeGraphResult.Bounds.MinTensileSteelStress = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinTensileSteelStress, xValueForAddTensileSteelStress);

                envelopeGraphResult.Bounds.MaxConcreteCompressiveStress = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxConcreteCompressiveStress, xValueForAddConcreteCompressiveStress);
                envelopeGraphResult.Bounds.MinConcreteCompressiveStress = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinConcreteCompressiveStress, xValueForAddConcreteCompressiveStress);

                envelopeGraphResult.Bounds.MaxCircularSlsCrack = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxCircularSlsCrack, xValueForAddWk);
                envelopeGraphResult.Bounds.MinCircularSlsCrack = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinCircularSlsCrack, xValueForAddWk);

                // Tracks this phase's level range. Unlike the other bounds, it is assigned to
                // Bounds after the loop rather than folded in.
                if (xLevel < minLevel)
                {
                    minLevel = xLevel;
                }
                if (xLevel > maxLevel)
                {
                    maxLevel = xLevel;
                }
                #endregion

                #region Graph

                // OxyPlot's DataPoint holds only X and Y and the chart table is read-only, so the
                // points are shown, not edited back into the torsor.
                xSeriesMaxVx.DataPointValues.Add(new DataPoint(xValueForAddVx, xLevel));
                xSeriesMaxVy.DataPointValues.Add(new DataPoint(xValueForAddVy, xLevel));
                xSeriesMaxN.DataPointValues.Add(new DataPoint(xValueForAddN, xLevel));
                // Positive-moment values go to the Max series and negative ones to the Min series,
                // after any sign flip above.
                xSeriesMaxMx.DataPointValues.Add(new DataPoint(xValueForAddMx, xLevel));
                xSeriesMinMx.DataPointValues.Add(new DataPoint(xValueForAddMxForBoundaryMaterialResults, xLevel));
                xSeriesMaxMy.DataPointValues.Add(new DataPoint(xValueForAddMy, xLevel));
                xSeriesMinMy.DataPointValues.Add(new DataPoint(xValueForAddMyForBoundaryMaterialResults, xLevel));
                // The full rate curve is always plotted; the block below only decides what the red
                // excess series receives.
                xSeriesRateOfBendingStrength.DataPointValues.Add(new DataPoint(xValueForAddRateOfBendingStrength, xLevel));

                // Trace for rates 80, 120, 130, 90 at four levels. 80 adds a NaN point. 120 adds
                // an interpolated point at x 100 between the first two levels, then (120, level).
                // 130 adds (130, level). 90 adds an interpolated point at 100, then a NaN point.
                // Each run above 100 is thus closed at x 100 on both sides.
                if (xValueForAddRateOfBendingStrength > 100)
                {
                    if (prevXRateOfBendingStrengthAbsolute <= 100 && !double.IsNaN(prevXRateOfBendingStrengthAbsolute.Value) && !double.IsNaN(prevLevel.Value))
                    {
                        // The crossing point sits at x 100, at a level interpolated between the
                        // previous and current sections from their two rates, so the red line
                        // starts on the threshold.
                        xSeriesTauFlexuralMobilisedExcesive.DataPointValues.Add(new DataPoint(100, Utils.LinearInterpolation(prevLevel.Value, xLevel, prevXRateOfBendingStrengthAbsolute.Value, xValueForAddRateOfBendingStrength, 100)));
                    }
                    // Every exceeding section adds its own point at its actual rate.
                    xSeriesTauFlexuralMobilisedExcesive.DataPointValues.Add(new DataPoint(xValueForAddRateOfBendingStrength, xLevel));
                    addMobilisedResistanceExceed = true;
                }
                else
                {
                    // Leaving the excess zone also sets the flag, even though the current value is
                    // 100 or less.
                    if (prevXRateOfBendingStrengthAbsolute > 100 && !double.IsNaN(prevXRateOfBendingStrengthAbsolute.Value) && !double.IsNaN(prevLevel.Value))
                    {
                        xSeriesTauFlexuralMobilisedExcesive.DataPointValues.Add(new DataPoint(100, Utils.LinearInterpolation(prevLevel.Value, xLevel, prevXRateOfBendingStrengthAbsolute.Value, xValueForAddRateOfBendingStrength, 100)));
                        addMobilisedResistanceExceed = true;
                    }
                    // Sections at or below 100 still add a point with NaN x. The red series
                    // therefore holds one level per section, with the non-exceeding stretches left
                    // without an x value.
                    xSeriesTauFlexuralMobilisedExcesive.DataPointValues.Add(new DataPoint(double.NaN, xLevel));
                }
                xSeriesTauShearMobilised.DataPointValues.Add(new DataPoint(xValueForAddRateOfShearStrength, xLevel));

                // The shear rate follows the same crossing rules as the bending rate, with its own
                // previous value and flag.
                if (xValueForAddRateOfShearStrength > 100)
                {
                    if (prevXRateOfShearStrengthAbsolute <= 100 && !double.IsNaN(prevXRateOfShearStrengthAbsolute.Value) && !double.IsNaN(prevLevel.Value))
                    {
                        xSeriesTauShearMobilisedExcesive.DataPointValues.Add(new DataPoint(100, Utils.LinearInterpolation(prevLevel.Value, xLevel, prevXRateOfShearStrengthAbsolute.Value, xValueForAddRateOfShearStrength, 100)));
                    }
                    xSeriesTauShearMobilisedExcesive.DataPointValues.Add(new DataPoint(xValueForAddRateOfShearStrength, xLevel));
                    addShearStressResistance = true;
                }
                else
                {
                    if (prevXRateOfShearStrengthAbsolute > 100 && !double.IsNaN(prevXRateOfShearStrengthAbsolute.Value) && !double.IsNaN(prevLevel.Value))
                    {
                        addShearStressResistance = true;
                        xSeriesTauShearMobilisedExcesive.DataPointValues.Add(new DataPoint(100, Utils.LinearInterpolation(prevLevel.Value, xLevel, prevXRateOfShearStrengthAbsolute.Value, xValueForAddRateOfShearStrength, 100)));
                    }
                    xSeriesTauShearMobilisedExcesive.DataPointValues.Add(new DataPoint(double.NaN, xLevel));
                }


                // Combined moment, VEd, steel stress and concrete stress get a point for every
                // section.
                xSeriesCombineMobilisedResistance.DataPointValues.Add(new DataPoint(xValueForAddEquivalentTorsorTorsor, xLevel));
                xSeriesCombineShear.DataPointValues.Add(new DataPoint(xValueForAddVEd, xLevel));
                xTensileSteelStress.DataPointValues.Add(new DataPoint(xValueForAddTensileSteelStress, xLevel));
                xSeriesConcreteCompressiveStress.DataPointValues.Add(new DataPoint(xValueForAddConcreteCompressiveStress, xLevel));
                // Crack width skips sections without crack results instead of adding a NaN point.
                if (!double.IsNaN(xValueForAddWk))
                {
                    xSeriesWk.DataPointValues.Add(new DataPoint(xValueForAddWk, xLevel));
                }
                // Previous values are updated for every section, so a crossing is detected only
                // between adjacent sections.
                prevLevel = xLevel;
                prevXRateOfShearStrengthAbsolute = xValueForAddRateOfShearStrength;
                prevXRateOfBendingStrengthAbsolute = xValueForAddRateOfBendingStrength;
                #endregion
            }

            // Each phase owns two BendingX and two BendingY slots, negative first. For phaseIndex
            // 2, the Min series goes to index 4 and the Max series to index 5.
            envelopeGraphResult.BendingX[phaseIndex * 2] = xSeriesMinMx;
            envelopeGraphResult.BendingX[(phaseIndex * 2) + 1] = xSeriesMaxMx;
            envelopeGraphResult.BendingY[phaseIndex * 2] = xSeriesMinMy;
            envelopeGraphResult.BendingY[(phaseIndex * 2) + 1] = xSeriesMaxMy;
            // The other collections use one slot per phase, so the index equals phaseIndex.
            envelopeGraphResult.ShearX[(phaseIndex + 0) * 1] = xSeriesMaxVx;
            envelopeGraphResult.ShearY[(phaseIndex + 0) * 1] = xSeriesMaxVy;
            envelopeGraphResult.Axial[phaseIndex] = xSeriesMaxN;
            envelopeGraphResult.TauFlexuralMobilised[phaseIndex] = xSeriesRateOfBendingStrength;
            envelopeGraphResult.MCombined[phaseIndex] = xSeriesCombineMobilisedResistance;
            envelopeGraphResult.TauShearMobilised[phaseIndex] = xSeriesTauShearMobilised;
            envelopeGraphResult.VCombined[phaseIndex] = xSeriesCombineShear;
            envelopeGraphResult.TensileSteelStress[phaseIndex] = xTensileSteelStress;
            envelopeGraphResult.ConcreteCompressiveStress[phaseIndex] = xSeriesConcreteCompressiveStress;
            // The crack slot keeps its empty series when no section had crack results.
            if (xSeriesWk.DataPointValues.Count > 0)
            {
                envelopeGraphResult.CircularSlsCrack[phaseIndex] = xSeriesWk;
            }

            // Excess series are appended after the indexed slots rather than stored in one of
            // them.
            if (addMobilisedResistanceExceed)
            {
                envelopeGraphResult.TauFlexuralMobilised.Add(xSeriesTauFlexuralMobilisedExcesive);
            }
            if (addShearStressResistance)
            {
                envelopeGraphResult.TauShearMobilised.Add(xSeriesTauShearMobilisedExcesive);
            }
            if (addMobilisedResistanceExceed)
            {
                envelopeGraphResult.TauFlexuralMobilised.Add(xSeriesTauFlexuralMobilisedExcesive);
            }
            if (addShearStressResistance)
            {
                envelopeGraphResult.TauShearMobilised.Add(xSeriesTauShearMobilisedExcesive);
            }
            // MinZ and MaxZ are overwritten with this phase's range, not merged with earlier
            // values.
            envelopeGraphResult.Bounds.MaxZ = maxLevel;
            envelopeGraphResult.Bounds.MinZ = minLevel;
        }

        /// <summary>
        /// Builds the envelope over all phases of the current envelope for each requested graph.
        /// BoundaryDiagramService reads one value pair per load-section result, and its Calculate
        /// returns entries with a level Z and values XPos and XNeg, which go to GenerateEnvelope.
        /// Nothing is drawn when graphAsked is null or any phase of the envelope lacks circular
        /// results.
        /// </summary>
        protected override void AddGraphEnvelope(List<EnumGraph> graphAsked, EnvelopeGraphResult envelopeGraphResult, bool modelValid)
        {

            if (graphAsked == null)
            {
                return;
            }
            // The two selectors fix the limit state once, and the moment, force, rate and
            // combined-moment extractors read through them. Shear rate, VEd, stresses and crack
            // width name their limit state directly.
            Func<ICircularLoadSectionResult, ICircularTorsor> getTorsor = null;
            Func<ICircularLoadSectionResult, ICircularResults> getResult = null;

            if (this._typeElsElu == EnumSlsUls.Sls)
            {
                getTorsor = x => x.Loads.SlsTorsor;
                getResult = x => x.SlsCircularResults;
            }
            else
            {
                getTorsor = x => x.Loads.UlsTorsor;
                getResult = x => x.UlsCircularResults;
            }
            List<IBoundaryDiagramResult> boundaryDiagram = null;

            // Phases come from the project's phasing for this envelope; each contributes its
            // CircularPhaseResult.
            List<ICircularPhaseResult> phaseResults = this._project.Phasage.GetPhasesForEnvelope(this._envelope).Select(x => x.CircularPhaseResult).ToList();
            // One phase without circular results cancels every requested graph, not just the
            // affected one.
            if (phaseResults.Any(x => x == null))
            {
                return;
            }
            // Graphs are processed in the requested order. A graph listed twice is computed twice
            // and adds a second pair of envelope series.
            foreach (EnumGraph graph in graphAsked)
            {
                switch (graph)
                {
                    case EnumGraph.BendingX:
                        // For the moments, the positive extractor reads the Pos component and the
                        // negative one the Neg component, both in the project's units.
                        boundaryDiagram = new BoundaryDiagramService<ICircularPhaseResult, ICircularLoadSectionResult>(phaseResults, x => DataFormater.Formater(getTorsor.Invoke(x).MxPos, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem), x => DataFormater.Formater(getTorsor.Invoke(x).MxNeg, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem)).Calculate();
                        // The X setters assign the diagram's range to the bounds, replacing any
                        // earlier value. The Z setters fold the diagram's levels into the existing
                        // range instead.
                        this.GenerateEnvelope(boundaryDiagram, envelopeGraphResult.BendingX, graph, "Mx", x => envelopeGraphResult.Bounds.MinMx = x, x => envelopeGraphResult.Bounds.MaxMx = x, x => envelopeGraphResult.Bounds.MinZ = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    case EnumGraph.BendingY:
                        // My uses the same Pos/Neg split as Mx, with its own bounds and title.
                        boundaryDiagram = new BoundaryDiagramService<ICircularPhaseResult, ICircularLoadSectionResult>(phaseResults, x => DataFormater.Formater(getTorsor.Invoke(x).MyPos, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem), x => DataFormater.Formater(getTorsor.Invoke(x).MyNeg, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem)).Calculate();
                        this.GenerateEnvelope(boundaryDiagram, envelopeGraphResult.BendingY, graph, "My", x => envelopeGraphResult.Bounds.MinMy = x, x => envelopeGraphResult.Bounds.MaxMy = x, x => envelopeGraphResult.Bounds.MinZ = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    case EnumGraph.ShearX:
                        // Each extractor uses the dedicated component when it is nonzero and
                        // otherwise falls back on the signed value, kept only on its own side.
                        // With VxPos and VxNeg both 0, Vx 8 gives 8 and 0, while Vx -12 gives 0
                        // and -12.
                        boundaryDiagram = new BoundaryDiagramService<ICircularPhaseResult, ICircularLoadSectionResult>(
                                phaseResults,
                                x => getTorsor.Invoke(x).VxPos.Value != 0 ? DataFormater.Formater(getTorsor.Invoke(x).VxPos, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) : (DataFormater.Formater(getTorsor.Invoke(x).Vx, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) > 0 ? DataFormater.Formater(getTorsor.Invoke(x).Vx, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) : 0),
                                x => getTorsor.Invoke(x).VxNeg.Value != 0 ? DataFormater.Formater(getTorsor.Invoke(x).VxNeg, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) : (DataFormater.Formater(getTorsor.Invoke(x).Vx, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) < 0 ? DataFormater.Formater(getTorsor.Invoke(x).Vx, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) : 0)
                        ).Calculate();
                        this.GenerateEnvelope(boundaryDiagram, envelopeGraphResult.ShearX, graph, "Vx", x => envelopeGraphResult.Bounds.MinVx = x, x => envelopeGraphResult.Bounds.MaxVx = x, x => envelopeGraphResult.Bounds.MinZ = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    case EnumGraph.ShearY:
                        boundaryDiagram = new BoundaryDiagramService<ICircularPhaseResult, ICircularLoadSectionResult>(
                                phaseResults,
                                x => getTorsor.Invoke(x).VyPos.Value != 0 ? DataFormater.Formater(getTorsor.Invoke(x).VyPos, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) : (DataFormater.Formater(getTorsor.Invoke(x).Vy, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) > 0 ? DataFormater.Formater(getTorsor.Invoke(x).Vy, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) : 0),
                                x => getTorsor.Invoke(x).VyNeg.Value != 0 ? DataFormater.Formater(getTorsor.Invoke(x).VyNeg, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) : (DataFormater.Formater(getTorsor.Invoke(x).Vy, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) < 0 ? DataFormater.Formater(getTorsor.Invoke(x).Vy, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) : 0)
                        ).Calculate();

                        this.GenerateEnvelope(boundaryDiagram, envelopeGraphResult.ShearY, graph, "Vy", x => envelopeGraphResult.Bounds.MinVy = x, x => envelopeGraphResult.Bounds.MaxVy = x, x => envelopeGraphResult.Bounds.MinZ = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    case EnumGraph.Axial:
                        // The axial force follows the same fallback as shear, using NPos, NNeg and
                        // N.
                        boundaryDiagram = new BoundaryDiagramService<ICircularPhaseResult, ICircularLoadSectionResult>(
                                phaseResults,
                                x => getTorsor.Invoke(x).NPos.Value != 0 ? DataFormater.Formater(getTorsor.Invoke(x).NPos, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) : (DataFormater.Formater(getTorsor.Invoke(x).N, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) > 0 ? DataFormater.Formater(getTorsor.Invoke(x).N, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) : 0),
                                x => getTorsor.Invoke(x).NNeg.Value != 0 ? DataFormater.Formater(getTorsor.Invoke(x).NNeg, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) : (DataFormater.Formater(getTorsor.Invoke(x).N, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) < 0 ? DataFormater.Formater(getTorsor.Invoke(x).N, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) : 0)
                        ).Calculate();
                        this.GenerateEnvelope(boundaryDiagram, envelopeGraphResult.Axial, graph, "N", x => envelopeGraphResult.Bounds.MinN = x, x => envelopeGraphResult.Bounds.MaxN = x, x => envelopeGraphResult.Bounds.MinZ = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    case EnumGraph.TauFlexuralMobilised:
                        // A single signed rate is split into its positive and negative parts: 130
                        // gives 130 and 0, -5 gives 0 and -5, and 0 gives 0 for both.
                        boundaryDiagram = new BoundaryDiagramService<ICircularPhaseResult, ICircularLoadSectionResult>(
                                phaseResults,
                                x => getResult.Invoke(x).MobilizationRateOfBendingStrength > 0 ? getResult.Invoke(x).MobilizationRateOfBendingStrength : 0,
                                x => getResult.Invoke(x).MobilizationRateOfBendingStrength < 0 ? getResult.Invoke(x).MobilizationRateOfBendingStrength : 0
                        ).Calculate();
                        // Rate, combined and stress graphs get localised titles, while the force
                        // and moment graphs use fixed symbols.
                        this.GenerateEnvelope(boundaryDiagram, envelopeGraphResult.TauFlexuralMobilised, graph, LocalizationProvider.Get("EnumGraph_TauFlexuralMobilised"), x => envelopeGraphResult.Bounds.MinTauFlexuralMobilised = x, x => envelopeGraphResult.Bounds.MaxTauFlexuralMobilised = x, x => envelopeGraphResult.Bounds.MinZ = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    case EnumGraph.MCombined:
                        // The equivalent torsor moment is split the same way. The sign convention
                        // option is applied to this graph later, inside GenerateEnvelope.
                        boundaryDiagram = new BoundaryDiagramService<ICircularPhaseResult, ICircularLoadSectionResult>(
                                phaseResults,
                                x => DataFormater.Formater(getResult.Invoke(x).EquivalentTorsor.Item2, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem) > 0 ? DataFormater.Formater(getResult.Invoke(x).EquivalentTorsor.Item2, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem) : 0,
                                x => DataFormater.Formater(getResult.Invoke(x).EquivalentTorsor.Item2, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem) < 0 ? DataFormater.Formater(getResult.Invoke(x).EquivalentTorsor.Item2, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem) : 0
                        ).Calculate();
                        this.GenerateEnvelope(boundaryDiagram, envelopeGraphResult.MCombined, graph, LocalizationProvider.Get("EnumGraph_MCombined"), x => envelopeGraphResult.Bounds.MinMCombined = x, x => envelopeGraphResult.Bounds.MaxMCombined = x, x => envelopeGraphResult.Bounds.MinZ = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    case EnumGraph.TauShearMobilised:
                        // The shear rate is read straight from the ULS results, ignoring the
                        // selectors above.
                        boundaryDiagram = new BoundaryDiagramService<ICircularPhaseResult, ICircularLoadSectionResult>(
                                phaseResults,
                                x => x.UlsCircularResults.UlsShearResults.MobilizationRateOfShearStrength > 0 ? x.UlsCircularResults.UlsShearResults.MobilizationRateOfShearStrength : 0,
                                x => x.UlsCircularResults.UlsShearResults.MobilizationRateOfShearStrength < 0 ? x.UlsCircularResults.UlsShearResults.MobilizationRateOfShearStrength : 0
                        ).Calculate();
                        this.GenerateEnvelope(boundaryDiagram, envelopeGraphResult.TauShearMobilised, graph, LocalizationProvider.Get("EnumGraph_TauShearMobilised"), x => envelopeGraphResult.Bounds.MinTauShearMobilised = x, x => envelopeGraphResult.Bounds.MaxTauShearMobilised = x, x => envelopeGraphResult.Bounds.MinZ = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    case EnumGraph.VCombined:
                        // VEd is also read from the ULS results, whatever the limit state.
                        boundaryDiagram = new BoundaryDiagramService<ICircularPhaseResult, ICircularLoadSectionResult>(
                                phaseResults,
                                x => DataFormater.Formater(x.UlsCircularResults.UlsShearResults.VEd, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) > 0 ? DataFormater.Formater(x.UlsCircularResults.UlsShearResults.VEd, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) : 0,
                                x => DataFormater.Formater(x.UlsCircularResults.UlsShearResults.VEd, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) < 0 ? DataFormater.Formater(x.UlsCircularResults.UlsShearResults.VEd, EnumDataFormat.KiloNewtonForce).GetDouble(this._projectInfos.UnitSystem) : 0
                        ).Calculate();
                        this.GenerateEnvelope(boundaryDiagram, envelopeGraphResult.VCombined, graph, LocalizationProvider.Get("EnumGraph_VCombined"), x => envelopeGraphResult.Bounds.MinVCombined = x, x => envelopeGraphResult.Bounds.MaxVCombined = x, x => envelopeGraphResult.Bounds.MinZ = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    case EnumGraph.TensileSteelStress:
                        // Steel and concrete stresses are read from the SLS results, whatever the
                        // limit state.
                        boundaryDiagram = new BoundaryDiagramService<ICircularPhaseResult, ICircularLoadSectionResult>(
                                phaseResults,
                                x => DataFormater.Formater(x.SlsCircularResults.SteelStress, EnumDataFormat.MegaPascalPressure).GetDouble(this._projectInfos.UnitSystem) > 0 ? DataFormater.Formater(x.SlsCircularResults.SteelStress, EnumDataFormat.MegaPascalPressure).GetDouble(this._projectInfos.UnitSystem) : 0,
                                x => DataFormater.Formater(x.SlsCircularResults.SteelStress, EnumDataFormat.MegaPascalPressure).GetDouble(this._projectInfos.UnitSystem) < 0 ? DataFormater.Formater(x.SlsCircularResults.SteelStress, EnumDataFormat.MegaPascalPressure).GetDouble(this._projectInfos.UnitSystem) : 0
                        ).Calculate();
                        this.GenerateEnvelope(boundaryDiagram, envelopeGraphResult.TensileSteelStress, graph, LocalizationProvider.Get("EnumGraph_TensileSteelStress"), x => envelopeGraphResult.Bounds.MinTensileSteelStress = x, x => envelopeGraphResult.Bounds.MaxTensileSteelStress = x, x => envelopeGraphResult.Bounds.MinZ = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    case EnumGraph.ConcreteCompressiveStress:
                        boundaryDiagram = new BoundaryDiagramService<ICircularPhaseResult, ICircularLoadSectionResult>(
                                phaseResults,
                                x => DataFormater.Formater(x.SlsCircularResults.ConcreteStress, EnumDataFormat.MegaPascalPressure).GetDouble(this._projectInfos.UnitSystem) > 0 ? DataFormater.Formater(x.SlsCircularResults.ConcreteStress, EnumDataFormat.MegaPascalPressure).GetDouble(this._projectInfos.UnitSystem) : 0,
                                x => DataFormater.Formater(x.SlsCircularResults.ConcreteStress, EnumDataFormat.MegaPascalPressure).GetDouble(this._projectInfos.UnitSystem) < 0 ? DataFormater.Formater(x.SlsCircularResults.ConcreteStress, EnumDataFormat.MegaPascalPressure).GetDouble(this._projectInfos.UnitSystem) : 0
                        ).Calculate();
                        this.GenerateEnvelope(boundaryDiagram, envelopeGraphResult.ConcreteCompressiveStress, graph, LocalizationProvider.Get("EnumGraph_ConcreteCompressiveStress"), x => envelopeGraphResult.Bounds.MinConcreteCompressiveStress = x, x => envelopeGraphResult.Bounds.MaxConcreteCompressiveStress = x, x => envelopeGraphResult.Bounds.MinZ = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    case EnumGraph.CircularSlsCrack:
                        // Sections without crack results count as a crack width of zero here,
                        // whereas the phase series skip them.
                        boundaryDiagram = new BoundaryDiagramService<ICircularPhaseResult, ICircularLoadSectionResult>(
                                phaseResults,
                                x => DataFormater.Formater((x.SlsCircularResults.SlsCrackSideResults?.Wk ?? Length.Zero), EnumDataFormat.MilimeterLength).GetDouble(this._projectInfos.UnitSystem) > 0 ? DataFormater.Formater((x.SlsCircularResults.SlsCrackSideResults?.Wk ?? Length.Zero), EnumDataFormat.MilimeterLength).GetDouble(this._projectInfos.UnitSystem) : 0,
                                x => DataFormater.Formater((x.SlsCircularResults.SlsCrackSideResults?.Wk ?? Length.Zero), EnumDataFormat.MilimeterLength).GetDouble(this._projectInfos.UnitSystem) < 0 ? DataFormater.Formater((x.SlsCircularResults.SlsCrackSideResults?.Wk ?? Length.Zero), EnumDataFormat.MilimeterLength).GetDouble(this._projectInfos.UnitSystem) : 0
                        ).Calculate();
                        this.GenerateEnvelope(boundaryDiagram, envelopeGraphResult.CircularSlsCrack, graph, LocalizationProvider.Get("EnumGraph_CircularSlsCrack"), x => envelopeGraphResult.Bounds.MinCircularSlsCrack = x, x => envelopeGraphResult.Bounds.MaxCircularSlsCrack = x, x => envelopeGraphResult.Bounds.MinZ = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    // Graph kinds without a case here add nothing.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Overlays the input moments of the load sections as four dashed lines, two per axis,
        /// without titles and hidden from the table. It widens the Mx and My bounds but leaves the
        /// level range alone.
        /// </summary>
        protected override void AddLoadSectionsInitialSeriesGraph(System.Windows.Media.Color color, EnvelopeGraphResult envelopeGraphResult, IList<ICircularLoadsSection> loads)
        {
            IOptionFile globalOptions = ServiceLocator.Current.GetInstance<IOptionFile>();
            // xSeriesM1Ulstr and yLineSeriesM1Ulstr end up in BendingX; xSeriesM2Ulstr and
            // yLineSeriesM2Ulstr end up in BendingY.
            LineSeries xSeriesM1Ulstr = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                LineStyle = LineStyle.Dash,
                Color = color,
                ShowInTable = false,
            };
            LineSeries xSeriesM2Ulstr = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                LineStyle = LineStyle.Dash,
                Color = color,
                ShowInTable = false,
            };
            LineSeries yLineSeriesM1Ulstr = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                LineStyle = LineStyle.Dash,
                Color = color,
                ShowInTable = false,
            };
            LineSeries yLineSeriesM2Ulstr = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                LineStyle = LineStyle.Dash,
                Color = color,
                ShowInTable = false,
            };

            // Sections are plotted in list order, one point per series per section.
            foreach (ICircularLoadsSection si in loads)
            {
                double yValue = DataFormater.Formater(si.Level, EnumDataFormat.MeterLength).GetDouble(this._projectInfos.UnitSystem);
                // Uls selects the ULS torsor; any other value reads the SLS one.
                double xValue = this._typeElsElu == EnumSlsUls.Uls ? DataFormater.Formater(si.UlsTorsor.MxPos, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem) : DataFormater.Formater(si.SlsTorsor.MxPos, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem);
                double xValueM2Ulstr = this._typeElsElu == EnumSlsUls.Uls ? DataFormater.Formater(si.UlsTorsor.MxNeg, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem) : DataFormater.Formater(si.SlsTorsor.MxNeg, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem);
                double yValueM1Ulstr = this._typeElsElu == EnumSlsUls.Uls ? DataFormater.Formater(si.UlsTorsor.MyPos, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem) : DataFormater.Formater(si.SlsTorsor.MyPos, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem);
                double yValueM2Ulstr = this._typeElsElu == EnumSlsUls.Uls ? DataFormater.Formater(si.UlsTorsor.MyNeg, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem) : DataFormater.Formater(si.SlsTorsor.MyNeg, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(this._projectInfos.UnitSystem);

                // Same sign flip and bound swap as in the phase series: the negated Neg value
                // widens the maximum and the negated Pos value the minimum.
                if (globalOptions.ChangeBendingMomentSignConvention)
                {
                    xValue = -xValue;
                    xValueM2Ulstr = -xValueM2Ulstr;
                    yValueM1Ulstr = -yValueM1Ulstr;
                    yValueM2Ulstr = -yValueM2Ulstr;
                    envelopeGraphResult.Bounds.MaxMx = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxMx, xValueM2Ulstr);
                    envelopeGraphResult.Bounds.MinMx = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinMx, xValue);
                    envelopeGraphResult.Bounds.MaxMy = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxMy, yValueM2Ulstr);
                    envelopeGraphResult.Bounds.MinMy = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinMy, yValueM1Ulstr);
                }
                else
                {
                    envelopeGraphResult.Bounds.MaxMx = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxMx, xValue);
                    envelopeGraphResult.Bounds.MinMx = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinMx, xValueM2Ulstr);
                    envelopeGraphResult.Bounds.MaxMy = Utils.NoNaNMax(envelopeGraphResult.Bounds.MaxMy, yValueM1Ulstr);
                    envelopeGraphResult.Bounds.MinMy = Utils.NoNaNMin(envelopeGraphResult.Bounds.MinMy, yValueM2Ulstr);
                }

                // MxPos goes to xSeriesM1Ulstr, MxNeg to yLineSeriesM1Ulstr, MyPos to
                // xSeriesM2Ulstr and MyNeg to yLineSeriesM2Ulstr, each at the section level.
                xSeriesM1Ulstr.DataPointValues.Add(new DataPoint(xValue, yValue));
                yLineSeriesM1Ulstr.DataPointValues.Add(new DataPoint(xValueM2Ulstr, yValue));
                xSeriesM2Ulstr.DataPointValues.Add(new DataPoint(yValueM1Ulstr, yValue));
                yLineSeriesM2Ulstr.DataPointValues.Add(new DataPoint(yValueM2Ulstr, yValue));

            }
            // Appended at the end of each collection, after the slots and series already there.
            envelopeGraphResult.BendingX.Add(xSeriesM1Ulstr);
            envelopeGraphResult.BendingX.Add(yLineSeriesM1Ulstr);
            envelopeGraphResult.BendingY.Add(xSeriesM2Ulstr);
            envelopeGraphResult.BendingY.Add(yLineSeriesM2Ulstr);

        }

        /// <summary>
        /// Turns one boundary diagram into a maroon positive and negative envelope pair, plus a red
        /// excess series for the two rate graphs. It then reports the X and level ranges through
        /// the four setters. Every call in this class leaves levelConstraint and lineStyle at their
        /// defaults.
        /// </summary>
        private void GenerateEnvelope(List<IBoundaryDiagramResult> boundaryDiagram, ISeriesCollection seriesCollection, ScageBusinessLibrary.Phasage.EnumGraph graphType, string title, Action<double> setXMin, Action<double> setXMax, Action<double> setZMin, Action<double> setZMax, double levelConstraint = 0, LineStyle lineStyle = LineStyle.Solid)
        {
            // The sign convention option is read here again, because flipping depends on the graph
            // type passed in.
            IOptionFile globalOptions = ServiceLocator.Current.GetInstance<IOptionFile>();
            // Only the positive series carries the legend entry; both share the colour and line
            // style.
            LineSeries XSeriesMaxUlsstr = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = Colors.Maroon,
                LineStyle = lineStyle,
                Title = title + "+",
                Graphlegend = title,
                ShowInLegend = true
            };
            LineSeries XSeriesMinUlsstr = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = Colors.Maroon,
                LineStyle = lineStyle,
                Title = title + "-"
            };
            // A missing localisation gives an empty title and legend rather than null.
            LineSeries XSeriesExceedY1 = new(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                Title = LocalizationProvider.Get("ExcessiveMobilisedResistance") ?? "",
                Graphlegend = LocalizationProvider.Get("ExcessiveMobilisedResistance") ?? "",
                StrokeThickness = 2,
                Color = Colors.Red,
                ShowInTable = false,
                ShowInLegend = true,
            };

            // Range sentinels. When no point falls inside the level window, the X setters receive
            // double.MaxValue and double.MinValue; with an empty diagram, the level setters do
            // too.
            double minLevel = double.MaxValue, maxLevel = double.MinValue, minX = double.MaxValue, maxX = double.MinValue;
            double topLevel = 0, bottomLevel = 0;

            // The window spans the levels of the first and last diagram entries. In metric
            // projects levelConstraint is subtracted from the first and added to the last, in
            // metres. Otherwise both ends are converted from metres to feet, matching the
            // converted point levels below.
            if (boundaryDiagram.Count > 0)
            {
                topLevel = this._projectInfos.UnitSystem == EnumUnitSystem.Metric ? boundaryDiagram[0].Z - levelConstraint : Length.FromMeters(boundaryDiagram[0].Z).Feet;
                bottomLevel = this._projectInfos.UnitSystem == EnumUnitSystem.Metric ? boundaryDiagram[boundaryDiagram.Count - 1].Z + levelConstraint : Length.FromMeters(boundaryDiagram[boundaryDiagram.Count - 1].Z).Feet;
            }
            double prevLevel = double.NaN, prevX = double.NaN;
            // Every diagram entry adds a point to both envelope series, whether or not it lies
            // inside the window.
            for (int i = 0; i < boundaryDiagram.Count; i++)
            {
                IBoundaryDiagramResult pointValue = boundaryDiagram[i];
                // Z is taken as metres and converted to feet outside the metric system.
                double yValue = this._projectInfos.UnitSystem == EnumUnitSystem.Metric ? pointValue.Z : Length.FromMeters(pointValue.Z).Feet;
                if (yValue < minLevel)
                {
                    minLevel = yValue;
                }
                if (yValue > maxLevel)
                {
                    maxLevel = yValue;
                }
                // Entries outside the window are plotted at x 0. They still count toward the level
                // range, but not toward the X range or the excess tracking.
                if (yValue > topLevel || yValue < bottomLevel)
                {
                    XSeriesMaxUlsstr.DataPointValues.Add(new DataPoint(0, yValue));
                    XSeriesMinUlsstr.DataPointValues.Add(new DataPoint(0, yValue));
                    continue;
                }
                double xPos = pointValue.XPos;
                double xNeg = pointValue.XNeg;
                // The sign convention applies only to the Mx, My and combined moment graphs, as in
                // the phase series. After negation, the former negative value gives the maximum
                // and the former positive value gives the minimum.
                if (globalOptions.ChangeBendingMomentSignConvention && (graphType == EnumGraph.BendingX || graphType == EnumGraph.BendingY || graphType == EnumGraph.MCombined))
                {
                    xPos = -xPos;
                    xNeg = -xNeg;
                    maxX = Utils.NoNaNMax(maxX, xNeg);
                    minX = Utils.NoNaNMin(minX, xPos);
                }
                else
                {
                    // Without the flip, or for any other graph type, the positive values set maxX
                    // and the negative ones minX. Shear, axial, stress and crack diagrams are
                    // never flipped.
                    maxX = Utils.NoNaNMax(maxX, xPos);
                    minX = Utils.NoNaNMin(minX, xNeg);
                }

                // The infinity handling runs after the X range was folded, so minX and maxX see
                // the values as calculated, while the plotted points get the adjusted ones.
                xPos = LoadsResultsServiceHelpers.SecuriseInfinity(xPos);
                xNeg = LoadsResultsServiceHelpers.SecuriseInfinity(xNeg);

                // Both envelope points share the entry's level, so each diagram entry becomes one
                // horizontal pair of points.
                XSeriesMaxUlsstr.DataPointValues.Add(new DataPoint(xPos, yValue));
                XSeriesMinUlsstr.DataPointValues.Add(new DataPoint(xNeg, yValue));

                // Excess tracking follows the phase series rules, using the positive envelope
                // value. For 90, 110, 95 the red series gets a NaN point, an interpolated point at
                // 100, (110, level), another interpolated point at 100, and a NaN point.
                if (graphType == EnumGraph.TauFlexuralMobilised || graphType == EnumGraph.TauShearMobilised)
                {
                    if (xPos > 100)
                    {
                        if (prevX <= 100 && !double.IsNaN(prevX) && !double.IsNaN(prevLevel))
                        {
                            XSeriesExceedY1.DataPointValues.Add(new DataPoint(100, Utils.LinearInterpolation(prevLevel, yValue, prevX, xPos, 100)));
                        }
                        XSeriesExceedY1.DataPointValues.Add(new DataPoint(xPos, yValue));
                    }
                    else
                    {
                        if (prevX > 100 && !double.IsNaN(prevX) && !double.IsNaN(prevLevel))
                        {
                            XSeriesExceedY1.DataPointValues.Add(new DataPoint(100, Utils.LinearInterpolation(prevLevel, yValue, prevX, xPos, 100)));
                        }
                        XSeriesExceedY1.DataPointValues.Add(new DataPoint(double.NaN, yValue));
                    }
                    // The previous values are updated only inside the rate branch, so they stay
                    // NaN for all other graph types.
                    prevLevel = yValue;
                    prevX = xPos;
                }

            }
            // Each setter is optional; every call in this class supplies all four.
            if (setXMin != null)
            {
                setXMin(minX);
            }
            if (setXMax != null)
            {
                setXMax(maxX);
            }
            if (setZMin != null)
            {
                setZMin(minLevel);
            }
            if (setZMax != null)
            {
                setZMax(maxLevel);
            }
            // The collection receives the negative envelope, then the positive envelope, then the
            // red series if it has any point. For graphs other than the two rates the red series
            // stays empty and is not added.
            seriesCollection.Add(XSeriesMinUlsstr);
            seriesCollection.Add(XSeriesMaxUlsstr);
            if (XSeriesExceedY1.DataPointValues.Count > 0)
            {
                seriesCollection.Add(XSeriesExceedY1);
            }
        }


        /// <summary>
        /// Adds empty series for one phase: two in BendingX and BendingY, negative then positive,
        /// and one in each other collection. AddEnvelopesSeriesGraph overwrites these slots by
        /// index, so they must be added before that method writes to them.
        /// </summary>
        protected override void AddGraphsForPhases(EnvelopeGraphResult results)
        {
            results.BendingX.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.BendingX.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.BendingY.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.BendingY.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.ShearX.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.ShearY.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.TauFlexuralMobilised.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.MCombined.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.TauShearMobilised.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.VCombined.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.TensileSteelStress.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.ConcreteCompressiveStress.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.CircularSlsCrack.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.Axial.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
        }
    }
}
