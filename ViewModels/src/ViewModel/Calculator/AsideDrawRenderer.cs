/*
 * Builds the chart series for a side view of a rectangular concrete section, for the SLS or ULS
 * result the caller picks. GetAsideDrawSeries is the entry point. It stores the chosen state in
 * _selectedGraph, which the result-dependent helpers read, and then adds series in a fixed order:
 * an invisible framing series that also sets the X range on ChartModel, the compressed-zone fill
 * with its dashed limit line, the section outline, and the top and bottom reinforcement bars. All
 * coordinates are in meters, with the origin at the section centre.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using SydeNo.GraphWithTable.ViewModel;
using UnitsNet;
using Math = System.Math;

namespace ViewModels.ViewModel.Calculator
{
    public class AsideDrawRenderer : IAsideDrawRenderer
    {
        /// <summary>
        /// Set by GetAsideDrawSeries before any helper runs. The helpers use it to choose between
        /// SLS and ULS loads and results.
        /// </summary>
        private EnumSlsUls _selectedGraph;

        /// <summary>
        /// Must be assigned before GetAsideDrawSeries is called, because the framing series writes
        /// the X axis limits into it.
        /// </summary>
        public IGraphWithTableViewModel ChartModel { get; set; }

        /// <summary>
        /// results may be null; the compressed zone is then omitted and both bars come back empty.
        /// calcParameters is always read, for the frame and the outline, while designParameters is
        /// read only when results is non-null.
        /// </summary>
        public ISeriesCollection GetAsideDrawSeries(
            ISectionResults results,
            ICalculationParameters calcParameters,
            IRectangularDesignParameters designParameters,
            EnumSlsUls selectedGraph)
        {
            var series = new SeriesCollection();
            _selectedGraph = selectedGraph;

            // Passing false keeps the frame centred on the section and lets it update ChartModel's
            // X range.
            series.Add(TransparentOthonormalizedYSeries(false, calcParameters));
            foreach (var sln in GetSolicitedRectangleSeries(results, calcParameters, designParameters))
            {
                series.Add(sln);
            }
            series.Add(GetSectionBoundSeries(calcParameters));
            series.Add(GetTopRectangleSeries(results, calcParameters, designParameters));
            series.Add(GetBottomRectangleSeries(results, calcParameters, designParameters));

            return series;
        }

        /// <summary>
        /// Returns two series, the translucent filled compressed zone and a dashed line at its
        /// limit, or an empty list when there are no results.
        /// </summary>
        private IEnumerable<ISeries> GetSolicitedRectangleSeries(ISectionResults results, ICalculationParameters calcParameters, IRectangularDesignParameters designParameters)
        {
            ISeries rectangleSeries = new LineSeries(ViewModels.ViewModel.Charts.ChartHelper.FormatNumber, ViewModels.ViewModel.Charts.ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                LineStyle = OxyPlot.LineStyle.Solid,
                StrokeThickness = 4,
                Color = Color.FromArgb(20, 255, 140, 0),
                Filled = true,
                FillColor = Color.FromArgb(20, 255, 140, 0),
            };

            var geo = calcParameters.RectangularSectionGeometry;
            var z = geo.Thickness.Meters / 2;

            // geo is read above this check, so calcParameters must be non-null even when results
            // is null.
            if (results == null)
            {
                return new List<ISeries>();
            }

            // ULS uses the real compressed concrete height and SLS uses X. The positive-flexure
            // value is taken when the selected state's MPos is greater than 0, otherwise the
            // negative-flexure value.
            var compressedHRes = _selectedGraph == EnumSlsUls.Uls
                ? (designParameters.LoadSection.Uls.MPos.Value > 0
                    ? results.Design.Uls.PositiveFlexural.CompressedConcreteHeightReal.Meters
                    : results.Design.Uls.NegativeFlexural.CompressedConcreteHeightReal.Meters)
                : (designParameters.LoadSection.Sls.MPos.Value > 0
                    ? results.Design.Sls.PositiveFlexural.X.Meters
                    : results.Design.Sls.NegativeFlexural.X.Meters);

            // y is the compressed zone's limit below the top face. With a thickness of 0.5 and a
            // compressed height of 0.1, z = 0.25 and y = 0.15.
            var y = z - compressedHRes;

            // When the selected state's MNeg is below 0, the zone is mirrored to the bottom face,
            // e.g. from -0.25 to -0.15. This test does not look at MPos.
            if (designParameters.LoadSection.Uls.MNeg.Value < 0 && _selectedGraph == EnumSlsUls.Uls ||
                designParameters.LoadSection.Sls.MNeg.Value < 0 && _selectedGraph == EnumSlsUls.Sls)
            {
                y = -y;
                z = -z;
            }

            // Add the stressed rectangle
            AddRectangle(ref rectangleSeries, -geo.Width.Meters / 2, z, geo.Width.Meters / 2, y);

            // Add the stressed line LineSeries
            var lineSeries = new LineSeries(ViewModels.ViewModel.Charts.ChartHelper.FormatNumber, ViewModels.ViewModel.Charts.ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>
                {
                    new OxyPlot.DataPoint(-geo.Width.Meters / 2, y),
                    new OxyPlot.DataPoint(geo.Width.Meters / 2, y),
                },
                LineStyle = OxyPlot.LineStyle.Dash,
                StrokeThickness = 2,
                Color = Colors.Chocolate,
            };
            return new List<ISeries> { rectangleSeries, lineSeries };
        }

        /// <summary>
        /// Returns an invisible two-point diagonal whose extent frames the section with equal scale
        /// on both axes. It also stores the X range in ChartModel unless zeroX is set.
        /// </summary>
        public ISeries TransparentOthonormalizedYSeries(bool zeroX, ICalculationParameters calcParams)
        {
            var series = new LineSeries(ViewModels.ViewModel.Charts.ChartHelper.FormatNumber, ViewModels.ViewModel.Charts.ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                LineStyle = OxyPlot.LineStyle.Solid,
                StrokeThickness = 1,
                Color = Colors.Transparent,
            };

            var geo = calcParams.RectangularSectionGeometry;

            var maxGraphY = geo.Thickness.Meters / 2;
            var minGraphY = -geo.Thickness.Meters / 2;
            var maxGraphX = geo.Width.Meters / 2;
            var minGraphX = -geo.Width.Meters / 2;

            // Adds a margin of 20% of the section size on each side of the section.
            var margeFactor = 0.2;

            var sectionH = geo.Thickness.Meters;
            var sectionW = geo.Width.Meters;

            maxGraphY += sectionH * margeFactor;
            minGraphY -= sectionH * margeFactor;
            maxGraphX += sectionW * margeFactor;
            minGraphX -= sectionW * margeFactor;

            var centerX = (maxGraphX + minGraphX) / 2;
            var centerY = (maxGraphY + minGraphY) / 2;


            // Start with the y sizing
            sectionH = Math.Abs(maxGraphY - minGraphY);

            // Then the x sizing
            sectionW = Math.Abs(maxGraphX - minGraphX);

            // Scale per meter for a plot with width and height in the ratio 412:257. The smaller
            // factor is the one that fits both dimensions.
            var factorY = 257 / sectionH;
            var factorX = 412 / sectionW;

            // Keep the smallest scale so that the section fits
            var factor = Math.Min(factorX, factorY);

            // The other dimension is widened to keep the 412:257 ratio. With width 1 and thickness
            // 0.5, the framed size is 1.4 by 0.7; factorX (about 294) is smaller than factorY
            // (about 367), so the height becomes about 0.873.
            if (factor == factorX)
            {
                factor = 412 / sectionW;
                sectionH = 257 / factor;
            }
            else
            {
                factor = 257 / sectionH;
                sectionW = 412 / factor;
            }

            // zeroX collapses both X bounds to 0, so only the Y extent is framed.
            minGraphX = zeroX ? 0 : centerX - sectionW / 2;
            maxGraphX = zeroX ? 0 : minGraphX + sectionW;
            minGraphY = centerY - sectionH / 2;
            maxGraphY = minGraphY + sectionH;

            // Two opposite corners are enough to set the full extent in both directions.
            series.DataPointValues.Add(new OxyPlot.DataPoint(minGraphX, minGraphY));
            series.DataPointValues.Add(new OxyPlot.DataPoint(maxGraphX, maxGraphY));

            if (!zeroX)
            {
                ChartModel.GraphXMaxValue = maxGraphX;
                ChartModel.GraphXMinValue = minGraphX;
            }

            return series;
        }

        /// <summary>
        /// Draws the bottom bar when the selected state's AsLeft is above 0, so AsLeft is shown as
        /// bottom steel. Returns an empty series when there are no results.
        /// </summary>
        private ISeries GetBottomRectangleSeries(ISectionResults results, ICalculationParameters calcParams, IRectangularDesignParameters designParameters)
        {
            ISeries rectangleSeries = new LineSeries(ViewModels.ViewModel.Charts.ChartHelper.FormatNumber, ViewModels.ViewModel.Charts.ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                LineStyle = OxyPlot.LineStyle.Solid,
                StrokeThickness = 2,
                Color = Colors.DarkOrange,
            };

            if (results == null)
            {
                return rectangleSeries;
            }
            var geo = calcParams.RectangularSectionGeometry;

            if (results.Design.Uls.AsLeft.Value > 0 && _selectedGraph == EnumSlsUls.Uls ||
                results.Design.Sls.AsLeft.Value > 0 && _selectedGraph == EnumSlsUls.Sls)
            {
                IDesign sls = _selectedGraph == EnumSlsUls.Sls? results.Design.Sls : results.Design.Uls;
                var asLeft = sls.AsLeft.Value;
                var asRight = sls.AsRight.Value;
                var factor = 1.0;
                // The larger of the two areas gets the full bar length, 80% of the width. With
                // AsLeft = 4 and AsRight = 8, the factor is 0.5 and the bar spans 40% of the
                // width.
                if (asLeft > 0 && asRight > 0 && asRight > asLeft)
                {
                    factor = asLeft / asRight;
                }
                var dBottom = designParameters.SteelPositionModule1.Dbottom;
                // The bar is centred Dbottom above the bottom face and is 10% of the thickness
                // tall.
                AddRectangleBySize(ref rectangleSeries, 0, -geo.Thickness.Meters / 2 + dBottom.Meters, geo.Width.Meters * 0.8 * factor, geo.Thickness.Meters * 0.1);
            }

            return rectangleSeries;
        }
        /// <summary>
        /// Mirrors GetBottomRectangleSeries for AsRight, drawn Dtop below the top face. The null
        /// check on results is made inside the condition.
        /// </summary>
        private ISeries GetTopRectangleSeries(ISectionResults results, ICalculationParameters calcParams, IRectangularDesignParameters designParameters)
        {
            ISeries rectangleSeries = new LineSeries(ViewModels.ViewModel.Charts.ChartHelper.FormatNumber, ViewModels.ViewModel.Charts.ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                LineStyle = OxyPlot.LineStyle.Solid,
                StrokeThickness = 2,
                Color = Colors.DarkOrange,
            };

            if (results != null && results.Design.Uls.AsRight.Value > 0 && _selectedGraph == EnumSlsUls.Uls
                || results != null && results.Design.Sls.AsRight.Value > 0 && _selectedGraph == EnumSlsUls.Sls)
            {
                IDesign sls = _selectedGraph == EnumSlsUls.Sls ? results.Design.Sls : results.Design.Uls;
                var asLeft = sls.AsLeft.Value;
                var asRight = sls.AsRight.Value;
                var factor = 1.0;
                // The top bar shrinks only when AsLeft is the larger area.
                if (asLeft > 0 && asRight > 0 && asLeft > asRight)
                {
                    factor = asRight / asLeft;
                }
                var dTop = designParameters.SteelPositionModule1.Dtop;
                var geo = calcParams.RectangularSectionGeometry;
                AddRectangleBySize(ref rectangleSeries, 0, geo.Thickness.Meters / 2 - dTop.Meters, geo.Width.Meters * 0.8 * factor, geo.Thickness.Meters * 0.1);
            }

            return rectangleSeries;
        }

        /// <summary>
        /// Outline of the full section, centred on the origin.
        /// </summary>
        private ISeries GetSectionBoundSeries(ICalculationParameters calcParams)
        {
            ISeries rectangleSeries = new LineSeries(ViewModels.ViewModel.Charts.ChartHelper.FormatNumber, ViewModels.ViewModel.Charts.ChartHelper.FormatNumber)
            {
                DataPointValues = new List<OxyPlot.DataPoint>(),
                LineStyle = OxyPlot.LineStyle.Solid,
                StrokeThickness = 2,
                Color = Colors.DarkSlateGray,
            };
            var geo = calcParams.RectangularSectionGeometry;
            AddRectangleBySize(ref rectangleSeries, 0, 0, geo.Width.Meters, geo.Thickness.Meters);

            return rectangleSeries;
        }

        /// <summary>
        /// Converts a centre and a size into the top-left and bottom-right corners expected by
        /// AddRectangle.
        /// </summary>
        private void AddRectangleBySize(ref ISeries toSeries, double xCenter, double yCenter, double width, double height)
        {
            AddRectangle(ref toSeries,
                xCenter - width / 2, yCenter + height / 2,
                xCenter + width / 2, yCenter - height / 2);
        }

        /// <summary>
        /// Appends five points, repeating the first one, so the polyline closes into a rectangle.
        /// </summary>
        private void AddRectangle(ref ISeries toSeries, double x1, double y1, double x2, double y2)
        {
            toSeries.DataPointValues.Add(new OxyPlot.DataPoint(x1, y1));
            toSeries.DataPointValues.Add(new OxyPlot.DataPoint(x2, y1));
            toSeries.DataPointValues.Add(new OxyPlot.DataPoint(x2, y2));
            toSeries.DataPointValues.Add(new OxyPlot.DataPoint(x1, y2));
            toSeries.DataPointValues.Add(new OxyPlot.DataPoint(x1, y1));
        }
    }
}
