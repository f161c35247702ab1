/*
 * Prepares a chart view model to show one kind of envelope result. UpdateCharts is the entry
 * point: it either resets the chart to an empty default or hands the result set to one per-graph
 * method, chosen by the graph kind. That method copies the matching series and bounds into the
 * view model and pads the plotted X range. UpdateCharts then may add horizontal marker lines for
 * user-defined levels, sets axis titles and units through UpdateChartsTitle, and renders. The
 * project, envelope and project-info references passed to the constructor are shared by every
 * call.
 */
using CommonServiceLocator;
using System;
using System.Globalization;
using SydeNo.GraphWithTable.ViewModel;
using System.Windows.Media;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using SydeNo.ModelUtils;
using SydeNo.Localisation;
using System.Threading.Tasks;
using SydeNo.Logging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Phasage;
using ViewModels.Shared;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.CalcParameters;
using Providers.DataFormater;
using OxyPlot;
using UnitsNet;


namespace ViewModels.ViewModel.Charts
{
    
    public class ChartHelper
    {
        /// <summary>
        /// Project whose section type, personalised levels, work width and phase legends drive the
        /// level markers and axis text.
        /// </summary>
        private IScageProject _scageProject;
        /// <summary>
        /// Supplies the unit system used to convert level heights and build unit labels.
        /// </summary>
        private IProjectInfos _infos;
        /// <summary>
        /// Only checked for null and read for its name in the log; when null, every UpdateCharts
        /// call clears the chart instead of drawing.
        /// </summary>
        private IEnvelope _envelope;

        /// <summary>
        /// Stores the three references as given. Null is accepted for the envelope, because
        /// UpdateCharts tests it on each call.
        /// </summary>
        public ChartHelper(IScageProject scageProject, IEnvelope envelope, IProjectInfos infos)
        {
            _scageProject = scageProject;
            _infos = infos;
            _envelope = envelope;
        }

        /// <summary>
        /// Draws one graph kind into vm. The order of steps matters: the per-graph method must run
        /// before the personalised levels are added, because those lines span the GraphXMinValue to
        /// GraphXMaxValue range it has just set. Any exception is logged and swallowed, so callers
        /// never see a failure and the chart keeps whatever state it had reached.
        /// </summary>
        public async Task UpdateCharts(IGraphWithTableViewModel vm, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results, EnumGraph graph, bool isCircular = false, bool addPersonalizedLevels = false)
        {

            try
            {
                // With no envelope the chart is reset to the default -1..1 range with empty
                // collections, and nothing else is set.
                if (_envelope == null)
                {
                    await ResetGraph(vm);
                    ServiceLocator.Current.GetInstance<ILoggerService>().Info("Envelope null");
                    return;
                }
                // Only the Bending graph is reset when its series list is empty; other graph kinds
                // with empty series still go through their show method. A null results skips this
                // test and falls through to the switch.
                if (results != null && results.Bending.Count == 0 && graph == EnumGraph.Bending)
                {
                    await ResetGraph(vm);
                    ServiceLocator.Current.GetInstance<ILoggerService>().Info("Bending null");
                    return;
                }

                // Each show method pads the plotted range by this fraction of the data span on
                // both sides. For example, bounds of -20 and 80 give a span of 100, so the graph
                // runs from -35 to 95.
                double margin = 0.15;
                // Each case copies one series list and its bounds. A graph kind with no case here,
                // such as SlsConcreteStress or SlsCrack, leaves the series and ranges unchanged,
                // but titles are still updated and the chart is still rendered.
                switch (graph)
                {
                    case EnumGraph.Bending:
                        ShowBendingResults(vm, margin, results);
                        break;
                    case EnumGraph.BendingX:
                            ShowBendingXResults(vm, margin, results);
                        break;
                    case EnumGraph.BendingY:
                        ShowBendingYResults(vm, margin, results);
                        break;
                    case EnumGraph.Shear:
                        ShowShearResults(vm, margin, results);
                        break;
                    case EnumGraph.ShearX:
                        ShowShearXResults(vm, margin, results);
                        break;
                    case EnumGraph.ShearY:
                        ShowShearYResults(vm, margin, results);
                        break;
                    case EnumGraph.Axial:
                        // The three reinforcement and axial cases also take isCircular, which
                        // changes their legends and, for the longitudinal graph, which
                        // required-minimum bound is used.
                        ShowAxialResults(vm, margin, results,isCircular);
                        break;
                    case EnumGraph.Longitudinal:
                        ShowLongitudinalResults(vm, margin, results,isCircular);
                        break;
                    case EnumGraph.Transversal:
                        ShowTransversalResults(vm, margin, results, isCircular);
                        break;
                    case EnumGraph.TauFlexuralMobilised:
                        ShowTauFlexuralMobilised(vm, margin, results);
                        break;
                    case EnumGraph.MCombined:
                        ShowMCombined(vm, margin, results);
                        break;
                    case EnumGraph.TauShearMobilised:
                        ShowTauShearMobilised(vm, margin, results);
                        break;
                    case EnumGraph.VCombined:
                        ShowVCombined(vm, margin, results);
                        break;
                    case EnumGraph.TensileSteelStress:
                        ShowTensileSteelStress(vm, margin, results);
                        break;
                    case EnumGraph.ConcreteCompressiveStress:
                        ShowConcreteCompressiveStress(vm, margin, results);
                        break;
                    case EnumGraph.CircularSlsCrack:
                        ShowCircularSlsCrack(vm, margin, results);
                        break;
                    default:
                        break; 
                }


                // Level markers are only drawn for circular sections and only when the caller asks
                // for them. Each marker is appended to the SeriesCollection the show method has
                // just assigned.
                if (addPersonalizedLevels && _scageProject.CalculationParameters.SectionType == WallSectionType.Circular)
                {
                    foreach (var level in _scageProject.CircularCage.PersonnalizedLevels)
                    {
                        // The selected level is found by Equals against each entry, so every level
                        // equal to the selected one is drawn highlighted.
                        AddPersonalizedLevel(vm, level, _scageProject.CircularCage.SelectedPersonnalizedLevel.Equals(level));
                    }
                }

                // The envelope is known to be non-null at this point, since the null case returned
                // earlier.
                ServiceLocator.Current.GetInstance<ILoggerService>().Info("Draw envelop: " + graph.ToString() + " " + _envelope.Name);
                // Titles are set even when the show method returned early on null results, so axis
                // text always follows the requested graph kind.
                UpdateChartsTitle(vm, graph, _scageProject, _infos, isCircular);
                // Render runs on a thread-pool thread, and the await makes this method finish only
                // after rendering has returned.
                await Task.Run((() =>
                {
                    vm.Render();
                }));
            }
            catch (Exception ex)
            {
                // Only the message and stack trace are logged; the exception type and inner
                // exceptions are not written.
                ServiceLocator.Current.GetInstance<ILoggerService>().Error(ex.Message + ": " + ex.StackTrace);
            }

        }

