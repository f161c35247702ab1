/*
 * Contract that the GraphWithTable control expects as its DataContext. It exposes commands,
 * titles, axis limits, series and annotations, the table result and the legend settings. The
 * control calls Render and UnloadGraph as the plot is shown or hidden, and uses XMinValue,
 * XMaxValue and XUnit for the exported caption.
 */
using System.ComponentModel;
using System.Windows.Input;

using OxyPlot;
using OxyPlot.Legends;
using System.Data;
using Common;

namespace SydeNo.GraphWithTable.ViewModel
{
    public interface IGraphWithTableViewModel : INotifyPropertyChanged
    {
        ICommand ShowGraphCommand { get; }
        ICommand ShowTableCommand { get; }

        ICommand CopyCommand { get; }

        LegendPosition GraphLegendPosition { get; set; }


        string Title { get; }

        string TableYTitle { get; set; }
        string GraphYTitle { get; set; }
        string GraphXTitle { get; set; }
        string GraphXTooltipDataLabel { get; set; }
        string GraphYTooltipDataLabel { get; set; }

        double GraphXMaxValue { get; set; }
        double GraphXMinValue { get; set; }
        double GraphYMinValue { get; set; }
        double GraphYMaxValue { get; set; }

        bool IsTableReadOnly { get; set; }

        PlotModel OxyModel { get; }

        /// <summary>
        /// Called by the control each time the plot becomes visible.
        /// </summary>
        void Render();

        bool ShowTable { get; set; }
        ISeriesCollection SeriesCollection { get; set; }

        IAnnotationsCollection AnnotationsCollection { get; set; }

        DataTable TableResult { get; }

        double XMinValue { get; set; }
        double XMaxValue { get; set; }
        string XUnit { get; set; }
        string YUnit { get; set; }

        double ComplementaryValue { get; set; }
        string ComplementaryValueUnit { get; set; }

        bool MinMaxVisible { get; }

        bool PopulateTable { get; set; }

        bool ShowMinMaxOnGraph { get; set; }
        bool ShowMinOnGraph { get; set; }
        bool ShowMaxOnGraph { get; set; }

        string LeftLegend { get; set; }

        string RightLegend { get; set; }
        bool ShowLeftAndRightLegend { get; set; }

        /// <summary>
        /// When true, the control refuses to export the graph to the clipboard.
        /// </summary>
        bool IsEvaluationLicence { get; }

        /// <summary>
        /// Called by the control each time the plot becomes hidden.
        /// </summary>
        void UnloadGraph();
    }
}
