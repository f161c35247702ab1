/*
 * Builds chart series along the wall height for a rectangular section: bending moment, shear,
 * axial force, and required longitudinal and transverse steel areas. It draws them per phase and
 * as envelopes over the phases of an envelope, and every point is (value, level), so levels run on
 * the vertical axis. AddGraphsForPhases reserves placeholder slots for each phase, and
 * AddEnvelopesSeriesGraph later replaces them by index. AddGraphEnvelope and the Module2 methods
 * build boundary diagrams with BoundaryDiagramService and pass them to GenerateEnvelope.
 * GenerateEnvelope draws the max/min pair and red markers at levels flagged by the design results
 * or by IsAsInError. All paths widen or set the shared EnvelopeGraphResult.Bounds, and _typeElsElu
 * decides whether ULS or SLS data is read.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using Providers.DataFormater;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using DalveNo.DiagramManager;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Logging;
using SydeNo.ModelUtils;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using static Common.Utils;
using DataFormater = Providers.DataFormater;
using LocalizationProvider = SydeNo.Localisation.LocalizationProvider;

namespace ViewModels.Shared
{
    /// <summary>
    /// Fills the base class's graph hooks for ILoadsSection loads. GenerateEnvelope, IsAsInError
    /// and the two Module2 methods are public, so callers can also use them directly with their own
    /// series collections and needed-area diagrams.
    /// </summary>
    public class RectangularGraphGenerationService : GraphGenerationService<ILoadsSection>
    {
        public RectangularGraphGenerationService(IScageProject project, IProjectInfos projectInfos, IEnvelope envelope, EnumSlsUls typeElsElu) : base(project, projectInfos, envelope, typeElsElu)
        { }

        /// <summary>
        /// Supplies the phase's LoadsSection list unchanged as its loads.
        /// </summary>
        protected override IList<ILoadsSection> GetLoads(IPhase phase)
        {
            return phase.LoadsSection;
        }

        /// <summary>
        /// Adds the envelope's longitudinal and transverse steel data through AddAsTransLongMinMax,
        /// using the ULS steel and concrete designs. The helper reads results.Bounds.MinZ and MaxZ,
        /// so it depends on whatever level range earlier calls left in Bounds. A null results adds
        /// nothing.
        /// </summary>
        public override void AddEnvelopeGraphs(EnvelopeGraphResult results)
        {
            if (results is null)
            {
                return;
            }
           
            // Any exception is logged with its message and stack trace through the located
            // ILoggerService and is not rethrown, so a failure shows only in the log and the
            // caller carries on.
            try
            {
                IRectangularSectionGeometry rectangularSection;
                // With any work width other than Cage, a 1 m wide section of the project
                // thickness is used. With Cage the project geometry is used as it is.
                if (_project.WorkWidth != EnumWorkWidth.Cage)
                {
                    rectangularSection = new RectangularSectionGeometry
                    {
                        Width = Length.FromMeters(1),
                        Thickness = _project.CalculationParameters.RectangularSectionGeometry.Thickness,
                    };
                }
                else
                {
                    rectangularSection = _project.CalculationParameters.RectangularSectionGeometry;
                }

                // Each steel design takes gammaS and alphaE from the partial factors of the
                // envelope's ULS or SLS situation; both concrete designs use the same concrete and
                // design parameters.
                var steelDesignUls = new SteelDesign(_project.WallMaterial.Steel, _project.WallMaterial.PartialFactors[_envelope.UlsSituation].GammaS, _project.WallMaterial.PartialFactors[_envelope.UlsSituation].AlphaE);
                var steelDesignSls = new SteelDesign(_project.WallMaterial.Steel, _project.WallMaterial.PartialFactors[_envelope.SlsSituation].GammaS, _project.WallMaterial.PartialFactors[_envelope.SlsSituation].AlphaE);
                var concreteDesignUls = new ConcreteDesign(_project.WallMaterial.Concrete, _project.WallMaterial.ConcreteDesignParameters);
                var concreteDesignSls = new ConcreteDesign(_project.WallMaterial.Concrete, _project.WallMaterial.ConcreteDesignParameters);

                // Passes the Z range from results.Bounds, the Dtop and Dbottom phasage parameters,
                // and the results.AsLong and results.AsTrans collections.
                LoadsResultsServiceHelpers.AddAsTransLongMinMax(rectangularSection, results, results.Bounds.MinZ, results.Bounds.MaxZ, steelDesignUls, _projectInfos, concreteDesignUls, _project.Phasage.PhasageParameters.Dtop, _project.Phasage.PhasageParameters.Dbottom, results.AsLong, results.AsTrans);
            }
            catch(Exception ex)
            {
                var logger = CommonServiceLocator.ServiceLocator.Current.GetInstance<ILoggerService>();
                logger.Error(ex.Message + ": " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Draws one phase's own curves: M+ and M-, V, N, both longitudinal steel sides, transverse
        /// steel and the red compressed-steel markers. It then stores them in the phase's reserved
        /// slots of envelopeGraphResult and widens its force and steel bounds. The steel series get
        /// no points when modelValid is false, or for load results without Results. A phase without
        /// PhaseResult adds nothing.
        /// </summary>
        protected override void AddEnvelopesSeriesGraph(IPhase phase, int phaseIndex, Color color,EnvelopeGraphResult envelopeGraphResult, bool modelValid)
        {
            // The ChangeBendingMomentSignConvention option read here decides the sign of every
            // moment point and which moment feeds MaxM and MinM.
            var options = CommonServiceLocator.ServiceLocator.Current.GetInstance<IOptionFile>();
            if (phase.PhaseResult is null)
            {
                return;
            }

            var diagramMoment = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nM+",
                Graphlegend = phase.GetComputedName() + " M",
                ShowInLegend = true
            };

            var diagramMomentNeg = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nM-"
            };

            var diagramAsLongMax = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\n" + LocalizationProvider.Get("AsLongTop"),
                Graphlegend = phase.GetComputedName() + " " + LocalizationProvider.Get("AsLong"),
                ShowInLegend = true
            };

            var diagramAsLongMin = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\n" + LocalizationProvider.Get("AsLongBottom"),
            };
            var diagramAsTrans = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\n" + LocalizationProvider.Get("AsTrans"),
                Graphlegend = phase.GetComputedName() + " " + LocalizationProvider.Get("AsTrans"),
                ShowInLegend = true
            };

            // The compressed-steel markers are red, thicker and kept out of the table. They get
            // the area value only at levels where the design reports As2Needed and NaN elsewhere,
            // so they carry values only at those levels.
            var diagramAsCompressed = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 3,
                Color = Colors.Red,
                ShowInTable = false,
                Graphlegend = LocalizationProvider.Get("AsCompressed") ?? "",
                ShowInLegend = true
            };
            var diagramAsCompressedNeg = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 3,
                Color = Colors.Red,
                ShowInTable = false
            };

            var diagramShear = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nV",
                Graphlegend = phase.GetComputedName() + " V",
                ShowInLegend = true
            };

            var diagramForce = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                Title = phase.GetComputedName() + "\nN",
                Graphlegend = phase.GetComputedName() + " N",
                ShowInLegend = true
            };

            // The range starts at the opposite extremes so the first level sets both ends. With an
            // empty LoadResults the extremes themselves are written to Bounds at the end.
            var minZ = double.MaxValue;
            var maxZ = double.MinValue;

            IRectangularSectionGeometry rectangularSection;
            if (_project.WorkWidth != EnumWorkWidth.Cage)
            {
                rectangularSection = new RectangularSectionGeometry
                {
                    Width = Length.FromMeters(1),
                    Thickness = _project.CalculationParameters.RectangularSectionGeometry.Thickness,
                };
            }
            else
            {
                rectangularSection = _project.CalculationParameters.RectangularSectionGeometry;
            }

            var steelDesignUls = new SteelDesign(_project.WallMaterial.Steel, _project.WallMaterial.PartialFactors[_envelope.UlsSituation].GammaS, _project.WallMaterial.PartialFactors[_envelope.UlsSituation].AlphaE);
            var steelDesignSls = new SteelDesign(_project.WallMaterial.Steel, _project.WallMaterial.PartialFactors[_envelope.SlsSituation].GammaS, _project.WallMaterial.PartialFactors[_envelope.SlsSituation].AlphaE);
            var concreteDesignUls = new ConcreteDesign(_project.WallMaterial.Concrete, _project.WallMaterial.ConcreteDesignParameters);
            var concreteDesignSls = new ConcreteDesign(_project.WallMaterial.Concrete, _project.WallMaterial.ConcreteDesignParameters);

            // Each load result adds one point to every force series at its level. The ULS or SLS
            // torsor is picked by _typeElsElu.
            foreach (var x in phase.PhaseResult.LoadResults)
            {
                var section = _typeElsElu == EnumSlsUls.Sls ? x.Loads.Sls : x.Loads.Uls;

                // Levels and forces are converted to the project unit system through DataFormater
                // before plotting, so points and bounds share the displayed units.
                var level = DataFormater.DataFormater.Formater(x.Loads.Level, EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem);
                var mpos = DataFormater.DataFormater.Formater(section.MPos, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_projectInfos.UnitSystem);
                var mneg = DataFormater.DataFormater.Formater(section.MNeg, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_projectInfos.UnitSystem);

                var v = DataFormater.DataFormater.Formater(section.V, EnumDataFormat.KiloNewtonForce).GetDouble(_projectInfos.UnitSystem);
                var n = DataFormater.DataFormater.Formater(section.N, EnumDataFormat.KiloNewtonForce).GetDouble(_projectInfos.UnitSystem);

                // With the reversed convention both moments are negated, so the negated MNeg
                // widens the upper bound and the negated MPos the lower one. Example: MPos 80 and
                // MNeg -20 give mpos -80 and mneg 20, so MaxM is widened with 20 and MinM with
                // -80.
                if (options.ChangeBendingMomentSignConvention)
                {
                    mpos = -mpos;
                    mneg = -mneg;
                    envelopeGraphResult.Bounds.MaxM = Math.Max(envelopeGraphResult.Bounds.MaxM, mneg);
                    envelopeGraphResult.Bounds.MinM = Math.Min(envelopeGraphResult.Bounds.MinM, mpos);
                }
                else
                {
                    envelopeGraphResult.Bounds.MaxM = Math.Max(envelopeGraphResult.Bounds.MaxM, mpos);
                    envelopeGraphResult.Bounds.MinM = Math.Min(envelopeGraphResult.Bounds.MinM, mneg);
                }

                // V and N bounds are only widened, never reset, so they gather the extremes of
                // every call made on the same result.
                envelopeGraphResult.Bounds.MaxV = Math.Max(envelopeGraphResult.Bounds.MaxV, v);
                envelopeGraphResult.Bounds.MaxN = Math.Max(envelopeGraphResult.Bounds.MaxN, n);

                envelopeGraphResult.Bounds.MinV = Math.Min(envelopeGraphResult.Bounds.MinV, v);
                envelopeGraphResult.Bounds.MinN = Math.Min(envelopeGraphResult.Bounds.MinN, n);

                // OxyPlot's DataPoint holds only X and Y and the chart table is read-only, so the
                // points are shown, not edited back into the section.
                diagramShear.DataPointValues.Add(new OxyPlot.DataPoint(v, level));
                diagramForce.DataPointValues.Add(new OxyPlot.DataPoint(n, level));

                // This phase's level range is kept locally and written to Bounds after the loop.
                if (level < minZ)
                {
                    minZ = level;
                }

                if (level > maxZ)
                {
                    maxZ = level;
                }

                diagramMoment.DataPointValues.Add(new OxyPlot.DataPoint(mpos, level));
                diagramMomentNeg.DataPointValues.Add(new OxyPlot.DataPoint(mneg, level));

                // Steel points are added only for a valid model and a load result that has
                // Results. Otherwise the steel series hold fewer points than the force series.
                if (modelValid)
                {
                    if (x?.Results != null)
                    {
                        // The longitudinal sides come from the ULS or SLS required sections,
                        // following _typeElsElu.
                        ISteelSectionsSet designSteel = null;
                        if (_typeElsElu == EnumSlsUls.Uls)
                        {
                            designSteel = x.RequiredSteelSectionsUls;
                        }
                        else
                        {
                            designSteel = x.RequiredSteelSectionsSls;
                        }

                        // AsLeft is negated so the left side plots on the negative side of the
                        // axis and AsRight on the positive side; for example, AsLeft 5 cm² and
                        // AsRight 8 cm² plot at -5 and 8. Transverse steel is always read from the
                        // ULS sections, whatever _typeElsElu is.
                        var asMaxTmp = -DataFormater.DataFormater.Formater(designSteel.AsLeft.Section, EnumDataFormat.SquareCentimeterArea).GetDouble(_projectInfos.UnitSystem);
                        var asMinTmp = DataFormater.DataFormater.Formater(designSteel.AsRight.Section, EnumDataFormat.SquareCentimeterArea).GetDouble(_projectInfos.UnitSystem);
                        var asTransTmp = DataFormater.DataFormater.Formater(x.RequiredSteelSectionsUls.AsTrans.Section, EnumDataFormat.SquareCentimeterArea).GetDouble(_projectInfos.UnitSystem);

                        asMaxTmp = LoadsResultsServiceHelpers.SecuriseInfinity(asMaxTmp);
                        asMinTmp = LoadsResultsServiceHelpers.SecuriseInfinity(asMinTmp);
                        asTransTmp = LoadsResultsServiceHelpers.SecuriseInfinity(asTransTmp);

                        // A NaN left area skips the bounds and the marker. The NaN point is still
                        // added to diagramAsLongMin below, so that series keeps one point per
                        // processed level.
                        if (!double.IsNaN(asMaxTmp))
                        {
                            // The negative-flexure As2Needed flag of the chosen limit state marks
                            // the left side. The marker takes the left area there and NaN
                            // otherwise.
                            var asMax = false;
                            if (_typeElsElu == EnumSlsUls.Uls)
                            {
                                asMax = x.Results.Design.Uls.NegativeFlexural.As2Needed;
                            }
                            else
                            {
                                asMax = x.Results.Design.Sls.NegativeFlexural.As2Needed;
                            }

                            diagramAsCompressedNeg.DataPointValues.Add(new OxyPlot.DataPoint(asMax ? asMaxTmp : double.NaN, level));
                            envelopeGraphResult.Bounds.MaxAsLong = Math.Max(envelopeGraphResult.Bounds.MaxAsLong, asMaxTmp);
                            envelopeGraphResult.Bounds.MinAsLong = Math.Min(envelopeGraphResult.Bounds.MinAsLong, asMaxTmp);
                        }
                        
                        // diagramAsLongMin receives the negated left side, and diagramAsLongMax
                        // below receives the right side.
                        diagramAsLongMin.DataPointValues.Add(new OxyPlot.DataPoint(asMaxTmp, level));

                        if (!double.IsNaN(asMinTmp))
                        {
                            // The positive-flexure As2Needed flag marks the right side, the same
                            // way as the left.
                            var asMin = false;
                            if (_typeElsElu == EnumSlsUls.Uls)
                            {
                                asMin = x.Results.Design.Uls.PositiveFlexural.As2Needed;
                            }
                            else
                            {
                                asMin = x.Results.Design.Sls.PositiveFlexural.As2Needed;
                            }
                            diagramAsCompressed.DataPointValues.Add(new OxyPlot.DataPoint(asMin ? asMinTmp : double.NaN, level));
                            envelopeGraphResult.Bounds.MaxAsLong = Math.Max(envelopeGraphResult.Bounds.MaxAsLong, asMinTmp);
                            envelopeGraphResult.Bounds.MinAsLong = Math.Min(envelopeGraphResult.Bounds.MinAsLong, asMinTmp);
                        }

                        diagramAsLongMax.DataPointValues.Add(new OxyPlot.DataPoint(asMinTmp, level));

                        // Transverse bounds skip NaN the same way; the point itself is added
                        // regardless.
                        if (!double.IsNaN(asTransTmp))
                        {
                            envelopeGraphResult.Bounds.MaxAsTrans = Math.Max(envelopeGraphResult.Bounds.MaxAsTrans, asTransTmp);
                            envelopeGraphResult.Bounds.MinAsTrans = Math.Min(envelopeGraphResult.Bounds.MinAsTrans, asTransTmp);
                        }

                        diagramAsTrans.DataPointValues.Add(new OxyPlot.DataPoint(asTransTmp, level));
                    }
                }
            }

            // Bending slot 2k holds M- and slot 2k+1 holds M+ for phase index k. These indexed
            // slots, and the ones below, are the placeholders AddGraphsForPhases adds, so they
            // must already exist up to this phase index.
            envelopeGraphResult.Bending[phaseIndex * 2] = diagramMomentNeg;
            envelopeGraphResult.Bending[(phaseIndex * 2) + 1] = diagramMoment;

            envelopeGraphResult.Shear[phaseIndex] = diagramShear;
            envelopeGraphResult.Axial[phaseIndex] = diagramForce;
            
            // AsLong slot 2k gets the right side (diagramAsLongMax) and slot 2k+1 the left side.
            // The two marker series are appended with Add instead, after whatever the collection
            // holds at this point.
            envelopeGraphResult.AsLong[phaseIndex * 2] = diagramAsLongMax;
            envelopeGraphResult.AsLong[(phaseIndex * 2) + 1] = diagramAsLongMin;
            envelopeGraphResult.AsLong.Add(diagramAsCompressed);
            envelopeGraphResult.AsLong.Add(diagramAsCompressedNeg);

            // The Z bounds are set to this phase's own range, not widened.
            envelopeGraphResult.Bounds.MaxZ = maxZ;
            envelopeGraphResult.Bounds.MinZ = minZ;

            envelopeGraphResult.AsTrans[phaseIndex] = diagramAsTrans;
        }

        /// <summary>
        /// Builds envelope curves over all phases of _envelope for each asked graph.
        /// BoundaryDiagramService turns the phase results into a boundary diagram from a positive
        /// and a negative selector, and GenerateEnvelope draws it and reports ranges through
        /// setters. Here the value setters assign Bounds directly, replacing earlier values, while
        /// the Z setters only widen MinZ and MaxZ. A null list, or any phase without PhaseResult,
        /// adds nothing.
        /// </summary>
        protected override void AddGraphEnvelope(List<EnumGraph> graphAsked, EnvelopeGraphResult envelopeGraphResult, bool modelValid)
        {
            if (graphAsked is null)
            {
                return;
            }

            // The torsor and steel-set selectors are fixed once for SLS or ULS, so the per-point
            // lambdas below need not test _typeElsElu.
            Func<ILoadsSectionResults, ITorsor> getTorsor = null; 
            if(_typeElsElu == EnumSlsUls.Sls)
            {
                getTorsor = x => x.Loads.Sls;
            }
            else
            {
                getTorsor = x => x.Loads.Uls;
            }

            Func<ILoadsSectionResults, ISteelSectionsSet> getDesign = null; 
            if (_typeElsElu == EnumSlsUls.Sls)
            {
                getDesign = x => x.RequiredSteelSectionsSls;
            }
            else
            {
                getDesign = x => x.RequiredSteelSectionsUls;
            }

            List<IBoundaryDiagramResult> diagram = null;

            var phaseResults = _project.Phasage.GetPhasesForEnvelope(_envelope).Select(x => x.PhaseResult).ToList();

            if(phaseResults.Any(x => x is null))
            {
                return;
            }

            // Each entry draws and appends a fresh pair of series, so a duplicated graph in
            // graphAsked is drawn twice; unknown graph kinds are ignored.
            foreach (var graph in graphAsked)
            {
                switch (graph)
                {
                    case EnumGraph.Bending:
                        // The positive side is MPos and the negative side MNeg, both converted to
                        // the unit system.
                        diagram = new BoundaryDiagramService<IPhaseResult, ILoadsSectionResults>(phaseResults, x => DataFormater.DataFormater.Formater(getTorsor(x).MPos, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_projectInfos.UnitSystem), x => DataFormater.DataFormater.Formater(getTorsor(x).MNeg, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_projectInfos.UnitSystem)).Calculate();
                        GenerateEnvelope(diagram, phaseResults, envelopeGraphResult.Bending, _typeElsElu, graph, "M", x => envelopeGraphResult.Bounds.MinM = x, x => envelopeGraphResult.Bounds.MaxM = x, x => envelopeGraphResult.Bounds.MinZ = Math.Min(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Math.Max(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    case EnumGraph.Shear:
                        // Each side uses its own VPos or VNeg when that raw value is nonzero.
                        // Otherwise it falls back to V, kept only if it has that side's sign and 0
                        // if not. Example: VPos 0, VNeg 0 and V -12 give 0 on the positive side
                        // and -12 on the negative side.
                        diagram = new BoundaryDiagramService<IPhaseResult, ILoadsSectionResults>(phaseResults, x => { if (getTorsor(x).VPos.Value != 0) return DataFormater.DataFormater.Formater(getTorsor(x).VPos, EnumDataFormat.KiloNewtonForce).GetDouble(_projectInfos.UnitSystem); var res = DataFormater.DataFormater.Formater(getTorsor(x).V, EnumDataFormat.KiloNewtonForce).GetDouble(_projectInfos.UnitSystem); if (res > 0) return res; return 0; }, x => { if(getTorsor(x).VNeg.Value != 0) return DataFormater.DataFormater.Formater(getTorsor(x).VNeg, EnumDataFormat.KiloNewtonForce).GetDouble(_projectInfos.UnitSystem); var res = DataFormater.DataFormater.Formater(getTorsor(x).V, EnumDataFormat.KiloNewtonForce).GetDouble(_projectInfos.UnitSystem); if (res < 0) return res; return 0; }).Calculate();
                        GenerateEnvelope(diagram, phaseResults, envelopeGraphResult.Shear, _typeElsElu, graph, "V", x => envelopeGraphResult.Bounds.MinV = x, x => envelopeGraphResult.Bounds.MaxV = x, x => envelopeGraphResult.Bounds.MinZ = Math.Min(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Math.Max(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    case EnumGraph.Axial:
                        // Axial force follows the same fallback rule with NPos, NNeg and N.
                        diagram = new BoundaryDiagramService<IPhaseResult, ILoadsSectionResults>(phaseResults, x => { if (getTorsor(x).NPos.Value != 0) return DataFormater.DataFormater.Formater(getTorsor(x).NPos, EnumDataFormat.KiloNewtonForce).GetDouble(_projectInfos.UnitSystem); var res = DataFormater.DataFormater.Formater(getTorsor(x).N, EnumDataFormat.KiloNewtonForce).GetDouble(_projectInfos.UnitSystem); if (res > 0) return res; return 0; }, x => { if (getTorsor(x).NNeg.Value != 0) return DataFormater.DataFormater.Formater(getTorsor(x).NNeg, EnumDataFormat.KiloNewtonForce).GetDouble(_projectInfos.UnitSystem); var res = DataFormater.DataFormater.Formater(getTorsor(x).N, EnumDataFormat.KiloNewtonForce).GetDouble(_projectInfos.UnitSystem); if (res < 0) return res; return 0; }).Calculate();
                        GenerateEnvelope(diagram, phaseResults, envelopeGraphResult.Axial, _typeElsElu, graph, "N", x => envelopeGraphResult.Bounds.MinN = x, x => envelopeGraphResult.Bounds.MaxN = x, x => envelopeGraphResult.Bounds.MinZ = Math.Min(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Math.Max(envelopeGraphResult.Bounds.MaxZ, x));
                        break;
                    case EnumGraph.Longitudinal:
                        // With an invalid model no curve is drawn, and the longitudinal bounds,
                        // including both required minima, are set to zero.
                        if (!modelValid)
                        {
                            envelopeGraphResult.Bounds.MinAsLong = 0;
                            envelopeGraphResult.Bounds.MaxAsLong = 0;
                            envelopeGraphResult.Bounds.MinRequiredAsLongBottom = 0;
                            envelopeGraphResult.Bounds.MinRequiredAsLongTop = 0;
                        }
                        else
                        {
                            // The right-side area is the positive side and the negated left-side
                            // area the negative side, matching the per-phase curves.
                            diagram = new BoundaryDiagramService<IPhaseResult, ILoadsSectionResults>(phaseResults, x => DataFormater.DataFormater.Formater(getDesign(x).AsRight.Section, EnumDataFormat.SquareCentimeterArea).GetDouble(_projectInfos.UnitSystem), x => - DataFormater.DataFormater.Formater(getDesign(x).AsLeft.Section, EnumDataFormat.SquareCentimeterArea).GetDouble(_projectInfos.UnitSystem)).Calculate();
                            GenerateEnvelope(diagram, phaseResults, envelopeGraphResult.AsLong, _typeElsElu, graph, "AsLong", x => envelopeGraphResult.Bounds.MinAsLong = x,x => envelopeGraphResult.Bounds.MaxAsLong = x, x => envelopeGraphResult.Bounds.MinZ = Math.Min(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Math.Max(envelopeGraphResult.Bounds.MaxZ, x));
                        }
                        break;
                    case EnumGraph.Transversal:
                        // With an invalid model no transverse curve is drawn and its bounds are
                        // zeroed. Otherwise a single selector reads the ULS transverse area,
                        // whatever _typeElsElu is.
                        if (!modelValid)
                        {
                            envelopeGraphResult.Bounds.MinAsTrans = 0;
                            envelopeGraphResult.Bounds.MaxAsTrans = 0;
                            envelopeGraphResult.Bounds.MinRequiredAsTrans = 0;
                        }
                        else
                        {
                            diagram = new BoundaryDiagramService<IPhaseResult, ILoadsSectionResults>(phaseResults, x => DataFormater.DataFormater.Formater(x.RequiredSteelSectionsUls.AsTrans.Section, EnumDataFormat.SquareCentimeterArea).GetDouble(_projectInfos.UnitSystem)).Calculate();
                            GenerateEnvelope(diagram, phaseResults, envelopeGraphResult.AsTrans, _typeElsElu, graph, "AsTrans", x => envelopeGraphResult.Bounds.MinAsTrans = x, x => envelopeGraphResult.Bounds.MaxAsTrans = x, x => envelopeGraphResult.Bounds.MinZ = Math.Min(envelopeGraphResult.Bounds.MinZ, x), x => envelopeGraphResult.Bounds.MaxZ = Math.Max(envelopeGraphResult.Bounds.MaxZ, x));
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Turns a boundary diagram into a Maroon pair of curves titled title+"+" (from XPos) and
        /// title+"-" (from XNeg), with levels in metres or converted to feet. For longitudinal and
        /// cage graphs it adds red marker series as well. Value and level ranges go to the optional
        /// setters after the loop, and the series are appended in the order min, max, min marker,
        /// max marker. diagramLeft and diagramRight are read only for the cage graphs.
        /// </summary>
        public void GenerateEnvelope(List<IBoundaryDiagramResult> boundaryDiagram, List<IPhaseResult> phaseResults, ISeriesCollection seriesCollection, EnumSlsUls typeElsElu, EnumGraph graphType, string title, Action<double> setXMin, Action<double> setXMax, Action<double> setZMin, Action<double> setZMax, double levelConstraint = 0, OxyPlot.LineStyle lineStyle = OxyPlot.LineStyle.Solid, List<Tuple<Length, Area>> diagramLeft=null , List<Tuple<Length, Area>> diagramRight = null)
        {
            var options = CommonServiceLocator.ServiceLocator.Current.GetInstance<IOptionFile>();

            var diagramMax = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = Colors.Maroon,
                LineStyle = lineStyle,
                Title = title + "+",
                Graphlegend = title,
                ShowInLegend = true
            };

            var diagramMin = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = Colors.Maroon,
                LineStyle = lineStyle,
                Title = title + "-"
            };

            LineSeries inErrorDiagramMin = null;
            LineSeries inErrorDiagramMax = null;

            // Marker series exist only for these three graph types; for other types they stay null
            // and are never used.
            if (graphType == EnumGraph.Longitudinal || graphType == EnumGraph.CageLongitudinal || graphType == EnumGraph.CageTransversal)
            {
                inErrorDiagramMax = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<OxyPlot.DataPoint>(),
                    StrokeThickness = 3,
                    Color = Colors.Red,
                    ShowInTable = false,
                    Graphlegend = LocalizationProvider.Get("AsCompressed") ?? "",
                    ShowInLegend = true
                };
                inErrorDiagramMin = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<OxyPlot.DataPoint>(),
                    StrokeThickness = 3,
                    Color = Colors.Red,
                    ShowInTable = false
                };
            }

            // min and max follow the level range of all items; minTmp and maxTmp follow the value
            // range of items inside the top/bottom band only.
            var min = double.MaxValue;
            var max = double.MinValue;

            var minTmp = double.MaxValue;
            var maxTmp = double.MinValue;

            // An empty diagram leaves top and bottom at 0, adds no points, and the setters receive
            // the starting extremes.
            var top = 0.0;
            var bottom = 0.0;

            if (boundaryDiagram.Count > 0)
            {
                // In metric, levelConstraint pulls the band in from the first and last Z. In
                // imperial, those Z values are only converted to feet and levelConstraint is not
                // applied. Example: first Z 10, last Z 0 and levelConstraint 0.5 give top 9.5 and
                // bottom 0.5, so levels 10 and 0 are drawn at value 0.
                top = _projectInfos.UnitSystem == EnumUnitSystem.Metric ? boundaryDiagram[0].Z - levelConstraint : Length.FromMeters(boundaryDiagram[0].Z).Feet;
                bottom = _projectInfos.UnitSystem == EnumUnitSystem.Metric ? boundaryDiagram[boundaryDiagram.Count - 1].Z + levelConstraint : Length.FromMeters(boundaryDiagram[boundaryDiagram.Count - 1].Z).Feet;
            }

            int i = 0;
            for(int indx = 0; indx < boundaryDiagram.Count; indx++)
            {
                var item = boundaryDiagram[indx];
                // Only the plotted level is converted; the marker checks below keep comparing
                // item.Z in metres.
                var level = _projectInfos.UnitSystem == EnumUnitSystem.Metric ? item.Z : Length.FromMeters(item.Z).Feet;

                if (level < min)
                {
                    min = level;
                }

                if (level > max)
                {
                    max = level;
                }

                // Levels outside the band plot at value 0 and leave minTmp and maxTmp alone,
                // though they still count for min and max.
                if (level > top || level < bottom)
                {
                    diagramMax.DataPointValues.Add(new OxyPlot.DataPoint(0, level));
                    diagramMin.DataPointValues.Add(new OxyPlot.DataPoint(0, level));
                }
                else
                {
                    // XPos is held in valMin and drawn in diagramMax, and XNeg is held in valMax
                    // and drawn in diagramMin.
                    var valMin = item.XPos;
                    var valMax = item.XNeg;

                    // Only bending is negated under the reversed convention. The range then takes
                    // its top from the negated XNeg and its bottom from the negated XPos. Example:
                    // XPos 50 and XNeg -30 give maxTmp 50 and minTmp -30 normally, but 30 and -50
                    // for reversed bending.
                    if(options.ChangeBendingMomentSignConvention)
                    {
                        if(graphType == EnumGraph.Bending)
                        {
                            valMin = -valMin;
                            valMax = -valMax;

                            maxTmp = Math.Max(maxTmp, valMax);
                            minTmp = Math.Min(minTmp, valMin);
                        }
                        else
                        {
                            maxTmp = Math.Max(maxTmp, valMin);
                            minTmp = Math.Min(minTmp, valMax);
                        }
                    }
                    else
                    {
                        maxTmp = Math.Max(maxTmp, valMin);
                        minTmp = Math.Min(minTmp, valMax);
                    }

                    // The ranges above use the raw values; only the plotted points pass through
                    // SecuriseInfinity.
                    valMin = LoadsResultsServiceHelpers.SecuriseInfinity(valMin);
                    valMax = LoadsResultsServiceHelpers.SecuriseInfinity(valMax);

                    diagramMax.DataPointValues.Add(new OxyPlot.DataPoint(valMin, level));
                    diagramMin.DataPointValues.Add(new OxyPlot.DataPoint(valMax, level));

                    // For longitudinal steel, i walks phaseResults[0].LoadResults to the first
                    // load result whose Z is not above item.Z. i is never reset, so both lists are
                    // expected to run from top to bottom.
                    if(graphType == EnumGraph.Longitudinal)
                    {
                        for(; i < phaseResults[0].LoadResults.Count && phaseResults[0].LoadResults[i].GetZ() > item.Z; i++)
                        { }

                        var inError = false;
                        var inError2 = false;

                        // The As2Needed flags at index i are ORed over all phases, so one phase
                        // needing compression steel marks the level. The index found in the first
                        // phase is used for every phase. If no such load result is left, no marker
                        // point is added at this level.
                        if(i < phaseResults[0].LoadResults.Count)
                        {
                            foreach (var phaseResult in phaseResults)
                            {
                                // The negative-flexure flag gates the XNeg-side marker and the
                                // positive-flexure flag the XPos side; a NaN side is never
                                // flagged.
                                if (!double.IsNaN(valMax))
                                {
                                    if (typeElsElu == EnumSlsUls.Uls)
                                    {
                                        inError |= phaseResult.LoadResults[i].Results.Design.Uls.NegativeFlexural.As2Needed;
                                    }
                                    else
                                    {
                                        inError |= phaseResult.LoadResults[i].Results.Design.Sls.NegativeFlexural.As2Needed;
                                    }
                                }

                                if (!double.IsNaN(valMin))
                                {
                                    if (typeElsElu == EnumSlsUls.Uls)
                                    {
                                        inError2 |= phaseResult.LoadResults[i].Results.Design.Uls.PositiveFlexural.As2Needed;
                                    }
                                    else
                                    {
                                        inError2 |= phaseResult.LoadResults[i].Results.Design.Sls.PositiveFlexural.As2Needed;
                                    }
                                }
                            }
                            // Unflagged levels get NaN, so the markers keep a value only where
                            // compression steel is reported.
                            inErrorDiagramMax.DataPointValues.Add(new OxyPlot.DataPoint(inError ? valMax : double.NaN, level));
                            inErrorDiagramMin.DataPointValues.Add(new OxyPlot.DataPoint(inError2 ? valMin : double.NaN, level));
                        }
                    }
                    else if (graphType == EnumGraph.CageLongitudinal || graphType == EnumGraph.CageTransversal)
                    {
                        if (diagramLeft != null)
                        {
                            if (IsAsInError(diagramLeft, -valMax, item.Z))
                            {
                                inErrorDiagramMax.DataPointValues.Add(new OxyPlot.DataPoint(valMax, level));
                            }
                            else
                            {
                                inErrorDiagramMax.DataPointValues.Add(new OxyPlot.DataPoint(double.NaN, level));
                            }
                        }

                        if (diagramRight != null)
                        {
                            if (IsAsInError(diagramRight, valMin, item.Z))
                            {
                                inErrorDiagramMin.DataPointValues.Add(new OxyPlot.DataPoint(valMin, level));
                            }
                            else
                            {
                                inErrorDiagramMin.DataPointValues.Add(new OxyPlot.DataPoint(double.NaN, level));
                            }
                        }
                    }
                }
            }

            // The setters run once with the final ranges; each caller's lambda decides whether to
            // assign or widen.
            if (setXMin != null)
                    setXMin(minTmp);

                if (setXMax != null)
                    setXMax(maxTmp);

                if (setZMin != null)
                    setZMin(min);

                if (setZMax != null)
                    setZMax(max);
                      
            seriesCollection.Add(diagramMin);
            seriesCollection.Add(diagramMax);

            if (graphType == EnumGraph.Longitudinal || graphType == EnumGraph.CageLongitudinal || graphType == EnumGraph.CageTransversal)
            {
                seriesCollection.Add(inErrorDiagramMin);
                seriesCollection.Add(inErrorDiagramMax);
            }
        }

        /// <summary>
        /// Draws dashed M+ and M- curves, hidden from the table, from the given load sections,
        /// using ULS or SLS values by _typeElsElu. It widens the M bounds with the same sign
        /// handling as the phase curves. The pair is appended to Bending as M- then M+, after
        /// whatever Bending already holds.
        /// </summary>
        protected override void AddLoadSectionsInitialSeriesGraph(Color color, EnvelopeGraphResult envelopeGraphResult, IList<ILoadsSection> loads)
        {
            var options = CommonServiceLocator.ServiceLocator.Current.GetInstance<IOptionFile>();
            var diagramMomentPos = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                LineStyle = OxyPlot.LineStyle.Dash,
                Color = color,
                ShowInTable = false
            };
            var diagramMomentNeg = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                LineStyle = OxyPlot.LineStyle.Dash,
                Color = color,
                ShowInTable = false
            };

            foreach (var loadSection in loads)
            {
                var level = DataFormater.DataFormater.Formater(loadSection.Level, EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem);
                var mpos = _typeElsElu == EnumSlsUls.Uls ? DataFormater.DataFormater.Formater(loadSection.Uls.MPos, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_projectInfos.UnitSystem) : DataFormater.DataFormater.Formater(loadSection.Sls.MPos, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_projectInfos.UnitSystem);
                var mneg = _typeElsElu == EnumSlsUls.Uls ? DataFormater.DataFormater.Formater(loadSection.Uls.MNeg, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_projectInfos.UnitSystem) : DataFormater.DataFormater.Formater(loadSection.Sls.MNeg, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_projectInfos.UnitSystem);

                if (options.ChangeBendingMomentSignConvention)
                {
                    mpos = -mpos;
                    mneg = -mneg;

                    envelopeGraphResult.Bounds.MaxM = Math.Max(envelopeGraphResult.Bounds.MaxM, mneg);
                    envelopeGraphResult.Bounds.MinM = Math.Min(envelopeGraphResult.Bounds.MinM, mpos);
                    
                }
                else
                {
                    envelopeGraphResult.Bounds.MaxM = Math.Max(envelopeGraphResult.Bounds.MaxM, mpos);
                    envelopeGraphResult.Bounds.MinM = Math.Min(envelopeGraphResult.Bounds.MinM, mneg);
                }

                diagramMomentPos.DataPointValues.Add(new OxyPlot.DataPoint(mpos, level));
                diagramMomentNeg.DataPointValues.Add(new OxyPlot.DataPoint(mneg, level));
            }

            envelopeGraphResult.Bending.Add(diagramMomentNeg);
            envelopeGraphResult.Bending.Add(diagramMomentPos);
        }

        /// <summary>
        /// Tests a plotted area against a needed-area diagram of (level, area) entries at level z
        /// in metres. A null or empty diagram, or a z below every entry, counts as in error.
        /// Otherwise it interpolates the needed area at z from the first entry at or below z and
        /// the entry before it, then compares.
        /// </summary>
        public static bool IsAsInError(List<Tuple<Length, Area>> neededSection, double section, double z)
        {
            if (neededSection == null || neededSection.Count == 0)
            {
                return true;
            }

            var i = 0;
            // The walk stops at the first entry whose level is not above z, so the entries are
            // expected from top to bottom.
            while (neededSection.Count > i && neededSection[i].Item1.Meters > z)
            {
                i++;
            }

            if (i >= neededSection.Count) // Found nothing
            {
                return true;
            }

            // The first entry has no entry before it, so the other interpolation end is taken as
            // level 0 m with area 0 cm².
            var lastZ = i == 0 ? 0 : neededSection[i - 1].Item1.Meters;
            var lastAs = i == 0 ? 0 : neededSection[i - 1].Item2.SquareCentimeters;

            var val = LinearInterpolation(neededSection[i].Item2.SquareCentimeters, lastAs, neededSection[i].Item1.Meters, lastZ, z);

            // For a non-negative needed area the result is true when the interpolated value is
            // below section; for a negative one, when it is above. Example: interpolated 12 cm²
            // with section 15 gives true, and with section 10 gives false.
            if(neededSection[i].Item2.Value >= 0)
            {
                return val < section;
            }

            return val > section;
        }

        /// <summary>
        /// Draws the ULS transverse steel envelope as a CageTransversal graph into transGraph and
        /// widens the caller's ranges through the ref parameters. Only diagramRight is given, so
        /// only the XPos-side marker can get points; the other marker series is still added, empty.
        /// </summary>
        public void GenerateAsTransModule2(ISeriesCollection transGraph, List<IPhaseResult> phaseResults, ref double minTrans, ref double maxTrans, ref double minZ, ref double maxZ, bool cageValid, List<Tuple<Length, Area>> diagramRight)
        {
            // Lambdas cannot capture ref parameters, so the ranges go through locals that the
            // setters widen, and are copied back afterwards.
            var minTransTmp = minTrans;
            var maxTransTmp = maxTrans;
            var minZTmp = minZ;
            var maxZTmp = maxZ;

            var transDiagram = new BoundaryDiagramService<IPhaseResult, ILoadsSectionResults>(phaseResults, x => DataFormater.DataFormater.Formater(x.RequiredSteelSectionsUls.AsTrans.Section, EnumDataFormat.SquareCentimeterArea).GetDouble(_projectInfos.UnitSystem)).Calculate();
            GenerateEnvelope(transDiagram, phaseResults, transGraph, EnumSlsUls.Uls, EnumGraph.CageTransversal, LocalizationProvider.Get("AsTrans"), x => minTransTmp = Math.Min(minTransTmp, x), x => maxTransTmp = Math.Max(maxTransTmp, x), x => minZTmp = Math.Min(minZTmp, x), x => maxZTmp = Math.Max(maxZTmp, x), diagramRight: diagramRight);

            minTrans = minTransTmp;
            maxTrans = maxTransTmp;
            minZ = minZTmp;
            maxZ = maxZTmp;
        }

        /// <summary>
        /// Draws the longitudinal steel envelope into longGraph and widens the caller's ranges. As
        /// in the transverse version, the ref parameters pass through locals because lambdas cannot
        /// capture them.
        /// </summary>
        public void GenerateAsLongModule2(ISeriesCollection longGraph, List<IPhaseResult> phaseResults, ref double minLong, ref double maxLong, ref double minZ, ref double maxZ, bool cageValid, List<Tuple<Length, Area>> diagramLeft, List<Tuple<Length, Area>> diagramRight)
        {
            var minLongTmp = minLong;
            var maxLongTmp = maxLong;
            var minZTmp = minZ;
            var maxZTmp = maxZ;

            // At each level the envelope takes the larger of the ULS and SLS requirements on each
            // side. It is drawn as CageLongitudinal, so the markers are checked against the provided
            // diagramLeft and diagramRight.
            var longDiagram = new BoundaryDiagramService<IPhaseResult, ILoadsSectionResults>(phaseResults, x => Math.Max(DataFormater.DataFormater.Formater(x.RequiredSteelSectionsUls.AsRight.Section, EnumDataFormat.SquareCentimeterArea).GetDouble(_projectInfos.UnitSystem), DataFormater.DataFormater.Formater(x.RequiredSteelSectionsSls.AsRight.Section, EnumDataFormat.SquareCentimeterArea).GetDouble(_projectInfos.UnitSystem)), x => -Math.Max(DataFormater.DataFormater.Formater(x.RequiredSteelSectionsUls.AsLeft.Section, EnumDataFormat.SquareCentimeterArea).GetDouble(_projectInfos.UnitSystem), DataFormater.DataFormater.Formater(x.RequiredSteelSectionsSls.AsLeft.Section, EnumDataFormat.SquareCentimeterArea).GetDouble(_projectInfos.UnitSystem))).Calculate();
            GenerateEnvelope(longDiagram, phaseResults, longGraph, EnumSlsUls.Uls, EnumGraph.CageLongitudinal, LocalizationProvider.Get("AsLong"), x => minLongTmp = Math.Min(minLongTmp, x), x => maxLongTmp = Math.Max(maxLongTmp, x), x => minZTmp = Math.Min(minZTmp, x), x => maxZTmp = Math.Max(maxZTmp, x), diagramLeft: diagramLeft, diagramRight: diagramRight);

            minLong = minLongTmp;
            maxLong = maxLongTmp;
            minZ = minZTmp;
            maxZ = maxZTmp;
        }

        /// <summary>
        /// Reserves one phase's placeholder series: two Bending (M-, M+), one Shear, one AsTrans,
        /// two AsLong and one Axial. These are the slots AddEnvelopesSeriesGraph replaces at
        /// phaseIndex and phaseIndex*2.
        /// </summary>
        protected override void AddGraphsForPhases(EnvelopeGraphResult results)
        {
            results.Bending.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.Bending.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.Shear.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.AsTrans.Add (new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.AsLong.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.AsLong.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
            results.Axial.Add(new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber));
        }
    }
}
