/*
 * Draws axial-force/moment interaction curves for one or more results on a shared chart view
 * model. The caller assigns the delegate properties that pull segments, force-moment pairs and a
 * ratio out of each input, and any delegate left null is skipped. UpdateInteractionDiagram walks
 * the results and lets AddInteractionSeries turn every segment into a line series, widening
 * running min/max bounds passed by ref. It then adds ratio and force-moment markers, sizes the
 * axes from those bounds and renders. All values are converted to kN and kN·m in the project's
 * unit system before plotting.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using OxyPlot;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Results.Circular;

using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Localisation;
using LineSeries = SydeNo.GraphWithTable.ViewModel.LineSeries;
using Providers.DataFormater;
using ViewModels.Shared;
using UnitsNet.Units;
using UnitsNet;
using ScageBusinessLibrary.Loads;
using SydeNo.ModelUtils;

namespace ViewModels.ViewModel.Charts
{
    public class InteractionDiagramChartHelper<TInput>
        where TInput : class
    {
        private readonly IProjectInfos _infos;

        /// <summary>
        /// Segment colours are picked by segment index modulo 5 in AddInteractionSeries, so the
        /// list must keep at least five entries; the sixth segment reuses the first colour.
        /// </summary>
        private List<Color> InteractionDiagramColors = new List<Color>
        {
            Color.FromRgb(101, 55, 0),
            Color.FromRgb(3, 67, 223),
            Color.FromRgb(229, 0, 0),
            Color.FromRgb(21, 176, 26),
            Color.FromRgb(255, 127, 80)
        };

        public InteractionDiagramChartHelper(IProjectInfos infos)
        {
            _infos = infos;
        }

        /// <summary>
        /// Full-section curves for each input are drawn solid, and the positive curve also anchors
        /// the ratio label.
        /// </summary>
        public Func<TInput, List<IInteractionDiagramSegment>> GetPositiveInteractionDiagram { get; set; }
        public Func<TInput, List<IInteractionDiagramSegment>> GetNegativeInteractionDiagram { get; set; }

        /// <summary>
        /// Concrete-only curves are drawn dashed and left out of the legend.
        /// </summary>
        public Func<TInput, List<IInteractionDiagramSegment>> GetPositiveInteractionDiagramOnlyConcrete { get; set; }
        public Func<TInput, List<IInteractionDiagramSegment>> GetNegativeInteractionDiagramOnlyConcrete { get; set; }
        /// <summary>
        /// Force-moment pairs are plotted as filled markers with a tooltip, on top of the curves.
        /// </summary>
        public Func<TInput, List<Tuple<Force, Torque>>> GetEquivalentTorsor { get; set; }
        /// <summary>
        /// The ratio is shown as a percentage label. It is used only when the positive curve is set
        /// and has segments, and it also enlarges the bottom axis margin.
        /// </summary>
        public Func<TInput, double> GetRatio { get; set; }

        public async Task UpdateInteractionDiagram(IGraphWithTableViewModel chartVm, List<TInput> results)
        {
            // Axis titles and units are written before the null check, so they are set even when
            // no results are given.
            var xUnit = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonForce, _infos.UnitSystem);
            var yUnit = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonMeterTorque, _infos.UnitSystem);
            chartVm.GraphXTitle = "N [" + xUnit + "]";
            chartVm.GraphYTitle = "M [" + yUnit + "]";
            chartVm.ShowMinMaxOnGraph = false;
            chartVm.XUnit = xUnit;
            chartVm.YUnit = yUnit;

            var sc = new SeriesCollection();

            if (results == null)
            {
                await ChartHelper.ResetGraph(chartVm);
                return;
            }

            // The bounds start at the opposite extremes, so the first plotted point replaces both;
            // every series point and marker then widens them.
            var minX = double.MaxValue;
            var maxX = double.MinValue;
            var minY = double.MaxValue;
            var maxY = double.MinValue;

            var ac = new AnnotationsCollection();
            for (int i = 0; i < results.Count; i++)
            {
                var modelResult = results[i];
                if (GetPositiveInteractionDiagram != null)
                {
                    var diagram = GetPositiveInteractionDiagram.Invoke(modelResult);
                    AddInteractionSeries(diagram, ref minX, ref maxX, ref minY, ref maxY, x => x.M, OxyPlot.LineStyle.Solid, sc, true);
                    if (diagram.Count > 0 && GetRatio != null)
                    {
                        // With at most 10 results every label keeps its text, and labels alternate
                        // top/bottom by index, with even indices on top. With more results, all
                        // labels are top-aligned and only index 0, the last index and multiples of
                        // 4 keep text; for example, 12 results label indices 0, 4, 8 and 11, and
                        // the rest get a marker without text.
                        var annotation = GetRatioAnnotation(modelResult, diagram, x => x.M, results.Count > 10 || i % 2 == 0, results.Count <= 10 || i == 0 || i == results.Count-1 || i % 4 == 0);
                        if (annotation != null)
                        {
                            ac.Add(annotation);
                        }
                    }
                }
                // Each AddInteractionSeries call restarts its segment index at 0, so the solid and
                // dashed series of one input share the same per-segment colours.
                if (GetPositiveInteractionDiagramOnlyConcrete != null)
                {
                    AddInteractionSeries(GetPositiveInteractionDiagramOnlyConcrete.Invoke(modelResult), ref minX, ref maxX, ref minY, ref maxY, x => x.M, OxyPlot.LineStyle.Dash, sc, true);
                }
                if (GetNegativeInteractionDiagram != null)
                {
                    AddInteractionSeries(GetNegativeInteractionDiagram.Invoke(modelResult), ref minX, ref maxX, ref minY, ref maxY, x => x.M, OxyPlot.LineStyle.Solid, sc, true);
                }
                if (GetNegativeInteractionDiagramOnlyConcrete != null)
                {
                    AddInteractionSeries(GetNegativeInteractionDiagramOnlyConcrete.Invoke(modelResult), ref minX, ref maxX, ref minY, ref maxY, x => x.M, OxyPlot.LineStyle.Dash, sc, true);
                }

                if (GetEquivalentTorsor != null)
                {
                    var equivalentTorsors = GetEquivalentTorsor.Invoke(modelResult);
                    // Each pair is converted the same way as curve points and counted in the axis
                    // bounds, so markers that lie outside the curves stay visible.
                    foreach (var eq in equivalentTorsors)
                    {
                        var n = DataFormater.Formater(eq.Item1, EnumDataFormat.KiloNewtonForce).GetDouble(_infos.UnitSystem);
                        var m = DataFormater.Formater(eq.Item2, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_infos.UnitSystem);
                        minX = Math.Min(minX, n);
                        maxX = Math.Max(maxX, n);

                        minY = Math.Min(minY, m);
                        maxY = Math.Max(maxY, m);
                        ac.Add(new Annotation()
                        {
                            Color = Colors.Black,
                            Fill = Colors.DarkSlateBlue,
                            ToolTip = $"{LocalizationProvider.Get("EquivalentTorsor")} : N = {n} {xUnit}, M = {m} {yUnit}",
                            Y = m,
                            X = n,
                            TextHorizontalAlignment = HorizontalAlignment.Center,
                            TextVerticalAlignment = VerticalAlignment.Top,
                        });
                    }
                }
            }

            // Each axis is padded by 5% of its span; for example, N from -100 to 900 gives an axis
            // from -150 to 950. The bottom uses 10% when ratio labels are drawn.
            chartVm.GraphXMaxValue = maxX + 0.05 * (maxX - minX);
            chartVm.GraphXMinValue = minX - 0.05 * (maxX - minX);
            chartVm.GraphYMaxValue = maxY + 0.05 * (maxY - minY);
            var bottomMargin = GetRatio != null ? 0.10 : 0.05;
            chartVm.GraphYMinValue = minY - bottomMargin * (maxY - minY);

            // Annotations and series are both assigned before Render, so the redraw sees both.
            chartVm.AnnotationsCollection = ac;
            chartVm.SeriesCollection = sc;
            chartVm.Render();
        }

        /// <summary>
        /// Wraps a single input in a one-item list, so its ratio label is shown and top-aligned
        /// under the rule for 10 or fewer results.
        /// </summary>
        public async Task UpdateInteractionDiagram(IGraphWithTableViewModel chartVm, TInput results)
        {
            await UpdateInteractionDiagram(chartVm, new List<TInput> { results });
        }

        /// <summary>
        /// Places a hollow marker on the first point of the first segment and labels it with
        /// GetRatio rounded to 2 decimals plus " %". It returns null when no such point exists, and
        /// the caller skips that case. When showText is false, the text is empty and GetRatio is
        /// not called, leaving only the marker.
        /// </summary>
        private Annotation GetRatioAnnotation(TInput modelResult, List<IInteractionDiagramSegment> diagram, Func<IResistantResultantTorsor, Torque> getM, bool isAlignedTop, bool showText)
        {
            if (diagram == null || diagram.Count == 0 || diagram[0].Points == null || diagram[0].Points.Count == 0)
            {
                return null;
            }
            var point = diagram[0].Points[0];
            var pointX = DataFormater.Formater(point.N, EnumDataFormat.KiloNewtonForce).GetDouble(_infos.UnitSystem);
            var pointY = DataFormater.Formater(getM(point), EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_infos.UnitSystem);
            return new Annotation()
            {
                Color = Colors.Black,
                Fill = Colors.Transparent,
                Y = pointY,
                X = pointX,
                Text = showText ? DataFormater.Getter(Math.Round(GetRatio(modelResult), 2)) + " %" : "",
                TextHorizontalAlignment = HorizontalAlignment.Center,
                TextVerticalAlignment = isAlignedTop ? VerticalAlignment.Top : VerticalAlignment.Bottom,
            };
        }

        /// <summary>
        /// Adds one LineSeries per segment, titled Region 1, 2, … by index, and widens the caller's
        /// bounds through the ref parameters with each converted point. getM selects which moment
        /// is plotted on Y. Dashed series are hidden from the legend, so only solid curves get
        /// Region entries.
        /// </summary>
        private void AddInteractionSeries(List<IInteractionDiagramSegment> modelResult, ref double minX, ref double maxX, ref double minY, ref double maxY, Func<IResistantResultantTorsor, Torque> getM, OxyPlot.LineStyle lineStyle, SeriesCollection series, bool showOnClipboard)
        {
            for (int i = 0; i < modelResult.Count; i++)
            {
                var base8Point = modelResult[i];
                var lineSeries = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new System.Collections.Generic.List<DataPoint>(),
                    StrokeThickness = 2,
                    Color = InteractionDiagramColors[i % 5],
                    LineStyle = lineStyle,
                    Title = $"{LocalizationProvider.Get("Region")} {i + 1}",
                    ShowOnClipboard = showOnClipboard,
                    ShowInLegend = lineStyle != OxyPlot.LineStyle.Dash,
                    Graphlegend = $"{LocalizationProvider.Get("Region")} {i + 1}"
                };

                foreach (var point in base8Point.Points)
                {
                    var pointX = DataFormater.Formater(point.N, EnumDataFormat.KiloNewtonForce).GetDouble(_infos.UnitSystem);
                    var pointY = DataFormater.Formater(getM(point), EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_infos.UnitSystem);
                    lineSeries.DataPointValues.Add(new DataPoint(pointX, pointY));

                    minX = Math.Min(minX, pointX);
                    maxX = Math.Max(maxX, pointX);

                    minY = Math.Min(minY, pointY);
                    maxY = Math.Max(maxY, pointY);
                }

                series.Add(lineSeries);
            }
        }
    }
}
