/*
 * Holds one curve: its points, stroke and fill styling, legend and table flags, and the formatters
 * that turn X and Y values into table text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using OxyPlot;
using OxyPlot.Series;

namespace SydeNo.GraphWithTable.ViewModel
{
    public class LineSeries : ISeries
    {
        public double StrokeThickness { get; set; } = 1;
        public string Title { get; set; } = string.Empty;
        public string Graphlegend { get; set; }= string.Empty;
        public bool ShowInTable { get; set; }= true;
        public bool ShowInGraph { get; set; } = true;
        public bool UsedForMinMax { get; set; } = true;

        /// <summary>
        /// The formatters are fixed at construction; the table builder uses X for each series
        /// column and Y, from the first kept series only, for the first column.
        /// </summary>
        public LineSeries(Func<double, string> xDataFormatter, Func<double, string> yDataFormatter)
        {
            XDataFormatter = xDataFormatter;
            YDataFormatter = yDataFormatter;
        }

        /// <summary>
        /// Point order matters: table rows pair series by index.
        /// </summary>
        public IList<DataPoint> DataPointValues { get; set; }
        public LineStyle LineStyle { get; set; }
        public double[] Dashes { get; set; }
        public Color Color { get; set; }
        public bool Filled { get; set; }
        public Color FillColor { get; set; }
        public bool ShowOnClipboard { get; set; }
        public bool ShowInLegend { get; set; }
        public Func<double, string> XDataFormatter { get; }
        public Func<double, string> YDataFormatter { get; }
    }
}
