/*
 * Builds two stress–strain charts, one for the concrete and one for the steel of a wall material,
 * and marks chosen strain points on them. SetDatas stores the material and creates the steel and
 * concrete design objects through InitMaterialsProperties. Refresh re-creates those objects, sets
 * titles and units, rebuilds every line series, renders both graphs and raises change
 * notifications. The annotation methods compute the stress at a given strain with the same
 * piecewise formulas the series draw. Strains are multiplied by 1000 so the x axis reads in per
 * mille, and stresses are converted to the project unit system. SetDatas must run first, because
 * every other member dereferences the stored material and designs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Localisation;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Charts;
using Providers.DataFormater;
using ScageBusinessLibrary.Wall;
using UnitsNet;
using ScageBusinessLibrary;
using CommonServiceLocator;
using ScageBusinessLibrary.Options;

namespace ViewModels.ViewModel.Materials
{
    /// <summary>
    /// View model behind a card that shows the concrete and steel stress–strain diagrams, each held
    /// in an injected graph-with-table view model and filled from the current wall material.
    /// </summary>
    public class StressesCurvesViewModel : CardViewModel, IStressesCurvesViewModel
    {
        /// <summary>
        /// Per-steel-class constants, read together with SteelCoef2 as SteelCoef1 + SteelCoef2 * Es
        /// when the top of the rising branch is computed; a class missing from these dictionaries
        /// makes the lookup throw KeyNotFoundException.
        /// </summary>
        private static readonly IDictionary<Enum, Pressure> SteelCoef1;
        private static readonly IDictionary<Enum, Pressure> SteelCoef2;
        /// <summary>
        /// Upper cap for that sum; the lower of the two values is used as the branch-end stress
        /// before the situation factor is applied.
        /// </summary>
        private static readonly IDictionary<Enum, Pressure> SteelMax;
        /// <summary>
        /// Set by SetDatas and read by every series builder and annotation method, so it must be
        /// non-null before Refresh or any annotation call.
        /// </summary>
        private IWallMaterial _wallMaterial;
        /// <summary>
        /// Built for the Transient situation by InitMaterialsProperties, but AddSteelAnnotation
        /// replaces it with one for the requested situation until the next InitMaterialsProperties
        /// call.
        /// </summary>
        private ISteelDesign _steelDesign;
        private IConcreteDesign _concreteDesign;

        /// <summary>
        /// Fills the three lookup tables once per process, keyed by EnumSteelClass values stored as
        /// Enum.
        /// </summary>
        static StressesCurvesViewModel()
        {
            SteelCoef1 = new Dictionary<Enum, Pressure>
            {
                {EnumSteelClass.A, Pressure.FromMegapascals(432.71)},
                {EnumSteelClass.B, Pressure.FromMegapascals(433.20)},
                {EnumSteelClass.C, Pressure.FromMegapascals(432.84)}
            };
            SteelCoef2 = new Dictionary<Enum, Pressure>
            {
                {EnumSteelClass.A, Pressure.FromMegapascals(952.38)},
                {EnumSteelClass.B, Pressure.FromMegapascals(727.27)},
                {EnumSteelClass.C, Pressure.FromMegapascals(895.52)}
            };
            SteelMax = new Dictionary<Enum, Pressure>
            {
                {EnumSteelClass.A, Pressure.FromMegapascals(454.00)},
                {EnumSteelClass.B, Pressure.FromMegapascals(466.00)},
                {EnumSteelClass.C, Pressure.FromMegapascals(493.00)}
            };
        }

        /// <summary>
        /// Graph for concrete stress versus strain; Refresh replaces its series and
        /// AddConcreteAnnotation replaces its annotations.
        /// </summary>
        public IGraphWithTableViewModel ConcreteCurve { get; }
        /// <summary>
        /// Graph for steel stress versus strain, filled the same way by Refresh and
        /// AddSteelAnnotation.
        /// </summary>
        public IGraphWithTableViewModel SteelCurve { get; }

        /// <summary>
        /// Stores both graphs and turns off table population on each, so they show only the curves
        /// built in Refresh.
        /// </summary>
        public StressesCurvesViewModel(
            IGraphWithTableViewModel concreteCurve, IGraphWithTableViewModel steelCurve, IScageFile scageFile) : base(scageFile)
        {
            ConcreteCurve = concreteCurve;
            SteelCurve = steelCurve;
            ConcreteCurve.PopulateTable = false;
            SteelCurve.PopulateTable = false;
        }

        /// <summary>
        /// Order matters: the base call sets the file context that _projectInfos reads, and only
        /// then can InitMaterialsProperties build the design objects from the new material.
        /// </summary>
        public void SetDatas(IWallMaterial wallMaterial, IScageFile scageFile)
        {
            base.SetDatas(scageFile);
            _wallMaterial = wallMaterial;
            InitMaterialsProperties();
            // Tooltip labels use the strain and stress symbols; both graphs are configured
            // identically.
            ConcreteCurve.GraphXTooltipDataLabel = "ε:";
            ConcreteCurve.GraphYTooltipDataLabel = "σ:";
            ConcreteCurve.GraphLegendPosition = OxyPlot.Legends.LegendPosition.BottomRight;
            SteelCurve.GraphXTooltipDataLabel = "ε:";
            SteelCurve.GraphYTooltipDataLabel = "σ:";
            SteelCurve.GraphLegendPosition = OxyPlot.Legends.LegendPosition.BottomRight;
        }

        /// <summary>
        /// Strains arrive as plain ratios and are scaled by 1000 to per mille before plotting, e.g.
        /// espilonS1 = 0.002 gives x1 = 2.
        /// </summary>
        public void AddSteelAnnotation(bool showEspilonS2, double espilonS1, double espilonS2, EnumUlsSituation situation)
        {
            // Rebuilds the steel design with the partial factors of the given situation, so Fyd
            // and the sigma computed below follow that situation rather than the Transient one
            // used by the series.
            _steelDesign = new SteelDesign(_wallMaterial.Steel, _wallMaterial.PartialFactors[situation].GammaS, _wallMaterial.PartialFactors[situation].AlphaE);
            var x1 = espilonS1 * 1000;
            // CalculateSigmaSteelAt expects its strain in per mille, hence the same 1000 factor as
            // x1.
            var y1 = CalculateSigmaSteelAt((espilonS1 * 1000), situation);
            var ann = new AnnotationsCollection
            {
                new Annotation
                {
                    Color = Colors.DarkBlue,
                    Fill = Colors.DarkBlue,
                    Y = y1,
                    X = x1,
                    Text = $"ε,s1={Math.Round(x1, 3)}; σ,s1={Math.Round(y1, 3)}",
                    TextHorizontalAlignment = HorizontalAlignment.Left,
                    TextVerticalAlignment = VerticalAlignment.Top
                }
            };

            // The second point is added only on request; the second strain argument is otherwise
            // unused.
            if (showEspilonS2)
            {
                var x2 = espilonS2 * 1000;
                var y2 = CalculateSigmaSteelAt((espilonS2 * 1000), situation);
                ann.Add(new Annotation
                {
                    Color = Colors.ForestGreen,
                    Fill = Colors.ForestGreen,
                    Y = y2,
                    X = x2,
                    Text = $"ε,s2={Math.Round(x2, 3)}; σ,s2={Math.Round(y2, 3)}",
                    TextHorizontalAlignment = HorizontalAlignment.Left,
                    TextVerticalAlignment = VerticalAlignment.Bottom
                });
            }


            // Assigning a new collection replaces any annotations placed earlier on the steel
            // graph.
            SteelCurve.AnnotationsCollection = ann;
        }

        /// <summary>
        /// Returns the steel stress, in the project unit system, at strain x given in per mille.
        /// Below the yield strain it interpolates linearly from the origin. Above it, the stress
        /// either stays at Fyd or rises linearly toward sigmaMax at EpsilonUk, depending on Branch.
        /// </summary>
        private double CalculateSigmaSteelAt(double x, EnumUlsSituation situation )
        {
            // Yield strain in per mille: Fyd / Es * 1000. For example, Fyd 400 and Es 200000 in
            // the same unit give 2.
            var epsilonYk = DataFormater.Formater(_steelDesign.Fyd, EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem) /
                            DataFormater.Formater(_steelDesign.Es, EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem) * 1000;
            // Elastic branch: interpolation between (0, 0) and (epsilonYk, Fyd), which reduces to
            // Fyd * x / epsilonYk. With the numbers above, x = 1 gives 200.
            if (x < epsilonYk)
            {
                var x1 = 0d;
                var y1 = 0d;
                var x2 = epsilonYk;
                var y2 = DataFormater.Formater(_steelDesign.Fyd, EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem);
                return y1 + (x - x1) * (y2 - y1) / (x2 - x1);
            }
            // When Branch is Inclined, any strain at or past epsilonYk returns Fyd unchanged.
            if (_steelDesign.Branch == EnumSteelBranch.Inclined)
            {
                return DataFormater.Formater(_steelDesign.Fyd, EnumDataFormat.MegaPascalPressure)
                    .GetDouble(_projectInfos.UnitSystem);
            }
            else
            {
                // Strain limit of the second branch, in per mille like x.
                var epsilonMax = _steelDesign.EpsilonUk * 1000;
                var steelClass = _steelDesign.Class;
                // The factor is 1.0 for Transient. For any other situation it is GammaS(Transient)
                // / GammaS(Accidental), matching the factor GetSteelAccidentalSeries uses.
                var epsArbitraire = situation == EnumUlsSituation.Transient
                    ? 1.0
                    : _wallMaterial.PartialFactors[EnumUlsSituation.Transient].GammaS /
                      _wallMaterial.PartialFactors[EnumUlsSituation.Accidental].GammaS;
                // The branch-end stress is the factor times the lower of SteelMax and SteelCoef1 +
                // SteelCoef2 * Es, each converted to the project unit system before combining.
                var sigmaMax = epsArbitraire *
                               Math.Min(
                                   DataFormater.Formater(SteelMax[steelClass], EnumDataFormat.MegaPascalPressure)
                                       .GetDouble(_projectInfos.UnitSystem),
                                   DataFormater.Formater(SteelCoef1[steelClass], EnumDataFormat.MegaPascalPressure)
                                                   .GetDouble(_projectInfos.UnitSystem) +
                                               DataFormater.Formater(SteelCoef2[steelClass], EnumDataFormat.MegaPascalPressure)
                                                   .GetDouble(_projectInfos.UnitSystem) *
                                               DataFormater.Formater(_steelDesign.Es, EnumDataFormat.MegaPascalPressure)
                                                   .GetDouble(_projectInfos.UnitSystem));
                // Linear interpolation from (epsilonYk, Fyd) to (epsilonMax, sigmaMax). Strains
                // beyond epsilonMax are not clamped and follow the same line.
                var x1 = epsilonYk;
                var y1 = DataFormater.Formater(_steelDesign.Fyd, EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem);
                var x2 = epsilonMax;
                var y2 = sigmaMax;
                return y1 + (x - x1) * (y2 - y1) / (x2 - x1);
            }
        }

        /// <summary>
        /// Places a single point on the concrete graph at the given strain, which is passed as a
        /// plain ratio and scaled to per mille only for display.
        /// </summary>
        public void AddConcreteAnnotation(double epsilon, EnumUlsSituation situation)
        {
            var x = epsilon * 1000;
            // Unlike the steel case, the unscaled epsilon is passed, because
            // CalculateSigmaConcreteAt compares against EpsilonC2 before scaling.
            var y = CalculateSigmaConcreteAt(epsilon, situation);
            var annotationsCollection = new AnnotationsCollection();
            annotationsCollection.Add(new Annotation
            {
                Color = Colors.DarkBlue,
                Fill = Colors.DarkBlue,
                Y = y,
                X = x,
                Text = $"ε={Math.Round(x, 3)}; σ={Math.Round(y, 3)}",
                TextHorizontalAlignment = HorizontalAlignment.Right,
                TextVerticalAlignment = VerticalAlignment.Bottom
            });
            // Replaces any previous concrete annotation.
            ConcreteCurve.AnnotationsCollection = annotationsCollection;
        }

        /// <summary>
        /// Unit system source for every conversion in this class, read through the base class
        /// context on each access.
        /// </summary>
        private IProjectInfos _projectInfos => _context.ProjectInfos;

        /// <summary>
        /// Creates both design objects from the stored material using the Transient partial
        /// factors. If the steel, concrete or design parameters are missing it returns early and
        /// leaves any previous design objects as they were.
        /// </summary>
        public void InitMaterialsProperties()
        {
            if (_wallMaterial?.Steel == null || _wallMaterial?.ConcreteDesignParameters == null ||
                _wallMaterial?.Concrete == null)
            {
                return;
            }

            _steelDesign = new SteelDesign(_wallMaterial.Steel,
                _wallMaterial.PartialFactors[EnumUlsSituation.Transient].GammaS,
                _wallMaterial.PartialFactors[EnumUlsSituation.Transient].AlphaE);
            _concreteDesign = new ConcreteDesign(_wallMaterial.Concrete, _wallMaterial.ConcreteDesignParameters);
        }

        /// <summary>
        /// Rebuilds both charts from scratch. It reads _concreteDesign and _steelDesign directly,
        /// so these must already exist.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // Re-running this discards any situation-specific steel design left by
            // AddSteelAnnotation, so the series below always use Transient factors.
            InitMaterialsProperties();
            var localizer = ServiceLocator.Current.GetInstance<IOptionFile>();
            
            // Axis labels and units follow the project unit system, so a change of unit system
            // takes effect on the next Refresh.
            ConcreteCurve.GraphXTitle = LocalizationProvider.Get("ConcreteStress") +
                                        " [" + DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure,
                                            _projectInfos.UnitSystem) + "]";
            ConcreteCurve.GraphYTitle = "σ [" + DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure,
                                            _projectInfos.UnitSystem) + "]";
            ConcreteCurve.ShowMinMaxOnGraph = false;

            SteelCurve.GraphXTitle = LocalizationProvider.Get("SteelStress") +
                                        " [" + DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure,
                                            _projectInfos.UnitSystem) + "]";
            SteelCurve.GraphYTitle = "σ [" + DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure,
                                         _projectInfos.UnitSystem) + "]";
            SteelCurve.ShowMinMaxOnGraph = false;

            // The x axis of both graphs is strain in per mille, matching the 1000 factor applied
            // everywhere.
            ConcreteCurve.XUnit = "‰";
            ConcreteCurve.YUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure, _projectInfos.UnitSystem);
            SteelCurve.XUnit = "‰";
            SteelCurve.YUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure, _projectInfos.UnitSystem);

            // Concrete series order: the characteristic curve, then the Transient and Accidental
            // design curves, then an invisible helper line.
            var cs1 = new SeriesCollection();
            cs1.Add(GetConcreteStrainDottedSeries());
            cs1.Add(GetConcreteStrainSeries(EnumUlsSituation.Transient));
            cs1.Add(GetConcreteStrainSeries(EnumUlsSituation.Accidental));
            // Fck, expressed in the project unit system, is compared against 50. This picks
            // whether the invisible vertical line at x = 0 reaches 101 or 51.
            if (DataFormater.Formater(_concreteDesign.Fck, EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem) > 50.0)
            {
                cs1.Add(GetTransparentSeries(101.0));
            }
            else
            {
                cs1.Add(GetTransparentSeries(51.0));
            }
            ConcreteCurve.SeriesCollection = cs1;
            // The x range runs from 0 to the ultimate strain EpsilonCu2 in per mille, which is
            // also where each concrete curve ends.
            ConcreteCurve.GraphXMaxValue = _concreteDesign.EpsilonCu2 * 1000 ;
            ConcreteCurve.GraphXMinValue = 0.0;

            // Steel series order: the characteristic curve, then the Transient design curve, then
            // the Accidental design curve.
            var cs2 = new SeriesCollection();
            cs2.Add(GetSteelCaracteristicSeries());
            cs2.Add(GetSteelStrainSeries());
            cs2.Add(GetSteelAccidentalSeries());
            SteelCurve.SeriesCollection = cs2;
            // The x range ends at EpsilonUk, the last point of every steel series.
            SteelCurve.GraphXMaxValue = _steelDesign.EpsilonUk * 1000;
            SteelCurve.GraphXMinValue = 0.0;
            
            // Render runs before the change notifications, so bound views see the rebuilt graphs.
            ConcreteCurve.Render();
            SteelCurve.Render();
            this.RaisePropertyChanged(nameof(ConcreteCurve));
            this.RaisePropertyChanged(nameof(SteelCurve));
        }

        /// <summary>
        /// Transient design curve with three points: the origin, the yield point (Fyd / Es * 1000,
        /// Fyd), and the branch end at EpsilonUk. The branch end stays at Fyd when Branch is
        /// Inclined and reaches sigmaMax otherwise.
        /// </summary>
        private ISeries GetSteelStrainSeries()
        {
            var series = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = Colors.CornflowerBlue,
                Title = LocalizationProvider.Get("Transient"),
                ShowInLegend = true,
                Graphlegend = LocalizationProvider.Get("Transient"),
            };
            series.DataPointValues.Add(new OxyPlot.DataPoint(0.0, 0.0));
            var fyd = DataFormater.Formater(_steelDesign.Fyd, EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem);
            var es = DataFormater.Formater(_steelDesign.Es, EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem);
            if (_steelDesign.Branch == EnumSteelBranch.Inclined)
            {
                series.DataPointValues.Add(new OxyPlot.DataPoint(fyd / es * 1000, fyd));
                series.DataPointValues.Add(new OxyPlot.DataPoint(_steelDesign.EpsilonUk * 1000, fyd));
            }
            else
            {
                var epsilonMax = _steelDesign.EpsilonUk * 1000;
                var steelClass = _steelDesign.Class;
                // The factor here is fixed at 1.0, the same value CalculateSigmaSteelAt uses for
                // Transient, so annotations fall on this line.
                var epsArbitraire = 1.0;
                var sigmaMax = epsArbitraire *
                               Math.Min(
                                   DataFormater.Formater(SteelMax[steelClass], EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem),
                                   DataFormater.Formater(SteelCoef1[steelClass], EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem) +
                                   DataFormater.Formater(SteelCoef2[steelClass], EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem) * es);

                series.DataPointValues.Add(new OxyPlot.DataPoint(fyd / es * 1000, fyd));
                series.DataPointValues.Add(new OxyPlot.DataPoint(epsilonMax, sigmaMax));
               
            }
            return series;
        }

        /// <summary>
        /// Dashed characteristic curve, built like the Transient one but using Fyk in place of Fyd.
        /// </summary>
        private ISeries GetSteelCaracteristicSeries()
        {
            var series = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = Colors.CornflowerBlue,
                LineStyle = OxyPlot.LineStyle.Dash,
                Title = LocalizationProvider.Get("CharacteristicDiagram"),
                ShowInLegend = true,
                Graphlegend = LocalizationProvider.Get("CharacteristicDiagram"),
            };
            series.DataPointValues.Add(new OxyPlot.DataPoint(0.0, 0.0));
            var fyk = DataFormater.Formater(_steelDesign.Fyk, EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem);
            var es = DataFormater.Formater(_steelDesign.Es, EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem);
            if (_steelDesign.Branch == EnumSteelBranch.Inclined)
            {
                series.DataPointValues.Add(new OxyPlot.DataPoint(fyk / es * 1000, fyk));
                series.DataPointValues.Add(new OxyPlot.DataPoint(_steelDesign.EpsilonUk * 1000, fyk));
            }
            else
            {
                var epsilonMax = _steelDesign.EpsilonUk * 1000;
                var steelClass = _steelDesign.Class;
                // The branch-end factor here is GammaS for Transient rather than 1.0.
                var epsArbitraire = _wallMaterial.PartialFactors[EnumUlsSituation.Transient].GammaS;
                var sigmaMax = epsArbitraire *
                               Math.Min(
                                   DataFormater.Formater(SteelMax[steelClass], EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem),
                                   DataFormater.Formater(SteelCoef1[steelClass], EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem) +
                                   DataFormater.Formater(SteelCoef2[steelClass], EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem) * es);
                series.DataPointValues.Add(new OxyPlot.DataPoint(fyk / es * 1000, fyk));
                series.DataPointValues.Add(new OxyPlot.DataPoint(epsilonMax, sigmaMax));
            }
            return series;
        }

        /// <summary>
        /// Dotted Accidental design curve. Its yield stress is Fyk divided by the Accidental
        /// GammaS, computed as a Pressure before conversion to the unit system.
        /// </summary>
        private ISeries GetSteelAccidentalSeries()
        {
            var series = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = Colors.CornflowerBlue,
                LineStyle = OxyPlot.LineStyle.Dot,
                Title = LocalizationProvider.Get("Accidental"),
                ShowInLegend = true,
                Graphlegend = LocalizationProvider.Get("Accidental"),
            };
            series.DataPointValues.Add(new OxyPlot.DataPoint(0.0, 0.0));
            var yk = _steelDesign.Fyk / _wallMaterial.PartialFactors[EnumUlsSituation.Accidental].GammaS;
            var ykValue = DataFormater.Formater(yk, EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem);
            var es = DataFormater.Formater(_steelDesign.Es, EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem);
            if (_steelDesign.Branch == EnumSteelBranch.Inclined)
            {
                series.DataPointValues.Add(new OxyPlot.DataPoint(ykValue / es * 1000, ykValue));
                series.DataPointValues.Add(new OxyPlot.DataPoint(_steelDesign.EpsilonUk * 1000, ykValue));
            }
            else
            {
                var epsilonYk = ykValue / es * 1000;
                var epsilonMax = _steelDesign.EpsilonUk * 1000;
                var steelClass = _steelDesign.Class;
                // Same ratio CalculateSigmaSteelAt applies to non-Transient situations, so
                // annotations made with an Accidental-based design line up with this end point.
                var epsArbitraire = _wallMaterial.PartialFactors[EnumUlsSituation.Transient].GammaS / _wallMaterial.PartialFactors[EnumUlsSituation.Accidental].GammaS;
                var sigmaMax = epsArbitraire *
                               Math.Min(
                                   DataFormater.Formater(SteelMax[steelClass], EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem),
                                   DataFormater.Formater(SteelCoef1[steelClass], EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem) +
                                   DataFormater.Formater(SteelCoef2[steelClass], EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem) * es);
                series.DataPointValues.Add(new OxyPlot.DataPoint(epsilonYk, ykValue));
                series.DataPointValues.Add(new OxyPlot.DataPoint(epsilonMax, sigmaMax));
            }
            return series;
        }

        /// <summary>
        /// Concrete stress, in the project unit system, at a plain-ratio strain. Up to EpsilonC2 it
        /// follows fcd * (1 - (1 - e / EpsilonC2)^n), and past that point it stays at fcd.
        /// </summary>
        private double CalculateSigmaConcreteAt(double espilon, EnumUlsSituation situation)
        {
            if (espilon < _concreteDesign.EpsilonC2)
            {
                var epsilonC2 = _concreteDesign.EpsilonC2 * 1000;
                var fcd = DataFormater.Formater(_concreteDesign.GetFcd(situation), EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem);
                var n = _concreteDesign.N;
                // Both strains are scaled to per mille, so the ratio is unchanged. For example,
                // with n = 2 and e equal to half of EpsilonC2, the result is fcd * (1 - 0.5^2) =
                // 0.75 * fcd.
                return fcd * (1 - Math.Pow(1 - ((espilon * 1000) / epsilonC2), n));
            }
            else
            {
                // Plateau: every strain at or above EpsilonC2 returns fcd. Nothing here stops at
                // EpsilonCu2.
                return DataFormater.Formater(_concreteDesign.GetFcd(situation), EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem);
            }
        }

        /// <summary>
        /// Design curve for one situation: a solid line for Transient and a dotted one otherwise,
        /// using that situation's fcd.
        /// </summary>
        private ISeries GetConcreteStrainSeries(EnumUlsSituation situation)
        {
            var series = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = Colors.CornflowerBlue,
                LineStyle = situation == EnumUlsSituation.Transient ? OxyPlot.LineStyle.Solid : OxyPlot.LineStyle.Dot,
                Title = LocalizationProvider.Get((situation == EnumUlsSituation.Transient) ? "Transient" : "Accidental"),
                ShowInLegend = true,
                Graphlegend = LocalizationProvider.Get((situation == EnumUlsSituation.Transient) ? "Transient" : "Accidental"),
            };
            // The loop's first sample (i = 0) also lands on (0, 0), so the origin appears twice.
            series.DataPointValues.Add(new OxyPlot.DataPoint(0.0, 0.0));
            // Takes 30 evenly spaced samples from 0 up to just below EpsilonC2, in steps of
            // EpsilonC2 * 1000 / 30, each evaluated with the same power law as
            // CalculateSigmaConcreteAt.
            for (var i = 0; i < 30; i++)
            {
                var x = i * _concreteDesign.EpsilonC2 * 1000 / 30;
                var epsilonC2 = _concreteDesign.EpsilonC2 * 1000;
                var fcd = DataFormater.Formater(_concreteDesign.GetFcd(situation), EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem);
                var n = _concreteDesign.N;
                var y = fcd * ( 1 - Math.Pow(1 - (x / epsilonC2), n));
                series.DataPointValues.Add(new OxyPlot.DataPoint(x, y));
            }
            // Adds the exact peak at EpsilonC2 and then a flat plateau out to EpsilonCu2, ending
            // the curve where the x axis ends.
            series.DataPointValues.Add(new OxyPlot.DataPoint(_concreteDesign.EpsilonC2 * 1000, DataFormater.Formater(_concreteDesign.GetFcd(situation), EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem)));
            series.DataPointValues.Add(
                new OxyPlot.DataPoint(_concreteDesign.EpsilonCu2 * 1000, DataFormater.Formater(_concreteDesign.GetFcd(situation), EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem)));

            return series;
        }

        /// <summary>
        /// Invisible two-point vertical line on the y axis from 0 to maxValue. It carries no title
        /// or legend entry.
        /// </summary>
        private ISeries GetTransparentSeries(double maxValue)
        {
            var series = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = Colors.Transparent,
            };
            series.DataPointValues.Add(new OxyPlot.DataPoint(0.0, 0.0));
            series.DataPointValues.Add(new OxyPlot.DataPoint(0.0, maxValue));
            return series;
        }

        /// <summary>
        /// Dashed characteristic concrete curve, sampled like GetConcreteStrainSeries but scaled by
        /// Fck. The local named fcd holds Fck here.
        /// </summary>
        private ISeries GetConcreteStrainDottedSeries()
        {
            var series = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                StrokeThickness = 2,
                Color = Colors.CornflowerBlue,
                LineStyle =OxyPlot.LineStyle.Dash ,
                Title = LocalizationProvider.Get("CharacteristicDiagram"),
                ShowInLegend = true,
                Graphlegend = LocalizationProvider.Get("CharacteristicDiagram"),
            };
            series.DataPointValues.Add(new OxyPlot.DataPoint(0.0, 0.0));
            for (var i = 0; i < 30; i++)
            {
                var x = i * _concreteDesign.EpsilonC2 * 1000 / 30;
                var epsilonC2 = _concreteDesign.EpsilonC2 * 1000;
                var fcd = DataFormater.Formater(_concreteDesign.Fck, EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem);
                var n = _concreteDesign.N;
                var y = fcd * (1 - Math.Pow(1 - (x / epsilonC2), n));
                series.DataPointValues.Add(new OxyPlot.DataPoint(x, y));
            }
            // Peak and plateau use Fck, so this curve lies above both design curves whenever the
            // design strength is below Fck.
            series.DataPointValues.Add(new OxyPlot.DataPoint(_concreteDesign.EpsilonC2 * 1000, DataFormater.Formater(_concreteDesign.Fck, EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem)));
            series.DataPointValues.Add(new OxyPlot.DataPoint(_concreteDesign.EpsilonCu2 * 1000, DataFormater.Formater(_concreteDesign.Fck, EnumDataFormat.MegaPascalPressure).GetDouble(_projectInfos.UnitSystem)));

            return series;
        }
    }
}
