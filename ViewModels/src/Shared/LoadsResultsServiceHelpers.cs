/*
 * Adds the minimum steel section reference lines to the steel-area charts. The minimum areas come
 * from circular cage results or from the rectangular minimum-steel calculator, and each is
 * formatted as cm² in the project unit system. Every value that is not NaN is stored in the result
 * bounds. Each value also becomes a dashed vertical line from zMin to zMax in the longitudinal or
 * transversal collection, whether or not it is NaN.
 */
using System;
using OxyPlot;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Results.Design.MinimumSteelSection;
using SydeNo.Localisation;
using Providers.DataFormater;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;
using SydeNo.GraphWithTable.ViewModel;
using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using LoadsSections = System.Tuple<UnitsNet.Length, UnitsNet.Area>;
using DataPoint = OxyPlot.DataPoint;

namespace ViewModels.Shared
{
    public static class LoadsResultsServiceHelpers
    {
        public static void AddCircularAsTransLongMinMax(EnvelopeGraphResult envelopeResult, ICircularCageResults circularResults, double zMin, double zMax,
                                                        IProjectInfos infos, ISeriesCollection asLong, ISeriesCollection asTrans)
        {
            // Without circular results no bounds change and no lines are added.
            if (circularResults == null) return;
            var asLongLine = DataFormater.Formater(circularResults.MinimalLongitudinalSteelSection, EnumDataFormat.SquareCentimeterArea).GetDouble(infos.UnitSystem);
            var asTransLine = DataFormater.Formater(circularResults.MinimalTransversalSteelSection, EnumDataFormat.SquareCentimeterArea).GetDouble(infos.UnitSystem);
            
            
            if (!double.IsNaN(asLongLine)) envelopeResult.Bounds.MinRequiredAsLongTop = asLongLine;
            if (!double.IsNaN(asTransLine)) envelopeResult.Bounds.MinRequiredAsTrans = asTransLine;
            
            AddVerticalSeries(asLong, asLongLine, zMin, zMax); 
            AddVerticalSeries(asTrans, asTransLine, zMin, zMax); 
        }
        
        /// <summary>
        /// Finite and NaN values pass through unchanged, and both positive and negative infinity
        /// become NaN. For example, 3.2 stays 3.2 and -∞ becomes NaN.
        /// </summary>
        public static double SecuriseInfinity(double value)
        {
            if(!double.IsInfinity(value))
            {
                return value;
            }
            return double.IsPositiveInfinity(value) ? double.NaN : double.NaN;
        }

        #region private
        public static void AddAsTransLongMinMax(IRectangularSectionGeometry geometry, EnvelopeGraphResult envelopeResult, double zMin, double zMax,
                                                SteelDesign ulsSteelDesign, IProjectInfos infos,
                                                ConcreteDesign ulsConcreteDesign, UnitsNet.Length dRight, UnitsNet.Length dLeft, ISeriesCollection asLong, ISeriesCollection asTrans)
        {
            // dLeft is passed as the bottom steel position and dRight as the top.
            var minAsCalculator = new MinimumSteelSection.DesignRectangularSectionMinimumSteelSection(geometry, ulsConcreteDesign, ulsSteelDesign, new SteelPositions { Dbottom = dLeft, Dtop = dRight });
            DesignRectangularSectionMinimumSteelSectionResults minAs = minAsCalculator.Calculate();
            // The top minimum is negated so it plots on the negative side, opposite the bottom
            // minimum. With both minima at 5 cm², the lines fall at x = -5 and x = +5.
            double asLongitudinalMinimumTopLine = -DataFormater.Formater(minAs.AsLongitudinalMinimumTop, EnumDataFormat.SquareCentimeterArea).GetDouble(infos.UnitSystem);
            double asLongitudinalMinimumBottomLine = DataFormater.Formater(minAs.AsLongitudinalMinimumBottom, EnumDataFormat.SquareCentimeterArea).GetDouble(infos.UnitSystem);
            double asTransversalMinimumLine = DataFormater.Formater(minAs.AsTransversalMinimum, EnumDataFormat.SquareCentimeterArea).GetDouble(infos.UnitSystem);
           
            // Only non-NaN minima overwrite the bounds, so a NaN leaves the earlier bound in
            // place.
            if (!double.IsNaN(asLongitudinalMinimumTopLine)) 
                envelopeResult.Bounds.MinRequiredAsLongTop = asLongitudinalMinimumTopLine;
            if (!double.IsNaN(asLongitudinalMinimumBottomLine)) 
                envelopeResult.Bounds.MinRequiredAsLongBottom = asLongitudinalMinimumBottomLine;
            if (!double.IsNaN(asTransversalMinimumLine)) 
                envelopeResult.Bounds.MinRequiredAsTrans = asTransversalMinimumLine;
            
            // Both longitudinal lines go into the same asLong collection, and the transversal line
            // goes into asTrans.
            AddVerticalSeries(asLong, asLongitudinalMinimumTopLine, zMin,zMax); 
            AddVerticalSeries(asLong, asLongitudinalMinimumBottomLine, zMin,zMax); 
            AddVerticalSeries(asTrans, asTransversalMinimumLine, zMin,zMax); 
           
            }

        /// <summary>
        /// Two points with the same x and y set to zMin and zMax draw a vertical line at x = value
        /// across the plotted depth. It is left out of the data table, and its legend falls back to
        /// an empty string when the localisation key is not found.
        /// </summary>
        private static void AddVerticalSeries(ISeriesCollection collection, double value, double zMin, double zMax)
        {
            ISeries s = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new System.Collections.Generic.List<DataPoint>(),
                StrokeThickness = 2,
                LineStyle = LineStyle.Dash,
                Color = System.Windows.Media.Colors.Black,
                ShowInTable = false,
                Graphlegend = LocalizationProvider.Get("AsMin") ?? "",
                ShowInLegend = true
            };
            s.DataPointValues.Add(new DataPoint(value, zMin));
            s.DataPointValues.Add(new DataPoint(value, zMax));
            collection.Add(s);
        }
        #endregion
    }
}
