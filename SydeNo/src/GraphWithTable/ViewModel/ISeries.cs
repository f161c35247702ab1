/*
 * Describes a single plotted series: its points, stroke, fill and dashes, and flags that decide
 * whether it appears in the table, the graph, the legend and clipboard copies, and whether it
 * counts toward min/max.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using OxyPlot;

namespace SydeNo.GraphWithTable.ViewModel
{
    public interface ISeries
    {
        IList<DataPoint> DataPointValues { get; }
        double StrokeThickness { get; }
        LineStyle LineStyle { get; }
        Color Color { get; }

        bool Filled { get; }

        Color FillColor { get; }

        double[] Dashes { get; }
        string Title { get; }
        bool ShowInTable { get; set; }
        bool ShowInGraph { get; set; }
        bool ShowInLegend { get; set; }

        bool ShowOnClipboard { get; }

        string Graphlegend { get; }

        bool UsedForMinMax { get; set; }

        /// <summary>
        /// These formatters turn an X or Y value into its display text.
        /// </summary>
        Func<double, string> XDataFormatter { get; }
        Func<double, string> YDataFormatter { get; }
    }
}