        /// <summary>
        /// Builds a two-point dashed line at the height of one level, spanning the current plotted
        /// X range. It must be called after GraphXMinValue and GraphXMaxValue are set, or the line
        /// spans stale bounds.
        /// </summary>
        private void AddPersonalizedLevel(IGraphWithTableViewModel graph, Length level, bool isSelected)
        {
            // The series is hidden from both the table and the legend, so it only shows as a line
            // on the chart. FormatNumber is passed for both axes, so any value it labels shows two
            // decimals or a dash.
            ISeries personnalizedSerie = new LineSeries(FormatNumber, FormatNumber)
            {
                DataPointValues = new System.Collections.Generic.List<DataPoint>(),
                StrokeThickness = 1,
                LineStyle = LineStyle.Dash,
                Color = isSelected ? Colors.OrangeRed : Colors.Gray,
                Graphlegend = LocalizationProvider.Get("PersonnalizedLevel") ?? "",
                ShowInTable = false,
                ShowInLegend = false
            };
            // The level is converted to a plain number in the project's unit system, so the line
            // sits on the same Y scale as the plotted levels. Both points use the same Y, which
            // makes the line horizontal.
            personnalizedSerie.DataPointValues.Add(new DataPoint(graph.GraphXMinValue, DataFormater.Formater(level, EnumDataFormat.MeterLength).GetDouble(_infos.UnitSystem)));
            personnalizedSerie.DataPointValues.Add(new DataPoint(graph.GraphXMaxValue, DataFormater.Formater(level, EnumDataFormat.MeterLength).GetDouble(_infos.UnitSystem)));
            graph.SeriesCollection.Add(personnalizedSerie);
        }

