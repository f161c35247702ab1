/*
 * Plots a stress diagram for one circular load-section result, with stress on X and level on Y,
 * converted to MPa and metres in the project's unit system. Four line series are built in turn: a
 * horizontal steel stress line, a closed concrete/lower-stress outline, and two dashed vertical
 * limit lines whose heights come from the level range of the first two. Axis bounds are derived
 * from the same values, then labelled markers are added and the chart is rendered. The steel limit
 * comes from the result, while the concrete limit comes from the wall material.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using OxyPlot;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Wall;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;
using LineSeries = SydeNo.GraphWithTable.ViewModel.LineSeries;
using Providers.DataFormater;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Charts
{
    public class StressDiagramChartHelper
    {
        private readonly IProjectInfos _infos;

        public StressDiagramChartHelper(IProjectInfos infos)
        {
            _infos = infos;
        }

        public async Task UpdateStressDiagram(IGraphWithTableViewModel chartVm, ICircularLoadSectionResult loadSectionResult, IWallMaterial wallMaterial)
        {
            // Titles and units are written before the null check, so they are set even when no
            // result is given.
            var xUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure, _infos.UnitSystem);
            var yUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, _infos.UnitSystem);
            chartVm.GraphXTitle = LocalizationProvider.Get("Stress") + " [" + xUnit + "]";
            chartVm.GraphYTitle = LocalizationProvider.Get("Level") + " [" + yUnit + "]";
            chartVm.ShowMinMaxOnGraph = false;
            chartVm.XUnit = xUnit;
            chartVm.YUnit = yUnit;

            var sc = new SeriesCollection();

            // Only the result is checked here; wallMaterial must be non-null whenever a result is
            // given, because it is dereferenced further down.
            if (loadSectionResult == null)
            {
                await ChartHelper.ResetGraph(chartVm);
                return;
            }

            var minx = double.MaxValue;
            var maxx = double.MinValue;
            var miny = double.MaxValue;
            var maxy = double.MinValue;

            /************************ SIGMA DES CHARGES PERMANENTES *************************************/
            var sPe = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new System.Collections.Generic.List<DataPoint>(),
                StrokeThickness = 2,
                Color = Color.FromRgb(3, 67, 223),
                LineStyle = OxyPlot.LineStyle.Solid,
                Title = LocalizationProvider.Get("Stress") ?? "",
                ShowInLegend = true,
                Graphlegend = LocalizationProvider.Get("Stress") ?? ""
            };
            // The steel line runs from the homogenized steel stress at its level back to zero
            // stress at the same level, forming a horizontal bar.
            var sigmaSPe= DataFormater.Formater<Pressure>(loadSectionResult.SlsCircularResults.SteelHomogenizedStress, EnumDataFormat.MegaPascalPressure).GetDouble(_infos.UnitSystem);
            var sigmaSPeZ = DataFormater.Formater<Length>(loadSectionResult.SlsCircularResults.SteelStressPosition, EnumDataFormat.MeterLength).GetDouble(_infos.UnitSystem);
            sPe.DataPointValues.Add(new DataPoint(sigmaSPe, sigmaSPeZ));
            sPe.DataPointValues.Add(new DataPoint(0, sigmaSPeZ));


            /************************ SIGMA DES CHARGES TOTALES *************************************/
            var sTot = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new System.Collections.Generic.List<DataPoint>(),
                StrokeThickness = 2,
                Color = Color.FromRgb(229, 0, 0),
                LineStyle = OxyPlot.LineStyle.Solid,
                Title = LocalizationProvider.Get("Stress") ?? "",
                ShowInLegend = true,
                Graphlegend = LocalizationProvider.Get("Stress") ?? ""
            };
            // The concrete stress and the lower stress, each with its level, form the total-load
            // outline.
            var sigmaCTot = DataFormater.Formater<Pressure>(loadSectionResult.SlsCircularResults.ConcreteStress, EnumDataFormat.MegaPascalPressure).GetDouble(_infos.UnitSystem);
            var sigmaCTotZ = DataFormater.Formater<Length>(loadSectionResult.SlsCircularResults.ConcreteStressPosition, EnumDataFormat.MeterLength).GetDouble(_infos.UnitSystem);

            var sigmaSTot = DataFormater.Formater<Pressure>(loadSectionResult.SlsCircularResults.LowerStress, EnumDataFormat.MegaPascalPressure).GetDouble(_infos.UnitSystem);
            var sigmaSTotZ = DataFormater.Formater<Length>(loadSectionResult.SlsCircularResults.LowerStressLevel, EnumDataFormat.MeterLength).GetDouble(_infos.UnitSystem);

            // Four points close a triangle: the concrete point, the axis at the concrete level,
            // the lower-stress point, then back to the concrete point. For example, a stress of 10
            // at level 2 and a lower stress of 150 at level 0 give (10,2)→(0,2)→(150,0)→(10,2).
            sTot.DataPointValues.Add(new DataPoint(sigmaCTot, sigmaCTotZ));
            sTot.DataPointValues.Add(new DataPoint(0, sigmaCTotZ));
            sTot.DataPointValues.Add(new DataPoint(sigmaSTot, sigmaSTotZ));
            sTot.DataPointValues.Add(new DataPoint(sigmaCTot, sigmaCTotZ));

            // The level range comes from the three plotted levels only, and these values replace
            // the initial extremes set above.
            miny = Math.Min(sigmaSPeZ, sigmaCTotZ);
            miny = Math.Min(miny, sigmaSTotZ);
            maxy = Math.Max(sigmaSPeZ, sigmaCTotZ);
            maxy = Math.Max(maxy, sigmaSTotZ);

            /************************ MIN MAX DE SIGMA DES CHARGES TOTALES *************************************/
            var sTotMin = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new System.Collections.Generic.List<DataPoint>(),
                StrokeThickness = 1,
                Color = Colors.Black,
                LineStyle = OxyPlot.LineStyle.Dash,
                Title = LocalizationProvider.Get("StressLimit") ?? "",
                ShowInLegend = true,
                Graphlegend = LocalizationProvider.Get("StressLimit") ?? ""
            };
            var sigmaPresMin = DataFormater.Formater<Pressure>(loadSectionResult.SlsCircularResults.SteelHomogenizedAllowableStress, EnumDataFormat.MegaPascalPressure).GetDouble(_infos.UnitSystem);
            var sigmaPresMinAllowable = DataFormater.Formater<Pressure>(loadSectionResult.SlsCircularResults.SteelAllowableStress, EnumDataFormat.MegaPascalPressure).GetDouble(_infos.UnitSystem);
            // The steel limit line runs vertically at the homogenized allowable stress, from the
            // lowest level to level 0, and its label is pinned at level 0.
            var sigmaPresMinPosition = miny;
            var sigmaTextMin = 0;
            sTotMin.DataPointValues.Add(new DataPoint(sigmaPresMin, sigmaPresMinPosition));
            sTotMin.DataPointValues.Add(new DataPoint(sigmaPresMin, sigmaTextMin));


            // This line has the same style as the steel limit line but is hidden from the legend,
            // so both limits share a single StressLimit entry.
            var sTotMax = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new System.Collections.Generic.List<DataPoint>(),
                StrokeThickness = 1,
                Color = Colors.Black,
                LineStyle = OxyPlot.LineStyle.Dash,
                Title = LocalizationProvider.Get("StressLimit") ?? "",
                ShowInLegend = false,
                Graphlegend = LocalizationProvider.Get("StressLimit") ?? ""
            };
            // The concrete limit comes from the wall material's design parameters, and its line
            // runs from the highest level down to level 0.
            var sigmaPresMax = DataFormater.Formater<Pressure>(wallMaterial.ConcreteDesignParameters.SlsSigmaMaxAllowed.Value, EnumDataFormat.MegaPascalPressure).GetDouble(_infos.UnitSystem);
            var sigmaPresMaxPosition = maxy;
            var sigmaTextMax = 0;
            sTotMax.DataPointValues.Add(new DataPoint(sigmaPresMax, sigmaPresMaxPosition));
            sTotMax.DataPointValues.Add(new DataPoint(sigmaPresMax, sigmaTextMax));

            // The X range spans the three result stresses and both limits.
            minx = Math.Min(sigmaSPe, sigmaCTot);
            minx = Math.Min(minx, sigmaSTot);
            minx = Math.Min(minx, sigmaPresMin);
            minx = Math.Min(minx, sigmaPresMax);

            maxx = Math.Max(sigmaSPe, sigmaCTot);
            maxx = Math.Max(maxx, sigmaSTot);
            maxx = Math.Max(maxx, sigmaPresMin);
            maxx = Math.Max(maxx, sigmaPresMax);


            // Padding is asymmetric: 40% of the span to the right, 5% to the left, 20% above and
            // 15% below. For example, stresses from 0 to 100 give an X axis from -5 to 140.
            chartVm.GraphXMaxValue = maxx + 0.4 * (maxx - minx);
            chartVm.GraphXMinValue = minx - 0.05 * (maxx - minx);
            chartVm.GraphYMaxValue = maxy + 0.2 * (maxy - miny);
            chartVm.GraphYMinValue = miny - 0.15 * (maxy - miny);

            //Ajouter les graphiques à l'affichage
            sc.Add(sPe);
            sc.Add(sTot);
            sc.Add(sTotMin);
            sc.Add(sTotMax);

            // Series are assigned first, annotations afterwards, and Render runs only once both
            // are in place.
            chartVm.SeriesCollection = sc;

            var ac = new AnnotationsCollection();
            // The steel label prints SteelStress, while its marker sits at SteelHomogenizedStress,
            // so the printed number can differ from the marker's X position.
            var sigmaSPeText = DataFormater.Formater<Pressure>(loadSectionResult.SlsCircularResults.SteelStress, EnumDataFormat.MegaPascalPressure).GetDouble(_infos.UnitSystem);
            // Labels use two decimals through "F2"; for example, 12.3456 prints as 12.35.
            var annotSigmaSPe = new Annotation
            {
                Color = Colors.Black,
                Fill = Color.FromRgb(3, 67, 223),
                Text = "σs = " + sigmaSPeText.ToString("F2") + " " + xUnit,
                X = sigmaSPe,
                Y = sigmaSPeZ,
                TextHorizontalAlignment = HorizontalAlignment.Left,
                TextVerticalAlignment = VerticalAlignment.Top,
            };

            var annotSigmaCTot = new Annotation
            {
                Color = Colors.Black,
                Fill = Color.FromRgb(229, 0, 0),
                Text = "σc = " + sigmaCTot.ToString("F2") + " " + xUnit,
                X = sigmaCTot,
                Y = sigmaCTotZ,
                TextHorizontalAlignment = HorizontalAlignment.Left,
                TextVerticalAlignment = VerticalAlignment.Top,
            };

            // As with the steel marker, the text is SteelAllowableStress while X is the
            // homogenized allowable stress; the marker sits at level 0, at the bottom end of the
            // limit line.
            var annotSigmaPresMin = new Annotation
            {
                Color = Colors.Black,
                Fill = Colors.Transparent,
                Text = "σs, lim = " + sigmaPresMinAllowable.ToString("F2") + " " + xUnit,
                X = sigmaPresMin,
                Y = sigmaTextMin,
                TextHorizontalAlignment = HorizontalAlignment.Left,
                TextVerticalAlignment = VerticalAlignment.Top,
            };

            // The concrete limit label sits at level 0 with a transparent fill, and it is centred
            // rather than left-aligned like the other three.
            var annotSigmaPresMax = new Annotation
            {
                Color = Colors.Black,
                Fill = Colors.Transparent,
                Text = "σc, lim = " + sigmaPresMax.ToString("F2") + " " + xUnit,
                X = sigmaPresMax,
                Y = sigmaTextMax,
                TextHorizontalAlignment = HorizontalAlignment.Center,
                TextVerticalAlignment = VerticalAlignment.Top,
            };

            ac.Add(annotSigmaSPe);
            ac.Add(annotSigmaCTot);
            ac.Add(annotSigmaPresMin);
            ac.Add(annotSigmaPresMax);

            chartVm.AnnotationsCollection = ac;

            // Render runs after both the series and annotation collections have been assigned.
            chartVm.Render();
        }
    }
}
