/*
 * Shows a set of series either as an OxyPlot chart or as a text table, switched by ShowTable.
 * Series, annotations, axis limits and titles are set through plain properties that raise no
 * change events. Render, or the ShowTable setter, which calls it, then either rebuilds the
 * PlotModel and announces every graph property, or rebuilds the DataTable. GenerateModel builds a
 * new PlotModel on each call and also rebuilds TableResult while the table is shown. The table can
 * be copied to the clipboard as tab-separated text unless the licence is an evaluation one.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Legends;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SydeNo.CommandHelpers;
using SydeNo.Licence;

namespace SydeNo.GraphWithTable.ViewModel
{
    public class GraphWithTableViewModel : IGraphWithTableViewModel, INotifyPropertyChanged
    {
        private bool _showLegend;
        public DataTable TableResult { get; private set; }
        public string GraphXTooltipDataLabel { get; set; } = "X: ";
        public string GraphYTooltipDataLabel { get; set; } = "Y: ";
        /// <summary>
        /// NaN marks an unset Y limit; GenerateModel passes it to the axis unchanged because NaN
        /// never equals itself.
        /// </summary>
        public double GraphYMinValue { get; set; } = double.NaN;
        public double GraphYMaxValue { get; set; } = double.NaN;
        public bool IsTableReadOnly { get; set; } = true;
        /// <summary>
        /// NaN hides the complementary value: ShowComplementaryValue is true only when this holds a
        /// number.
        /// </summary>
        public double ComplementaryValue { get; set; } = double.NaN;
        public bool ShowMinMaxOnGraph { get; set; } = true;
        public bool ShowLeftAndRightLegend { get; set; } = true;
        public bool ShowMinOnGraph { get; set; } = true;
        public bool ShowMaxOnGraph { get; set; } = true;

        public GraphWithTableViewModel()
        {
            // Reads the default of the designer's IsInDesignMode property, which is true when the
            // view model is created inside a XAML designer.
            var isInDesignMode = (bool)DependencyPropertyDescriptor.FromProperty(DesignerProperties.IsInDesignModeProperty, typeof(FrameworkElement)).Metadata.DefaultValue;
            PopulateTable = true;
            if (isInDesignMode)       //init dummy data for designer
            {
                // The sample series and annotation must be in place before ShowTable is set,
                // because the ShowTable setter calls Render, which reads them.
                SeriesCollection = new SeriesCollection()
                        {
                            new LineSeries(n => n.ToString("F2", CultureInfo.CurrentUICulture), n => n.ToString("F2", CultureInfo.CurrentUICulture))
                            {
                                DataPointValues = new List<DataPoint>
                                {
                                    new DataPoint(0, 27),
                                    new DataPoint(10, 15),
                                    new DataPoint(-10, 15),
                                    new DataPoint(10, 10),
                                    new DataPoint(8, 5),
                                    new DataPoint(0, -15),
                                },
                                Title = "M+"
                            }
                        };
                AnnotationsCollection = new AnnotationsCollection()
                                {
                                    new Annotation()
                                    {
                                        Text="Annotation",
                                        Color=Colors.Brown,
                                        Fill=Colors.Brown,
                                        X=5,
                                        Y=5,
                                    }
                                };
                GraphXMaxValue = 13;
                GraphXMinValue = -13;
                GraphYTitle = "Levels";
                XUnit = "kNm";
                YUnit = "m";
                GraphXTitle = "Moments [" + XUnit + "]";
                // Goes through the setter, so the view renders here once and again on the next
                // line.
                ShowTable = true;
                Render();
            }
            else
            {
                // At run time the collections start empty and the axis range is -1 to 1 until the
                // properties are set and Render is called.
                InitModel();
            }
            BusyIndicatorVisibility = Visibility.Collapsed;
            ShowTableCommand = new RelayCommand(_ => ShowTable = true);
            ShowGraphCommand = new RelayCommand(_ => ShowTable = false);
            // Copy is disabled for evaluation licences; CanCopy reads the licence again each time
            // the command is queried.
            CopyCommand = new RelayCommand(CopyTableToClipboard, x => CanCopy());
        }

        /// <summary>
        /// Drops the chart model and announces it, so a bound plot view releases it; a later Render
        /// builds a new one.
        /// </summary>
        public void UnloadGraph()
        {
            OxyModel = null;
            OnPropertyChanged(nameof(OxyModel));
        }

        public ICommand IsVisibleChangedCommand { get; }
        public ICommand ShowGraphCommand { get; }
        public ICommand ShowTableCommand { get; }
        public ICommand CopyCommand { get; } 

        public LegendPosition GraphLegendPosition { get; set; }
        public string TableYTitle { get; set; }
        public string GraphYTitle { get; set; }
        public string GraphXTitle { get; set; }
        public string Title => GraphXTitle;
        public double GraphXMaxValue { get; set; }
        public double GraphXMinValue { get; set; }

        /// <summary>
        /// True only with at least one entry in SeriesCollection (null entries count) and the graph
        /// view shown.
        /// </summary>
        public bool MinMaxVisible => SeriesCollection.Count > 0 && !ShowTable;
        public bool PopulateTable { get; set; }

        /// <summary>
        /// Resolved from the service locator on every read, not cached.
        /// </summary>
        public bool IsEvaluationLicence => ServiceLocator.Current.GetInstance<ILicenceProvider>().IsEvaluation;
        public PlotModel OxyModel { get; private set; }

        private bool CanCopy() => !IsEvaluationLicence;
        
        /// <summary>
        /// Writes each header and cell in double quotes, separated by tabs, with CRLF after every
        /// line. For columns Level and M+ and one row 27.00, 0.00 the text is
        /// "Level"&lt;tab&gt;"M+" then "27.00"&lt;tab&gt;"0.00". Headers come from Caption, which a
        /// DataColumn takes from its name unless set otherwise.
        /// </summary>
        private void CopyTableToClipboard(object obj)
        {
            var sb = new StringBuilder();
            var dt = TableResult;
            // Nothing is copied without a table or columns; GenerateTable returns a column-less
            // table when no series qualifies. A table with columns but no rows copies only the
            // header line.
            if (dt == null || dt.Columns.Count == 0)
            {
                return;
            }
            foreach (DataColumn column in dt.Columns)
            {
                sb.Append("\"" + column.Caption + "\"\t");
            }
            // Drops the tab after the last header; the row loop does the same after each row's
            // last cell.
            sb.Remove(sb.Length - 1, 1);
            sb.Append("\r\n");
            foreach (DataRow row in dt.Rows)
            {
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    sb.Append(string.Format("\"{0}\"\t", row[i]));
                }
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            }
            Clipboard.SetText(sb.ToString());
        }

        /// <summary>
        /// Writes _showTable directly rather than through ShowTable, so construction does not
        /// trigger Render. The Y limits stay NaN.
        /// </summary>
        private void InitModel()
        {
            SeriesCollection = new SeriesCollection();
            AnnotationsCollection = new AnnotationsCollection();
            GraphXMaxValue = 1;
            GraphXMinValue = -1;
            GraphXTitle = "";
            GraphYTitle = "";
            _showTable = false;
            GraphLegendPosition = LegendPosition.BottomRight;
        }

        private void GenerateModel()
        {
            // A new PlotModel is built on every call, so anything set directly on the previous
            // OxyModel is lost.
            var model = new PlotModel
            {
                Title = GraphXTitle,
                TitleFontSize = 12,
                TitleFontWeight = OxyPlot.FontWeights.Bold,
                TitlePadding = 5,
                PlotAreaBorderThickness = new OxyThickness(0)
            };
            model.Legends.Add(new Legend { LegendPosition = GraphLegendPosition });
            model.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Left,
                Minimum = ((GraphYMinValue != GraphYMaxValue) ? GraphYMinValue : GraphYMinValue * 0.95),
                Maximum = ((GraphYMaxValue != GraphYMinValue) ? GraphYMaxValue : GraphYMaxValue * 1.05),
                Title = GraphYTitle,
                TitleFontSize = 12,
                TitleFontWeight = OxyPlot.FontWeights.Bold,
                ExtraGridlines = new double[] { 0 },
                ExtraGridlineColor = OxyColors.Black,
                MinorGridlineColor = OxyColor.Parse("#11000000"),
                MajorGridlineColor = OxyColor.Parse("#33000000"),
                MajorGridlineStyle = LineStyle.Dash,
                MinorGridlineStyle = LineStyle.Dot,
                AxislineColor = OxyColors.Gray,
                TicklineColor = OxyColors.Gray,
                AxislineThickness = 1,
                AxislineStyle = LineStyle.Solid,
                TextColor = OxyColors.DimGray
            });
            model.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Bottom,
                Minimum = GraphXMinValue != GraphXMaxValue ? GraphXMinValue : GraphXMinValue * 0.95,
                Maximum = GraphXMaxValue != GraphXMinValue ? GraphXMaxValue : GraphXMaxValue * 1.05,
                ExtraGridlines = new double[] { 0 },
                ExtraGridlineColor = OxyColors.Black,
                MinorGridlineColor = OxyColor.Parse("#11000000"),
                MajorGridlineColor = OxyColor.Parse("#33000000"),
                MajorGridlineStyle = LineStyle.Dash,
                MinorGridlineStyle = LineStyle.Dot,
                AxislineColor = OxyColors.Gray,
                TicklineColor = OxyColors.Gray,
                AxislineThickness = 1,
                AxislineStyle = LineStyle.Solid,
                TextColor = OxyColors.DimGray
            });


            // Colour, line style and legend text of each line series that has already been given a
            // legend title.
            var series = new List<Tuple<Color, LineStyle, string>>();
            foreach (var ser in SeriesCollection)
            {
                if (ser == null)
                    continue;

                // A filled series becomes an area series whose fill takes its alpha from Color and
                // its RGB from FillColor, with a transparent outline. It is never given a legend
                // title here.
                if (ser.Filled)
                {
                    var areaSeries = new OxyPlot.Series.AreaSeries
                    {
                        ItemsSource = ser.DataPointValues,
                        Fill = OxyColor.FromArgb(ser.Color.A, ser.FillColor.R, ser.FillColor.G, ser.FillColor.B),
                        Color = OxyColors.Transparent,
                        Dashes = ser.Dashes,
                    };
                    model.Series.Add(areaSeries);
                }
                else
                {
                    var lineSeries = new OxyPlot.Series.LineSeries();
                    // Only the first line series with a given colour, style and legend text gets a
                    // title, and only when both the series and ShowLegend allow it. Later matches
                    // get an empty title, so a set of identical lines carries its legend text
                    // once.
                    if (ser.ShowInLegend && ShowLegend && !series.Exists(x => x.Item1 == ser.Color && x.Item2 == ser.LineStyle && x.Item3 == ser.Graphlegend))
                    {
                        lineSeries.Title = ser.Graphlegend;
                        series.Add(new Tuple<Color, LineStyle, string>(ser.Color, ser.LineStyle, ser.Graphlegend));
                    }
                    else
                    {
                        lineSeries.Title = string.Empty;
                    }
                    lineSeries.StrokeThickness = ser.StrokeThickness;
                    lineSeries.LineStyle = ser.LineStyle;
                    lineSeries.ItemsSource = ser.DataPointValues;
                    lineSeries.Dashes = ser.Dashes;
                    lineSeries.Color = OxyColor.FromArgb(ser.Color.A, ser.Color.R, ser.Color.G, ser.Color.B);
                    model.Series.Add(lineSeries);
                }
            }
            foreach (var annotation in AnnotationsCollection)
            {
                if (annotation == null)
                    continue;

                // An arrow is drawn as two OxyPlot arrows over the same segment in opposite
                // directions, which puts a head at each end.
                if (annotation is ArrowAnnotation arrow)
                {
                    var lineAnnotation = new OxyPlot.Annotations.ArrowAnnotation
                    {
                        StartPoint = arrow.StartPoint,
                        EndPoint = arrow.EndPoint,
                        StrokeThickness = 1,
                        HeadLength = 3,
                        TextHorizontalAlignment = ToOxyHAlignement(arrow.TextHorizontalAlignment),
                        TextVerticalAlignment = ToOxyValignement(arrow.TextVerticalAlignment),
                        Color = OxyColor.FromArgb(arrow.Color.A, arrow.Color.R, arrow.Color.G, arrow.Color.B),
                        TextColor= OxyColor.FromArgb(arrow.Color.A, arrow.Color.R, arrow.Color.G, arrow.Color.B)
                    };
                    model.Annotations.Add(lineAnnotation);

                    var arrowAnnotation = new OxyPlot.Annotations.ArrowAnnotation
                    {
                        StartPoint = arrow.EndPoint,
                        EndPoint = arrow.StartPoint,
                        StrokeThickness = 1,
                        HeadLength = 3,
                        TextColor= OxyColor.FromArgb(arrow.Color.A, arrow.Color.R, arrow.Color.G, arrow.Color.B),

                        TextHorizontalAlignment = ToOxyHAlignement(arrow.TextHorizontalAlignment),
                        TextVerticalAlignment = ToOxyValignement(arrow.TextVerticalAlignment),
                        Color = OxyColor.FromArgb(arrow.Color.A, arrow.Color.R, arrow.Color.G, arrow.Color.B)
                    };

                    model.Annotations.Add(arrowAnnotation);
                }
                else
                {
                    // Every other annotation becomes a size-4 point marker with its text, its text
                    // coloured from Color and its marker filled from Fill.
                    var textAnnotation = new OxyPlot.Annotations.PointAnnotation
                    {
                        Text = annotation.Text,
                        ToolTip = annotation.ToolTip,
                        X = annotation.X,
                        Y = annotation.Y,
                        Size = 4,
                        TextColor = OxyColor.FromArgb(annotation.Color.A, annotation.Color.R, annotation.Color.G, annotation.Color.B),
                        TextHorizontalAlignment = ToOxyHAlignement(annotation.TextHorizontalAlignment),
                        TextVerticalAlignment = ToOxyValignement(annotation.TextVerticalAlignment),
                        Fill = OxyColor.FromArgb(annotation.Fill.A, annotation.Fill.R, annotation.Fill.G, annotation.Fill.B)
                    };
                    model.Annotations.Add(textAnnotation);
                }
            }
            // Rebuilds the table when the table view is shown and clears it otherwise. The change
            // is only announced when the table view is the one shown.
            TableResult = ShowTable ? GenerateTable() : null;
            // Only the property is replaced here; OxyModel's change is raised by the callers, as
            // RenderGraph and DisplayLegend do.
            OxyModel = model;
            if (ShowTable)
            {
                OnPropertyChanged(nameof(TableResult));
            }
            
        }

        /// <summary>
        /// The value is stored before DisplayLegend runs, so the rebuilt model sees it; even an
        /// unchanged value rebuilds the chart.
        /// </summary>
        public bool ShowLegend
        {
            get => _showLegend;
            set
            {
                _showLegend = value;
                DisplayLegend(value);
            }
        }

        /// <summary>
        /// Titles on the current model are updated for as many series as it has, stopping when
        /// there is no model. GenerateModel then replaces the model, and the rebuilt one takes its
        /// legend titles from ShowLegend and Graphlegend rather than from show. While the table is
        /// shown this also rebuilds TableResult.
        /// </summary>
        public void DisplayLegend(bool show)
        {
            for (int i = 0; i < SeriesCollection.Count; i++)
            {
                if (OxyModel == null || i > OxyModel.Series.Count - 1)
                {
                    break;
                }
                OxyModel.Series[i].Title = (show && SeriesCollection[i].ShowInLegend) ? SeriesCollection[i].Title : string.Empty;
            }
            GenerateModel();
            OnPropertyChanged(nameof(ShowLegend));
            OnPropertyChanged(nameof(OxyModel));
        }

        /// <summary>
        /// Renders whichever view _showTable selects and logs the elapsed time. Properties are set
        /// first and Render called after, because the plain properties announce nothing on their
        /// own.
        /// </summary>
        public void Render()
        {
            var sw = Stopwatch.StartNew();
            var log = ServiceLocator.Current.GetInstance<Logging.ILoggerService>(); 
            log.Debug("Start rendering GraphWithTable.Render");
            if (!_showTable)
            {
                RenderGraph();
            }
            else
            {
                RenderTable();
            }
            RaisePropertiesChanged();

            log.Debug($"Total time taken: {sw.ElapsedMilliseconds} ms - GraphWithTable.Render");
        }
        private void RenderGraph()
        {
            GenerateModel();
            // Passing true makes OxyPlot re-read the data from each series' ItemsSource.
            OxyModel.InvalidatePlot(true);
            // Announces every property the graph view may bind to, since most of them are
            // auto-properties that raise no event when set.
            OnPropertyChanged(nameof(OxyModel));
            OnPropertyChanged(nameof(GraphYTitle));
            OnPropertyChanged(nameof(GraphXTitle));
            OnPropertyChanged(nameof(GraphXTooltipDataLabel));
            OnPropertyChanged(nameof(GraphYTooltipDataLabel));
            OnPropertyChanged(nameof(GraphXMaxValue));
            OnPropertyChanged(nameof(GraphXMinValue));
            OnPropertyChanged(nameof(GraphYMaxValue));
            OnPropertyChanged(nameof(GraphYMinValue));
            OnPropertyChanged(nameof(ShowMinMaxOnGraph));
            OnPropertyChanged(nameof(ShowMinOnGraph));
            OnPropertyChanged(nameof(ShowMaxOnGraph));
            OnPropertyChanged(nameof(MinAndMaxVisible));
            OnPropertyChanged(nameof(MinMaxVisible));
            OnPropertyChanged(nameof(ComplementaryValue));
            OnPropertyChanged(nameof(ComplementaryValueUnit));
            OnPropertyChanged(nameof(ShowComplementaryValue));
            OnPropertyChanged(nameof(XMinValue));
            OnPropertyChanged(nameof(XMaxValue));
            OnPropertyChanged(nameof(XUnit));
            OnPropertyChanged(nameof(YUnit));
            OnPropertyChanged(nameof(LeftLegend));
            OnPropertyChanged(nameof(RightLegend));
            OnPropertyChanged(nameof(ShowLeftAndRightLegend));
        }
        /// <summary>
        /// Shows the busy indicator, rebuilds the table and hides the indicator again, in that
        /// order on the calling thread.
        /// </summary>
        private void RenderTable()
        {
            BusyIndicatorVisibility = Visibility.Visible;
            OnPropertyChanged(nameof(BusyIndicatorVisibility));

            TableResult = GenerateTable();

            OnPropertyChanged(nameof(TableResult));

            BusyIndicatorVisibility = Visibility.Collapsed;
            OnPropertyChanged(nameof(BusyIndicatorVisibility));
            OnPropertyChanged(nameof(IsTableReadOnly));
        }
        private void RaisePropertiesChanged()
        {
            OnPropertyChanged(nameof(TableYTitle));
            OnPropertyChanged(nameof(IsEvaluationLicence));
        }
        public DataGridCellInfo CurrentCell { get; set; }
        /// <summary>
        /// Builds one text column for the Y values and one per tabled series for its X values, with
        /// one row per point index.
        /// </summary>
        private DataTable GenerateTable()
        {
            var sw = Stopwatch.StartNew();
            var log = ServiceLocator.Current.GetInstance<Logging.ILoggerService>();
            log.Debug("Start rendering GraphWithTable.RenderTable");
            var tableSerieCol = new List<ISeries>();
            // NaN means no tabled series has been seen yet; the first one fixes the row count.
            var firstDataPointsCount = double.NaN;
            foreach (var serie in SeriesCollection)
            {
                if (serie == null || !serie.ShowInTable)
                    continue;

                if (double.IsNaN(firstDataPointsCount))
                {
                    firstDataPointsCount = serie.DataPointValues.Count;
                }

                // A series whose point count differs from the first is left out silently: counts
                // 6, 6 and 4 keep the first two.
                if (serie.DataPointValues.Count == firstDataPointsCount)
                {
                    tableSerieCol.Add(serie);
                }
            }

            var data = new DataTable();
            var count = tableSerieCol.Count;
            // With no series kept, the table has neither columns nor rows.
            if (count == 0)
            {
                return data;
            }

            // These characters are stripped from every column name: a title of "Moments [kNm]"
            // becomes "Moments kNm".
            var charToRemove = new string[] { "(", ")", @"\", "/", "[", "]", "." };

            // TableYTitle must not be null here, since Replace is called on it.
            var firstColumn = TableYTitle;
            foreach (var c in charToRemove)
            {
                firstColumn = firstColumn.Replace(c, string.Empty);
            }

            data.Columns.Add(new DataColumn(firstColumn));
            for (var i = 0; i < count; i++)
            {
                var colName = tableSerieCol[i].Title;
                // A title starting with a space gets a leading underscore: " M+" becomes "_ M+".
                if (colName.StartsWith(" "))
                {
                    colName = "_" + colName;
                }

                foreach (var c in charToRemove)
                {
                    colName = colName.Replace(c, string.Empty);
                }

                // Names must stay distinct after stripping, because a DataTable rejects two
                // columns with the same name: a repeated name gets a trailing space.
                while (data.Columns.Contains(colName))
                {
                    colName += " ";
                }
                data.Columns.Add(new DataColumn(colName));
            }

            // Rows run up to the shared point count. The first cell is the Y of the first kept
            // series, formatted by its YDataFormatter, so the other series are paired with it by
            // index, not by Y value. With the designer sample and an English culture, the first
            // row is "27.00", "0.00".
            for (int rowIndex = 0; rowIndex < firstDataPointsCount; rowIndex++)
            {
                var rowSeries = new string[count + 1];
                rowSeries[0] = tableSerieCol[0].YDataFormatter(tableSerieCol[0].DataPointValues[rowIndex].Y);
                for (int j = 0; j < count; j++)
                {
                    rowSeries[j + 1] = tableSerieCol[j].XDataFormatter(tableSerieCol[j].DataPointValues[rowIndex].X);
                }
                data.Rows.Add(rowSeries);
            }
            

            log.Debug($"Total time taken: {sw.ElapsedMilliseconds} ms - GraphWithTable.RenderTable");

            return data;
        }

        /// <summary>
        /// Stretch and any value outside the three cases map to Top.
        /// </summary>
        private OxyPlot.VerticalAlignment ToOxyValignement(System.Windows.VerticalAlignment textVerticalAlignment)
        {
            switch (textVerticalAlignment)
            {
                case System.Windows.VerticalAlignment.Top:
                    return OxyPlot.VerticalAlignment.Top;
                case System.Windows.VerticalAlignment.Center:
                    return OxyPlot.VerticalAlignment.Middle;
                case System.Windows.VerticalAlignment.Bottom:
                    return OxyPlot.VerticalAlignment.Bottom;
                default:
                    return OxyPlot.VerticalAlignment.Top;
            }
        }

        /// <summary>
        /// Stretch and any value outside the three cases map to Left.
        /// </summary>
        private OxyPlot.HorizontalAlignment ToOxyHAlignement(System.Windows.HorizontalAlignment arrowTextHorizontalAlignment)
        {
            switch (arrowTextHorizontalAlignment)
            {
                case System.Windows.HorizontalAlignment.Left:
                    return OxyPlot.HorizontalAlignment.Left;
                case System.Windows.HorizontalAlignment.Center:
                    return OxyPlot.HorizontalAlignment.Center;
                case System.Windows.HorizontalAlignment.Right:
                    return OxyPlot.HorizontalAlignment.Right;
                default:
                    return OxyPlot.HorizontalAlignment.Left;
            }
        }

        #region IGraphERViewModel Members
        /// <summary>
        /// Set raises ShowTable's change only when the value differs, but Render runs on every
        /// assignment.
        /// </summary>
        public bool ShowTable
        {
            get => _showTable;
            set
            {
                Set(nameof(ShowTable), ref _showTable, value);
                Render();
            }
        }

        public ISeriesCollection SeriesCollection { get; set; }
        public IAnnotationsCollection AnnotationsCollection { get; set; }
        public double XMinValue { get; set; }
        public double XMaxValue { get; set; }
        public string XUnit { get; set; }
        public string YUnit { get; set; }
        public string ComplementaryValueUnit { get; set; }
        public bool ShowComplementaryValue => !double.IsNaN(ComplementaryValue);
        public string LeftLegend { get; set; }
        public string RightLegend { get; set; }
        /// <summary>
        /// True only when min/max can show at all and both the min and max flags are on.
        /// </summary>
        public bool MinAndMaxVisible
        {
            get
            {
                return MinMaxVisible && ShowMinOnGraph && ShowMaxOnGraph;
            }
        }
        public Visibility BusyIndicatorVisibility { get; set; }

        #endregion

        #region UpdateVieModel

        private bool _showTable;

        /// <summary>
        /// Returns false and raises nothing when the value is unchanged under the type's default
        /// equality.
        /// </summary>
        private bool Set<T>(string propertyName, ref T field, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue))
            {
                return false;
            }

            field = newValue;
            OnPropertyChanged(propertyName);
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

    }
}