        /// <summary>
        /// Static so it can clear a chart without a helper instance. The fixed -1..1 range gives
        /// the empty chart a non-zero width.
        /// </summary>
        public static async Task ResetGraph(IGraphWithTableViewModel vm)
        {
            await Task.Run((() =>
            {
                vm.XMinValue = -1;
                vm.XMaxValue = 1;
                // Fresh collections replace the old ones, so series and annotations from any
                // earlier graph are dropped rather than cleared in place.
                vm.SeriesCollection = new SeriesCollection();
                vm.AnnotationsCollection = new AnnotationsCollection();
                vm.GraphXMaxValue = 1;
                vm.GraphXMinValue = -1;
                vm.Render();
            }));
        }
        /// <summary>
        /// Bending results keep ShowLeftAndRightLegend as it was, unlike the other show methods,
        /// which set it explicitly. Like every show method, it does nothing on null results,
        /// leaving the view model as it was.
        /// </summary>
        private void ShowBendingResults(IGraphWithTableViewModel vm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results)
        {


            if (results == null) return;


            // The table bounds are rounded to two decimals, while the graph bounds below use the
            // unrounded values, so both are computed from the same raw data.
            vm.XMinValue = Math.Round(results.Bounds.MinM, 2);
            vm.XMaxValue = Math.Round(results.Bounds.MaxM, 2);

            // The view model receives the results' own collection object, not a copy.
            vm.SeriesCollection = results.Bending;

            // The graph maximum is the data maximum plus 15% of the span, and the minimum mirrors
            // it. If the minimum equals the maximum, the padding is zero and both graph bounds
            // equal that single value.
            vm.GraphXMaxValue = results.Bounds.MaxM + marginCoef * (results.Bounds.MaxM - results.Bounds.MinM);
            vm.GraphXMinValue = results.Bounds.MinM - marginCoef * (results.Bounds.MaxM - results.Bounds.MinM);
            // NaN marks that this graph has no complementary value; FormatNumber shows NaN as "-".
            vm.ComplementaryValue = double.NaN;
        }

        /// <summary>
        /// Same scheme as the bending graph, but using the Mx bounds and series, with the left and
        /// right legends hidden.
        /// </summary>
        private void ShowBendingXResults(IGraphWithTableViewModel vm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results)
        {


            if (results == null) return;


            vm.XMinValue = Math.Round(results.Bounds.MinMx, 2);
            vm.XMaxValue = Math.Round(results.Bounds.MaxMx, 2);

            vm.SeriesCollection = results.BendingX;

            vm.GraphXMaxValue = results.Bounds.MaxMx + marginCoef * (results.Bounds.MaxMx - results.Bounds.MinMx);
            vm.GraphXMinValue = results.Bounds.MinMx - marginCoef * (results.Bounds.MaxMx - results.Bounds.MinMx);
            vm.ComplementaryValue = double.NaN;
            vm.ShowLeftAndRightLegend = false;
        }

        /// <summary>
        /// Same scheme as the bending graph, but using the My bounds and series, with the left and
        /// right legends hidden.
        /// </summary>
        private void ShowBendingYResults(IGraphWithTableViewModel vm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results)
        {


            if (results == null) return;


            vm.XMinValue = Math.Round(results.Bounds.MinMy, 2);
            vm.XMaxValue = Math.Round(results.Bounds.MaxMy, 2);

            vm.SeriesCollection = results.BendingY;

            vm.GraphXMaxValue = results.Bounds.MaxMy + marginCoef * (results.Bounds.MaxMy - results.Bounds.MinMy);
            vm.GraphXMinValue = results.Bounds.MinMy - marginCoef * (results.Bounds.MaxMy - results.Bounds.MinMy);
            vm.ComplementaryValue = double.NaN;
            vm.ShowLeftAndRightLegend = false;
        }
        /// <summary>
        /// Shear results use the V bounds: rounded table bounds, the series copied as is, 15%
        /// padding on each side, no complementary value and no side legends.
        /// </summary>
        private void ShowShearResults(IGraphWithTableViewModel chartVm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results)
        {

            if (results == null) return;


            chartVm.XMinValue = Math.Round(results.Bounds.MinV, 2);
            chartVm.XMaxValue = Math.Round(results.Bounds.MaxV, 2);

            chartVm.SeriesCollection = results.Shear;

            chartVm.GraphXMaxValue = results.Bounds.MaxV + marginCoef * (results.Bounds.MaxV - results.Bounds.MinV);
            chartVm.GraphXMinValue = results.Bounds.MinV - marginCoef * (results.Bounds.MaxV - results.Bounds.MinV);
            chartVm.ShowLeftAndRightLegend = false;
            chartVm.ComplementaryValue = double.NaN;
        }

