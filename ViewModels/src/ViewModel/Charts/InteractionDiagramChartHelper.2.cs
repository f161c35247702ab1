/*
 * Draws N–M interaction diagrams for a circular load section result onto a graph view model,
 * converting forces and moments into the project's unit system. Callers set the four diagram
 * delegates and the optional torsor delegate before calling UpdateInteractionDiagram, and any
 * delegate left null is skipped. UpdateInteractionDiagram passes shared min/max bounds by
 * reference into AddInteractionSeries for each diagram. That method adds one line per segment and
 * widens the bounds, which then set the padded axis ranges.
 */
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Results.Circular;
using DalveNo;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using Unity;
using Providers.DataFormater;
using ViewModels.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using OxyPlot;
using LineStyle = OxyPlot.LineStyle;
using UnitsNet;
using System.Windows.Media;

namespace ViewModels.ViewModel.Charts
{
    public class InteractionDiagramChartHelper
    {
        /// <summary>
        /// Supplies the unit system, read on every update, so a change shows on the next redraw.
        /// </summary>
        private IProjectInfos _infos;

        /// <summary>
        /// Segment colours, picked by segment index modulo five.
        /// </summary>
        List<Color> InteractionDiagramColors = new List<Color>() {Color.FromRgb(101,55,0), Color.FromRgb(3,67,223), Color.FromRgb(229,0,0), Color.FromRgb(21,176,26), Color.FromRgb(255,127,80) };
        public InteractionDiagramChartHelper(IProjectInfos infos)
        {
            _infos = infos;
        }

        /// <summary>
        /// Extractors for the full and concrete-only diagrams of each sign; each returns segments
        /// that are drawn as separate regions.
        /// </summary>
        public Func<ICircularLoadSectionResult, List<IInteractionDiagramSegment>> GetPositiveInteractionDiagram { get; set; }

        public Func<ICircularLoadSectionResult, List<IInteractionDiagramSegment>> GetNegativeInteractionDiagram { get; set; }

        public Func<ICircularLoadSectionResult, List<IInteractionDiagramSegment>> GetPositiveInteractionDiagramOnlyConcrete { get; set; }

        public Func<ICircularLoadSectionResult, List<IInteractionDiagramSegment>> GetNegativeInteractionDiagramOnlyConcrete { get; set; }

        /// <summary>
        /// Gives the force and torque of the point marked on the diagram.
        /// </summary>
        public Func<ICircularLoadSectionResult, Tuple<Force, Torque>> GetEquivalentTorsor { get; set; }

        public async Task UpdateInteractionDiagram(IGraphWithTableViewModel chartVm, ICircularLoadSectionResult loadSectionResult)
        {
            // Units and axis titles are set before the null check, so a reset graph still shows
            // the current units.
            var stringNextton = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonForce, _infos.UnitSystem);
            var stringNmeter = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonMeterTorque, _infos.UnitSystem);

            chartVm.GraphXTitle = $"N [{stringNextton}]";
            chartVm.GraphYTitle = $"M [{stringNmeter}]";
            chartVm.ShowMinMaxOnGraph = false;
            chartVm.XUnit = stringNextton;
            chartVm.YUnit = stringNmeter;

            var series = new SeriesCollection();


            if (loadSectionResult == null)
            {
                await ChartHelper.ResetGraph(chartVm);
                return;
            }

            // Bounds start inverted so the first plotted point sets both ends.
            double minX = double.MaxValue;
            double maxX = double.MinValue;
            double minY = double.MaxValue;
            double maxY = double.MinValue;

            // Call order fixes series order: positive full, positive concrete-only, negative full,
            // then negative concrete-only.
            if (GetPositiveInteractionDiagram != null)
                AddInteractionSeries(GetPositiveInteractionDiagram(loadSectionResult), ref minX, ref maxX, ref minY, ref maxY, x => x.M, LineStyle.Solid, series, true);



            if (GetPositiveInteractionDiagramOnlyConcrete != null)
                AddInteractionSeries(GetPositiveInteractionDiagramOnlyConcrete(loadSectionResult), ref minX, ref maxX, ref minY, ref maxY, x => x.M, LineStyle.Dash, series, true);



