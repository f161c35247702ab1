/*
 * Drives a chart of steel section ratio against μ for a section's flexural results. The
 * constructor sets up the injected graph view model once, and each call to UpdateCharts rebuilds
 * its series, annotations and x range from an ISectionResults. UpdateCharts picks the negative or
 * positive μ analysis and turns its ULS and SLS point lists into solid curves through
 * GetRationSectionSeries. It then adds dashed vertical lines at μLu and μLs through
 * GetVerticalSeries, which repeats the same negative/positive choice. The message type carries an
 * ISectionResults through the MvvmLight messenger.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Uls.Flexural.MuAnalysis;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using DalveNo;
using SydeNo.ViewModels;
using Providers.DataFormater;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using Unity;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.ModelUtils;
using ViewModels.ViewModel.Charts;
using ScageBusinessLibrary.Loads;
using OxyPlot;
using OxyPlot.Legends;
using SydeNo.Localisation;
using Annotation = SydeNo.GraphWithTable.ViewModel.Annotation;
using LineStyle = OxyPlot.LineStyle;

namespace ViewModels.ViewModel.Calculator
{
    /// <summary>
    /// Publish a SteelSectionRatioViewModel
    /// </summary>
    public interface ISteelSectionRatioViewModel : ICard, IViewModelBased, ILayoutableItem
    {
        /// <summary>
        /// Graph view model that UpdateCharts fills and re-renders; the constructor turns its table
        /// population off.
        /// </summary>
        IGraphWithTableViewModel Curves { get; }
        /// <summary>
        /// Update charts
        /// </summary>
        /// <param name="results"></param>
        /// <param name="unitSystem"></param>
        /// <param name="ulsSituation"></param>
        /// <param name="slsSituation"></param>
        void UpdateCharts(ISectionResults results, EnumUnitSystem unitSystem, EnumUlsSituation ulsSituation, EnumSlsSituation slsSituation);
    }
    public class SteelSectionRatioViewModel : CardViewModel, ISteelSectionRatioViewModel
    {
        /// <inheritdoc />
        public IGraphWithTableViewModel Curves { get; }




        /// <summary>
        /// The legend texts are read once from the current case's phasage parameters, so later
        /// changes do not reach an existing card.
        /// </summary>
        public SteelSectionRatioViewModel(IGraphWithTableViewModel curves, IScageFile scageFile) : base(scageFile)
        {
            // Read through the project case manager, so the file needs a current case with a
            // project when the card is built.
            var optLegends = scageFile.ProjectCaseManager.CurrentCase.ScageProject.Phasage.PhasageParameters;
            Curves = curves;
            Curves.GraphXTitle = LocalizationProvider.Get("SteelSectionRatio");
            Curves.PopulateTable = false;
            Curves.GraphXTooltipDataLabel = "μcu:";
            Curves.GraphLegendPosition = LegendPosition.BottomRight;
            Curves.LeftLegend = optLegends.LeftLegendOfGraph;
            Curves.RightLegend = optLegends.RightLegendOfGraph;
        }

        public void UpdateCharts(ISectionResults results, EnumUnitSystem unitSystem, EnumUlsSituation ulsSituation, EnumSlsSituation slsSituation)
        {
            // Null results return before anything is touched, so the chart keeps what the last
            // call drew.
            if (results == null) return;
            var series = new SeriesCollection();
            
            // A positive μcu on the negative flexural design selects the negative-moment analysis,
            // and zero or below falls back to the positive one. GetVerticalSeries repeats this
            // test, so the two must stay in step.
            var resMuAnalysis = results.Design.Uls.NegativeFlexural.MuCu > 0 ? results.MuAnalysisNeg : results.MuAnalysisPos;

            // The ULS label reads Transient only for that situation and Accidental for any other.
            // The SLS line below does the same with Frequent versus Permanent.
            series.Add(GetRationSectionSeries(resMuAnalysis.RatioSectionUls, Colors.CornflowerBlue, ulsSituation == EnumUlsSituation.Transient ? LocalizationProvider.Get("Transient") :  LocalizationProvider.Get("Accidental")));
            series.Add(GetRationSectionSeries(resMuAnalysis.RatioSectionSls, Colors.Orange, slsSituation == EnumSlsSituation.Frequent ? LocalizationProvider.Get("Frequent") : LocalizationProvider.Get("Permanent")));
            
            series.Add(GetVerticalSeries(resMuAnalysis.MuLu, results, Colors.Crimson, "μLu"));
            series.Add(GetVerticalSeries(resMuAnalysis.MuLs, results, Colors.DarkGray, "μLs"));

            Curves.SeriesCollection = series;

            var annotationsCollection = new AnnotationsCollection();
            // Label heights need the top of both curves, so annotations are built only when both
            // lists have points.
            if(resMuAnalysis.RatioSectionSls.Count > 0 && resMuAnalysis.RatioSectionUls.Count > 0)
            {
                // Labels sit at 95% of the higher last point, just under the top of the vertical
                // lines; for example, last Y values 12.0 and 10.0 give 11.4.
                var yValue = Math.Max(resMuAnalysis.RatioSectionSls[resMuAnalysis.RatioSectionSls.Count - 1].Y, resMuAnalysis.RatioSectionUls[resMuAnalysis.RatioSectionUls.Count - 1].Y) * 0.95;
                annotationsCollection.Add(new Annotation()
                {
                    Color = Colors.Crimson,
                    Fill = Colors.Transparent,
                    Y = yValue,
                    X = resMuAnalysis.MuLu,
                    Text = $"μLu={Math.Round(resMuAnalysis.MuLu, 3)}",
                    TextHorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                });

                annotationsCollection.Add(new Annotation()
                {
                    Color = Colors.DarkGray,
                    Fill = Colors.Transparent,
                    Y = yValue,
                    X = resMuAnalysis.MuLs,
                    Text = $"μLs={Math.Round(resMuAnalysis.MuLs, 3)}"
                });

                Curves.AnnotationsCollection = annotationsCollection;
            }
            Curves.XMinValue = 0;
            // The x axis runs from zero to the larger of the rigorous μLu and μLs plus 0.12; for
            // example, 0.372 and 0.30 give 0.492.
            Curves.GraphXMaxValue = Math.Max(resMuAnalysis.MuLuRigorous, resMuAnalysis.MuLs) + 0.12;
            Curves.GraphXMinValue = 0;
            Curves.Render();
            Curves.GraphXTitle = LocalizationProvider.Get("SteelSectionRatio");
            // The y unit is built from the area and length formats of the given unit system, as
            // area per squared length.
            Curves.GraphYTitle = $"As1/bw/d ({DataFormatToStringConverter.Convert(EnumDataFormat.SquareCentimeterArea, unitSystem)}/{DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, unitSystem)}²)";
            Curves.GraphYTooltipDataLabel = "As1/bw/d:";
            // Notifies bindings on Curves after its contents were replaced.
            RaisePropertyChanged("Curves");
        }

        private ISeries GetVerticalSeries(double xValue, ISectionResults results, Color color, string title)
        {
            var serie = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                LineStyle = LineStyle.Dash,
                Title = title,
            };

            var resMuAnalysis = results.Design.Uls.NegativeFlexural.MuCu > 0 ? results.MuAnalysisNeg : results.MuAnalysisPos;

            // With either list empty there is no height to reach, so an empty series is returned
            // and the collection still gets four series.
            if (resMuAnalysis.RatioSectionSls.Count == 0 || resMuAnalysis.RatioSectionUls.Count == 0) return serie;

            // The line spans from y = 0 to the larger last Y of the two lists, the value the
            // annotations scale by 0.95.
            var yValue = Math.Max(resMuAnalysis.RatioSectionSls[resMuAnalysis.RatioSectionSls.Count - 1].Y, resMuAnalysis.RatioSectionUls[resMuAnalysis.RatioSectionUls.Count - 1].Y);

            serie.DataPointValues.Add(new DataPoint(xValue, 0));
            serie.DataPointValues.Add(new DataPoint(xValue, yValue));

            return serie;
        }
        private ISeries GetRationSectionSeries(List<PointSerie> rectRatioSectionUls, Color color, string title)
        {
            var serieMechaMat = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = color,
                LineStyle = LineStyle.Solid,
                Title = title,
            };

            // Points are copied in list order, so the line joins them in the order the analysis
            // produced.
            foreach (var pt in rectRatioSectionUls)
            {
                serieMechaMat.DataPointValues.Add(new DataPoint(pt.X, pt.Y));
            }

            return serieMechaMat;
        }
    }

    /// <summary>
    /// Messenger payload carrying the section results for a steel ratio chart update.
    /// </summary>
    public class UpdateSteelSectionRatioChartMessage : MessageBase
    {
        public UpdateSteelSectionRatioChartMessage(ISectionResults results)
        {
            this.Results = results;
        }

        /// <summary>
        /// Gets the Results.
        /// </summary>
        public ISectionResults Results { get; }
    }
}