        /// <summary>
        /// Same as the shear graph, but using the Vx bounds and series.
        /// </summary>
        private void ShowShearXResults(IGraphWithTableViewModel chartVm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results)
        {

            if (results == null) return;


            chartVm.XMinValue = Math.Round(results.Bounds.MinVx, 2);
            chartVm.XMaxValue = Math.Round(results.Bounds.MaxVx, 2);

            chartVm.SeriesCollection = results.ShearX;

            chartVm.GraphXMaxValue = results.Bounds.MaxVx + marginCoef * (results.Bounds.MaxVx - results.Bounds.MinVx);
            chartVm.GraphXMinValue = results.Bounds.MinVx - marginCoef * (results.Bounds.MaxVx - results.Bounds.MinVx);
            chartVm.ShowLeftAndRightLegend = false;
            chartVm.ComplementaryValue = double.NaN;
            chartVm.ShowLeftAndRightLegend = false;
        }

        /// <summary>
        /// Same as the shear graph, but using the Vy bounds and series.
        /// </summary>
        private void ShowShearYResults(IGraphWithTableViewModel chartVm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results)
        {

            if (results == null) return;


            chartVm.XMinValue = Math.Round(results.Bounds.MinVy, 2);
            chartVm.XMaxValue = Math.Round(results.Bounds.MaxVy, 2);

            chartVm.SeriesCollection = results.ShearY;

            chartVm.GraphXMaxValue = results.Bounds.MaxVy + marginCoef * (results.Bounds.MaxVy - results.Bounds.MinVy);
            chartVm.GraphXMinValue = results.Bounds.MinVy - marginCoef * (results.Bounds.MaxVy - results.Bounds.MinVy);
            chartVm.ShowLeftAndRightLegend = false;
            chartVm.ComplementaryValue = double.NaN;
            chartVm.ShowLeftAndRightLegend = false;
        }

        /// <summary>
        /// The legend flag is set twice; the final assignment wins, so the left and right legends
        /// show only for non-circular sections.
        /// </summary>
        private void ShowAxialResults(IGraphWithTableViewModel chartVm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results, bool isCircular)
        {

            if (results == null) return;


            chartVm.XMinValue = Math.Round(results.Bounds.MinN, 2);
            chartVm.XMaxValue = Math.Round(results.Bounds.MaxN, 2);

            chartVm.SeriesCollection = results.Axial;

            chartVm.GraphXMaxValue = results.Bounds.MaxN + marginCoef * (results.Bounds.MaxN - results.Bounds.MinN);
            chartVm.GraphXMinValue = results.Bounds.MinN - marginCoef * (results.Bounds.MaxN - results.Bounds.MinN);
            chartVm.ShowLeftAndRightLegend = false;
            chartVm.ComplementaryValue = double.NaN;
            chartVm.ShowLeftAndRightLegend = !isCircular;
        }

        /// <summary>
        /// Transversal reinforcement also shows the minimum required area as a complementary value,
        /// and the maximum is widened so that value stays in view. isCircular is not read here; it
        /// only changes the title.
        /// </summary>
        private void ShowTransversalResults(IGraphWithTableViewModel chartVm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results, bool isCircular)
        {

            if (results == null) return;


            chartVm.XMinValue = Math.Round(results.Bounds.MinAsTrans, 2);
            chartVm.XMaxValue = Math.Round(results.Bounds.MaxAsTrans, 2);

            chartVm.SeriesCollection = results.AsTrans;

            // The upper bound is the larger of the padded data maximum and the required minimum
            // plus 15%. For example, data from 2 to 6 with a required 8 gives max(6.6, 9.2) = 9.2.
            chartVm.GraphXMaxValue = Math.Max(results.Bounds.MaxAsTrans + marginCoef * (results.Bounds.MaxAsTrans - results.Bounds.MinAsTrans), results.Bounds.MinRequiredAsTrans + marginCoef * results.Bounds.MinRequiredAsTrans);
            chartVm.GraphXMinValue = results.Bounds.MinAsTrans - marginCoef * (results.Bounds.MaxAsTrans - results.Bounds.MinAsTrans);
            chartVm.ComplementaryValue = Math.Round(results.Bounds.MinRequiredAsTrans, 2);
            // Only this method sets ShowMinOnGraph, so a view model reused for another graph keeps
            // the false value left here.
            chartVm.ShowMinOnGraph = false;
            chartVm.ShowLeftAndRightLegend = false;
        }