            if (GetNegativeInteractionDiagram != null)
                AddInteractionSeries(GetNegativeInteractionDiagram(loadSectionResult), ref minX, ref maxX, ref minY, ref maxY, x => x.M, LineStyle.Solid, series, true);



            if (GetNegativeInteractionDiagramOnlyConcrete != null)
                AddInteractionSeries(GetNegativeInteractionDiagramOnlyConcrete(loadSectionResult), ref minX, ref maxX, ref minY, ref maxY, x => x.M, LineStyle.Dash, series, true);



            chartVm.SeriesCollection = series;

            // Each axis is padded by 5% of its span on both sides; for example, N from -200 to
            // 1800 gives -300 to 1900.
            chartVm.GraphXMaxValue = maxX + 0.05 * (maxX - minX);
            chartVm.GraphXMinValue = minX - 0.05 * (maxX - minX);
            chartVm.GraphYMaxValue = maxY + 0.05 * (maxY - minY);
            chartVm.GraphYMinValue = minY - 0.05 * (maxY - minY);

            chartVm.SeriesCollection = series;

            if(GetEquivalentTorsor != null)
            {
                var annotationsCollection = new AnnotationsCollection();

                // Converted with the same formats as the curves so the marker lands in chart
                // coordinates; the delegate runs once for each component.
                var maxN = DataFormater.Formater(GetEquivalentTorsor(loadSectionResult).Item1, EnumDataFormat.KiloNewtonForce).GetDouble(_infos.UnitSystem);
                var maxM = DataFormater.Formater(GetEquivalentTorsor(loadSectionResult).Item2, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_infos.UnitSystem);

                annotationsCollection.Add(new Annotation()
                {
                    Color = Colors.Black,
                    Fill = Colors.DarkSlateBlue,
                    Y = maxM,
                    X = maxN,
                    TextHorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    TextVerticalAlignment = System.Windows.VerticalAlignment.Top
                });

                chartVm.AnnotationsCollection = annotationsCollection;
            }

            chartVm.Render();
        }

        /// <summary>
        /// Region numbers start at 1 on every call, so the positive and negative diagrams reuse the
        /// same titles and colours, and a sixth segment takes the first colour again.
        /// </summary>
        private void AddInteractionSeries(List<IInteractionDiagramSegment> modelResult, ref double minX, ref double maxX, ref double minY, ref double maxY, Func<IResistantResultantTorsor, Torque> getM, LineStyle lineStyle, SeriesCollection series, bool showOnClipboard)
        {
            for (int i = 0; i < modelResult.Count; i++)
            {
                var seg = modelResult[i];

                // Dashed concrete-only lines stay out of the legend, leaving one entry per solid
                // region.
                var lmechamatSerie = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 2,
                    Color = InteractionDiagramColors[i % 5],
                    LineStyle = lineStyle,
                    Title = $"{LocalizationProvider.Get("Region")} {i + 1}",
                    ShowOnClipboard = showOnClipboard,
                    ShowInLegend = lineStyle != LineStyle.Dash,
                    Graphlegend = $"{LocalizationProvider.Get("Region")} {i + 1}"
                };

                foreach (var pt in seg.Points)
                {
                    // N is read directly while M comes through getM, which every call here maps to
                    // the point's M.
                    var xValue = DataFormater.Formater(pt.N, EnumDataFormat.KiloNewtonForce).GetDouble(_infos.UnitSystem);
                    var yValue = DataFormater.Formater(getM(pt), EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_infos.UnitSystem);

                    lmechamatSerie.DataPointValues.Add(new DataPoint(xValue, yValue));

                    // The ref bounds accumulate across all diagrams drawn in one update.
                    minX = Math.Min(minX, xValue);
                    maxX = Math.Max(maxX, xValue);

                    minY = Math.Min(minY, yValue);
                    maxY = Math.Max(maxY, yValue);
                }

                series.Add(lmechamatSerie);
            }
        }
    }
}