        /// <summary>
        /// Longitudinal reinforcement widens the range to include required minimums, and the case
        /// decides which one. Non-circular sections use the bottom value on the right and the top
        /// value on the left. Circular sections use only the top value, on the right.
        /// </summary>
        private void ShowLongitudinalResults(IGraphWithTableViewModel chartVm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results, bool isCircular)
        {

            if (results == null) return;


            chartVm.XMinValue = Math.Round(results.Bounds.MinAsLong, 2);
            chartVm.XMaxValue = Math.Round(results.Bounds.MaxAsLong, 2);

            chartVm.SeriesCollection = results.AsLong;
            if (!isCircular)
            {
                // The upper bound is the larger of the padded data maximum and the bottom required
                // value plus 15%. For example, data from 0 to 10 with a bottom requirement of 12
                // gives max(11.5, 13.8) = 13.8.
                chartVm.GraphXMaxValue = Math.Max(results.Bounds.MaxAsLong + marginCoef * (results.Bounds.MaxAsLong - results.Bounds.MinAsLong), results.Bounds.MinRequiredAsLongBottom + marginCoef * results.Bounds.MinRequiredAsLongBottom);
                // The lower bound takes the smaller of the padded data minimum and the top
                // required value times 1.15. A negative top value such as -5 gives -5.75, pushing
                // the bound further left.
                chartVm.GraphXMinValue = Math.Min(results.Bounds.MinAsLong - marginCoef * (results.Bounds.MaxAsLong - results.Bounds.MinAsLong), results.Bounds.MinRequiredAsLongTop + marginCoef * results.Bounds.MinRequiredAsLongTop);
                // The complementary value shown for non-circular sections is the bottom
                // requirement, rounded to two decimals.
                chartVm.ComplementaryValue = Math.Round(results.Bounds.MinRequiredAsLongBottom, 2);
            } else
            {
                // For circular sections the top requirement bounds the right side and becomes the
                // complementary value, and the lower bound is the plain padded data minimum.
                chartVm.GraphXMaxValue = Math.Max(results.Bounds.MaxAsLong + marginCoef * (results.Bounds.MaxAsLong - results.Bounds.MinAsLong), results.Bounds.MinRequiredAsLongTop + marginCoef * results.Bounds.MinRequiredAsLongTop);
                chartVm.GraphXMinValue = results.Bounds.MinAsLong - marginCoef * (results.Bounds.MaxAsLong - results.Bounds.MinAsLong);
                chartVm.ComplementaryValue = Math.Round(results.Bounds.MinRequiredAsLongTop, 2);
            }
            // Side legends are only shown for non-circular sections.
            chartVm.ShowLeftAndRightLegend = !isCircular;
        }

        /// <summary>
        /// Mobilised flexural stress uses its own bounds with the usual padding; UpdateChartsTitle
        /// labels its axis in percent.
        /// </summary>
        private void ShowTauFlexuralMobilised(IGraphWithTableViewModel chartVm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results)
        {

            if (results == null) return;


            chartVm.XMinValue = Math.Round(results.Bounds.MinTauFlexuralMobilised, 2);
            chartVm.XMaxValue = Math.Round(results.Bounds.MaxTauFlexuralMobilised, 2);

            chartVm.SeriesCollection = results.TauFlexuralMobilised;

            chartVm.GraphXMaxValue = results.Bounds.MaxTauFlexuralMobilised + marginCoef * (results.Bounds.MaxTauFlexuralMobilised - results.Bounds.MinTauFlexuralMobilised);
            chartVm.GraphXMinValue = results.Bounds.MinTauFlexuralMobilised - marginCoef * (results.Bounds.MaxTauFlexuralMobilised - results.Bounds.MinTauFlexuralMobilised);
            chartVm.ComplementaryValue = double.NaN;
            chartVm.ShowLeftAndRightLegend = false;
        }

        /// <summary>
        /// The combined bending graph uses the same padding scheme as the plain bending graph, but
        /// also hides the side legends.
        /// </summary>
        private void ShowMCombined(IGraphWithTableViewModel chartVm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results)
        {

            if (results == null) return;


            chartVm.XMinValue = Math.Round(results.Bounds.MinMCombined, 2);
            chartVm.XMaxValue = Math.Round(results.Bounds.MaxMCombined, 2);

            chartVm.SeriesCollection = results.MCombined;

            chartVm.GraphXMaxValue = results.Bounds.MaxMCombined + marginCoef * (results.Bounds.MaxMCombined - results.Bounds.MinMCombined);
            chartVm.GraphXMinValue = results.Bounds.MinMCombined - marginCoef * (results.Bounds.MaxMCombined - results.Bounds.MinMCombined);
            chartVm.ComplementaryValue = double.NaN;
            chartVm.ShowLeftAndRightLegend = false;
        }

        /// <summary>
        /// Mobilised shear stress uses its own bounds with the usual padding; UpdateChartsTitle
        /// labels its axis in percent.
        /// </summary>
        private void ShowTauShearMobilised(IGraphWithTableViewModel chartVm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results)
        {

            if (results == null) return;


            chartVm.XMinValue = Math.Round(results.Bounds.MinTauShearMobilised, 2);
            chartVm.XMaxValue = Math.Round(results.Bounds.MaxTauShearMobilised, 2);

            chartVm.SeriesCollection = results.TauShearMobilised;

            chartVm.GraphXMaxValue = results.Bounds.MaxTauShearMobilised + marginCoef * (results.Bounds.MaxTauShearMobilised - results.Bounds.MinTauShearMobilised);
            chartVm.GraphXMinValue = results.Bounds.MinTauShearMobilised - marginCoef * (results.Bounds.MaxTauShearMobilised - results.Bounds.MinTauShearMobilised);
            chartVm.ComplementaryValue = double.NaN;
            chartVm.ShowLeftAndRightLegend = false;
        }

        /// <summary>
        /// The combined shear graph uses the same padding scheme as the plain shear graph.
        /// </summary>
        private void ShowVCombined(IGraphWithTableViewModel chartVm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results)
        {

            if (results == null) return;

            chartVm.XMinValue = Math.Round(results.Bounds.MinVCombined, 2);
            chartVm.XMaxValue = Math.Round(results.Bounds.MaxVCombined, 2);

            chartVm.SeriesCollection = results.VCombined;

            chartVm.GraphXMaxValue = results.Bounds.MaxVCombined + marginCoef * (results.Bounds.MaxVCombined - results.Bounds.MinVCombined);
            chartVm.GraphXMinValue = results.Bounds.MinVCombined - marginCoef * (results.Bounds.MaxVCombined - results.Bounds.MinVCombined);
            chartVm.ComplementaryValue = double.NaN;
            chartVm.ShowLeftAndRightLegend = false;
        }

        /// <summary>
        /// Tensile steel stress uses its own bounds with the usual padding; UpdateChartsTitle
        /// labels its axis in the unit system's pressure unit.
        /// </summary>
        private void ShowTensileSteelStress(IGraphWithTableViewModel chartVm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results)
        {

            if (results == null) return;

            chartVm.XMinValue = Math.Round(results.Bounds.MinTensileSteelStress, 2);
            chartVm.XMaxValue = Math.Round(results.Bounds.MaxTensileSteelStress, 2);

            chartVm.SeriesCollection = results.TensileSteelStress;

            chartVm.GraphXMaxValue = results.Bounds.MaxTensileSteelStress + marginCoef * (results.Bounds.MaxTensileSteelStress - results.Bounds.MinTensileSteelStress);
            chartVm.GraphXMinValue = results.Bounds.MinTensileSteelStress - marginCoef * (results.Bounds.MaxTensileSteelStress - results.Bounds.MinTensileSteelStress);
            chartVm.ComplementaryValue = double.NaN;
            chartVm.ShowLeftAndRightLegend = false;
        }

        /// <summary>
        /// Concrete compressive stress follows the same scheme as tensile steel stress, including
        /// the pressure unit on its axis.
        /// </summary>
        private void ShowConcreteCompressiveStress(IGraphWithTableViewModel chartVm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results)
        {

            if (results == null) return;

            chartVm.XMinValue = Math.Round(results.Bounds.MinConcreteCompressiveStress, 2);
            chartVm.XMaxValue = Math.Round(results.Bounds.MaxConcreteCompressiveStress, 2);

            chartVm.SeriesCollection = results.ConcreteCompressiveStress;

            chartVm.GraphXMaxValue = results.Bounds.MaxConcreteCompressiveStress + marginCoef * (results.Bounds.MaxConcreteCompressiveStress - results.Bounds.MinConcreteCompressiveStress);
            chartVm.GraphXMinValue = results.Bounds.MinConcreteCompressiveStress - marginCoef * (results.Bounds.MaxConcreteCompressiveStress - results.Bounds.MinConcreteCompressiveStress);
            chartVm.ComplementaryValue = double.NaN;
            chartVm.ShowLeftAndRightLegend = false;
        }

        /// <summary>
        /// The circular crack graph uses its own bounds with the usual padding; UpdateChartsTitle
        /// labels its axis in millimetre-length units.
        /// </summary>
        private void ShowCircularSlsCrack(IGraphWithTableViewModel chartVm, double marginCoef, ViewModels.ViewModel.Shared.PhaseEnvelope.EnvelopeGraphResult results)
        {

            if (results == null) return;

            chartVm.XMinValue = Math.Round(results.Bounds.MinCircularSlsCrack, 2);
            chartVm.XMaxValue = Math.Round(results.Bounds.MaxCircularSlsCrack, 2);

            chartVm.SeriesCollection = results.CircularSlsCrack;

            chartVm.GraphXMaxValue = results.Bounds.MaxCircularSlsCrack + marginCoef * (results.Bounds.MaxCircularSlsCrack - results.Bounds.MinCircularSlsCrack);
            chartVm.GraphXMinValue = results.Bounds.MinCircularSlsCrack - marginCoef * (results.Bounds.MaxCircularSlsCrack - results.Bounds.MinCircularSlsCrack);
            chartVm.ComplementaryValue = double.NaN;
            chartVm.ShowLeftAndRightLegend = false;
        }

        
        /// <summary>
        /// Sets the Y-axis and table titles, the side legend texts and, per graph kind, the X unit
        /// and title. It returns without changes if chartVm or infos is null, and it reads
        /// scageProject without a null check.
        /// </summary>
        public void UpdateChartsTitle(IGraphWithTableViewModel chartVm, EnumGraph graph, IScageProject scageProject, IProjectInfos infos, bool isCircular)
        {
            if (chartVm == null || infos == null)
                return;
            var optionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
            // The Y-axis title puts the length unit in brackets, while the table title puts it on
            // a second line, so the column header stays narrow.
            chartVm.GraphYTitle = LocalizationProvider.Get("Levels") + " [" + DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, infos.UnitSystem) + "]";
            chartVm.TableYTitle = LocalizationProvider.Get("Levels") + "\n" + DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, infos.UnitSystem);
            chartVm.YUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, infos.UnitSystem);
            // The side legend texts are set for every graph kind; whether they show is decided by
            // ShowLeftAndRightLegend in the show methods.
            chartVm.LeftLegend = scageProject.Phasage.PhasageParameters.LeftLegendOfGraph;
            chartVm.RightLegend = scageProject.Phasage.PhasageParameters.RightLegendOfGraph;

            switch (graph)
            {
                case EnumGraph.Bending:
                    // Each unit is built as a base unit, a slash, then the work-width suffix, and
                    // the title appends it in brackets. For example, a torque unit plus a
                    // per-metre suffix gives a moment-per-length label.
                    chartVm.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonMeterTorque, infos.UnitSystem) + "/" + LocalizedWorkWidth(scageProject, infos);
                    chartVm.GraphXTitle = LocalizationProvider.Get("EnumGraph_Bending") + " [" + chartVm.XUnit + "]";
                    break;
                case EnumGraph.BendingX:
                    chartVm.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonMeterTorque, infos.UnitSystem) + "/" + LocalizedWorkWidth(scageProject, infos);
                    chartVm.GraphXTitle = LocalizationProvider.Get("EnumGraph_BendingX") + " [" + chartVm.XUnit + "]";
                    break;
                case EnumGraph.BendingY:
                    chartVm.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonMeterTorque, infos.UnitSystem) + "/" + LocalizedWorkWidth(scageProject, infos);
                    chartVm.GraphXTitle = LocalizationProvider.Get("EnumGraph_BendingY") + " [" + chartVm.XUnit + "]";
                    break;
                case EnumGraph.Shear:
                    chartVm.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonForce, infos.UnitSystem) + "/" + LocalizedWorkWidth(scageProject, infos);
                    chartVm.GraphXTitle = LocalizationProvider.Get("EnumGraph_Shear") + " [" + chartVm.XUnit + "]";
                    break;
                case EnumGraph.ShearX:
                    chartVm.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonForce, infos.UnitSystem) + "/" + LocalizedWorkWidth(scageProject, infos);
                    chartVm.GraphXTitle = LocalizationProvider.Get("EnumGraph_ShearX") + " [" + chartVm.XUnit + "]";
                    break;
                case EnumGraph.ShearY:
                    chartVm.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonForce, infos.UnitSystem) + "/" + LocalizedWorkWidth(scageProject, infos);
                    chartVm.GraphXTitle = LocalizationProvider.Get("EnumGraph_ShearY") + " [" + chartVm.XUnit + "]";
                    break;
                case EnumGraph.Axial:
                    chartVm.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonForce, infos.UnitSystem) + "/" + LocalizedWorkWidth(scageProject, infos);
                    chartVm.GraphXTitle = LocalizationProvider.Get("EnumGraph_Axial") + " [" + chartVm.XUnit + "]";
                    break;
                case EnumGraph.Longitudinal:
                    // Circular sections use a separate localisation key for the title. The X unit
                    // is also used as the unit of the complementary value shown for this graph,
                    // with null replaced by an empty string.
                    chartVm.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.SquareCentimeterArea, infos.UnitSystem) + "/" + LocalizedWorkWidth(scageProject, infos);
                    chartVm.GraphXTitle = (isCircular ? LocalizationProvider.Get("RetainedLongitudinalSection") : LocalizationProvider.Get("EnumGraph_Longitudinal")) + " [" + chartVm.XUnit + "]";
                    chartVm.ComplementaryValueUnit = chartVm.XUnit ?? "";
                    break;
                case EnumGraph.Transversal:
                    // Transversal area is per length and then per work width, so the unit has two
                    // slashes. The complementary value unit is copied without a null fallback.
                    chartVm.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.SquareCentimeterArea, infos.UnitSystem) + "/" + DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, infos.UnitSystem) + "/" + LocalizedWorkWidth(scageProject, infos);
                    chartVm.GraphXTitle = (isCircular ? LocalizationProvider.Get("RetainedTransversalSection") : LocalizationProvider.Get("EnumGraph_Transversal")) + " [" + chartVm.XUnit + "]";
                    chartVm.ComplementaryValueUnit = chartVm.XUnit;
                    break;
                case EnumGraph.TauFlexuralMobilised:
                    // The mobilised stress graphs are plotted as percentages, so no unit-system
                    // conversion applies.
                    chartVm.XUnit = "%";
                    chartVm.GraphXTitle = LocalizationProvider.Get("EnumGraph_TauFlexuralMobilised") + " [" + chartVm.XUnit + "]";
                    break;
                case EnumGraph.MCombined:
                    chartVm.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonMeterTorque, infos.UnitSystem) + "/" + LocalizedWorkWidth(scageProject, infos);
                    chartVm.GraphXTitle = LocalizationProvider.Get("EnumGraph_MCombined") + " [" + chartVm.XUnit + "]";
                    break;
                case EnumGraph.TauShearMobilised:
                    chartVm.XUnit = "%";
                    chartVm.GraphXTitle = LocalizationProvider.Get("EnumGraph_TauShearMobilised") + " [" + chartVm.XUnit + "]";
                    break;
                case EnumGraph.VCombined:
                    chartVm.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonForce, infos.UnitSystem) + "/" + LocalizedWorkWidth(scageProject, infos);
                    chartVm.GraphXTitle = LocalizationProvider.Get("EnumGraph_VCombined") + " [" + chartVm.XUnit + "]";
                    break;
                case EnumGraph.TensileSteelStress:
                    // Stress and crack units are not divided by work width; a null from the
                    // converter becomes an empty string.
                    chartVm.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure, infos.UnitSystem) ?? "";
                    chartVm.GraphXTitle = LocalizationProvider.Get("EnumGraph_TensileSteelStress") + " [" + chartVm.XUnit + "]";
                    break;
                case EnumGraph.ConcreteCompressiveStress:
                    chartVm.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure, infos.UnitSystem) ?? "";
                    chartVm.GraphXTitle = LocalizationProvider.Get("EnumGraph_ConcreteCompressiveStress") + " [" + chartVm.XUnit + "]";
                    break;
                // These two graph kinds leave XUnit and GraphXTitle as they were, so earlier text
                // remains.
                case EnumGraph.SlsConcreteStress:
                case EnumGraph.SlsCrack:
                    break;
                case EnumGraph.CircularSlsCrack:
                    chartVm.XUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MilimeterLength, infos.UnitSystem) ?? "";
                    chartVm.GraphXTitle = LocalizationProvider.Get("EnumGraph_CircularSlsCrack") + " [" + chartVm.XUnit + "]";
                    break;
                default:
                    break; 
            }

        }

        /// <summary>
        /// Returns the length unit, giving a per-metre label, only when there is a project whose
        /// work width is a unit length and whose section is rectangular. In every other case,
        /// including a null project, it returns the localised "Cage_" text, so values read per
        /// cage.
        /// </summary>
        public string LocalizedWorkWidth(IScageProject project, IProjectInfos infos)
        {
            return project == null || project.WorkWidth != EnumWorkWidth.UnitLength || project.CalculationParameters.SectionType != WallSectionType.Rectangular ? LocalizationProvider.Get("Cage_") : MeterLengthDataFormater.GetUnit(infos.UnitSystem) ?? "";
        }

        /// <summary>
        /// Formats values for series and tables: NaN becomes "-", and anything else gets two
        /// decimals in the current UI culture. For example, 3.14159 gives "3.14", or "3,14" where
        /// the decimal separator is a comma.
        /// </summary>
        public static string FormatNumber(double arg)
        {
            if (double.IsNaN(arg))
                return "-";
            else
                return arg.ToString("F2", CultureInfo.CurrentUICulture);
        }




    }
}
