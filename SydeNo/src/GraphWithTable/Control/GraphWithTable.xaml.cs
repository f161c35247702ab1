/*
 * Hosts an OxyPlot view named PlotView and sets up its mouse handling. By default, hovering
 * snap-tracks the curve and a left drag draws a zoom rectangle. Setting MouseLeftButtonDownCommand
 * replaces the zoom with a callback that receives the click position in data coordinates and the
 * hit data point; clearing it restores the default. The export command copies the plot, with a
 * min/max caption under it, to the clipboard, and is refused under an evaluation licence. The view
 * model is told to render or unload its graph as the plot is shown or hidden.
 */
using System;
using System.Windows;
using System.Collections;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Input;

using Common;
using OxyPlot;
using OxyPlot.Axes;
using SydeNo.Helpers;
using SydeNo.GraphWithTable.ViewModel;
using DataPoint = OxyPlot.DataPoint;
using LineSeries = OxyPlot.Series.LineSeries;
using SydeNo.CommandHelpers;

namespace SydeNo.GraphWithTable.Control
{
    public partial class GraphWithTable : UserControl
    {
        /// <summary>
        /// These are registered without metadata, so they default to null and have no change
        /// callback.
        /// </summary>
        public static readonly DependencyProperty AdjustImageSourceProperty = DependencyProperty.Register("AdjustImageSource", typeof(ImageSource), typeof(GraphWithTable));
        public static readonly DependencyProperty ShowLegendSourceProperty = DependencyProperty.Register("ShowLegendSource", typeof(ImageSource), typeof(GraphWithTable));
        public static readonly DependencyProperty ExportGraphImageSourceProperty = DependencyProperty.Register("ExportGraphImageSource", typeof(ImageSource), typeof(GraphWithTable));
        /// <summary>
        /// Defaults to an empty string, not null.
        /// </summary>
        public static readonly DependencyProperty AnnotationTextProperty = DependencyProperty.Register("AnnotationText", typeof(string), typeof(GraphWithTable), new PropertyMetadata(""));
        /// <summary>
        /// The change callback keeps the plot controller's left-button binding in step with this
        /// value.
        /// </summary>
        public static readonly DependencyProperty MouseLeftButtonDownCommandProperty = DependencyProperty.Register("MouseLeftButtonDownCommand", typeof(Action<Point, DataPoint>), typeof(GraphWithTable), new PropertyMetadata(null, new PropertyChangedCallback(MouseLeftButtonChanged)));

        /// <summary>
        /// Backing field for ExportBitmapCommand, created on first read.
        /// </summary>
        private ICommand _saveCommand;

        public GraphWithTable()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because PlotView exists only once the XAML has
            // been loaded.
            SetDefaultMouseBehavior();
        }

        public ICommand ExportBitmapCommand
        {
            get
            {
                // The same command instance is returned on every later read.
                if (_saveCommand == null)
                {
                    _saveCommand = new RelayCommand(
                        arg => ExportBitmap(),
                        x => CanExport());
                }

                return _saveCommand;
            }
        }

        private bool CanExport()
        {
            // Returns false when the DataContext does not implement the view model interface, and
            // also when an evaluation licence is active.
            return DataContext is IGraphWithTableViewModel viewModel && !viewModel.IsEvaluationLicence;
        }

        private void ExportBitmap()
        {
            // The export uses the plot's rendered size, not its requested size.
            double graphWidth = PlotView.ActualWidth;
            double graphHeight = PlotView.ActualHeight;
            DrawingVisual drawingVisual = new DrawingVisual();

            // A direct cast; CanExport has already checked the type when the method is reached
            // through the command.
            IGraphWithTableViewModel    viewModel = (IGraphWithTableViewModel)DataContext;


            // The caption reports the X range rounded to 2 decimals. For example, XMinValue 1.234,
            // XMaxValue 5.678 and XUnit "mm" give "Min = 1.23 mm - Max = 5.68 mm".
            FormattedText formattedText = new FormattedText(
                          string.Format("Min = {0} {1} - Max = {2} {3}", Math.Round(viewModel.XMinValue, 2), viewModel.XUnit, Math.Round(viewModel.XMaxValue, 2), viewModel.XUnit),
                            System.Globalization.CultureInfo.CurrentCulture,
                            FlowDirection.LeftToRight,
                          new Typeface("Segoe UI"),
                            12,
                            Brushes.Black,
                            VisualTreeHelper.GetDpi(this).PixelsPerDip);


            // Leaves 3 units of space between the plot and the caption, and 6 units below the
            // caption. For example, a plot 400 high with a caption 16 high gives 400 + 3 + 16 + 6
            // = 425.
            int offsetY = 3;
            int offsetYGraph = 6;
            double newHeight = graphHeight + offsetY + formattedText.Height + offsetYGraph;

            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                // Fills the whole image with white first, so the caption strip is not transparent.
                dc.DrawRectangle(Brushes.White, null, new Rect(new Point(), new Size(graphWidth, newHeight)));
                // A VisualBrush paints the plot's current appearance into the top part of the
                // image.
                VisualBrush plotViewBrush = new VisualBrush(PlotView);
                dc.DrawRectangle(plotViewBrush, null, new Rect(new Point(), new Size(graphWidth, graphHeight)));

                // Centres the caption horizontally. For example, a plot 600 wide and a caption 200
                // wide put the caption at x = 200.
                dc.DrawText(formattedText, new Point((graphWidth - formattedText.Width) / 2, graphHeight + offsetY));
            }

            // At 96 DPI, one pixel equals one device-independent unit, so the bitmap's pixel size
            // is the rounded layout size.
            RenderTargetBitmap bitmap = new RenderTargetBitmap(
                (int)Math.Round(graphWidth),
                (int)Math.Round(newHeight),
                96,
                96,
                PixelFormats.Default);

            bitmap.Render(drawingVisual);
            // The image goes only to the clipboard; nothing is written to a file.
            Clipboard.SetImage(bitmap);
        }

        private void AdjustChart(object sender, RoutedEventArgs e)
        {
            // Resets every axis to its full range, which undoes any rectangle zoom.
            PlotView.ResetAllAxes();
        }

        public ImageSource AdjustImageSource
        {
            get
            {
                return (ImageSource)GetValue(AdjustImageSourceProperty);
            }

            set
            {
                SetValue(AdjustImageSourceProperty, value);
            }
        }

        public ImageSource ShowLegendSource
        {
            get
            {
                return (ImageSource)GetValue(ShowLegendSourceProperty);
            }

            set
            {
                SetValue(ShowLegendSourceProperty, value);
            }
        }

        public ImageSource ExportGraphImageSource
        {
            get
            {
                return (ImageSource)GetValue(ExportGraphImageSourceProperty);
            }

            set
            {
                SetValue(ExportGraphImageSourceProperty, value);
            }
        }

        public string AnnotationText
        {
            get
            {
                return (string)GetValue(AnnotationTextProperty);
            }

            set
            {
                SetValue(AnnotationTextProperty, value);
            }
        }

        private void PlotView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Hiding the plot unloads the view model's graph, and showing it renders the graph
            // again. Nothing happens if the DataContext is not the view model interface.
            if (DataContext is IGraphWithTableViewModel goutViewModel)
            {
                if (!((bool)e.NewValue))
                {
                    goutViewModel.UnloadGraph();
                }
                else
                {
                    goutViewModel.Render();
                }
            }
        }

        /// <summary>
        /// Called from the constructor and whenever the click command is cleared. The left button
        /// is unbound first so that panning is removed before zoom is bound to it.
        /// </summary>
        private void SetDefaultMouseBehavior()
        {
            // Desactiver le click gauche de la souris pour le Pan
            PlotView.ActualController.UnbindMouseDown(OxyMouseButton.Left);

            // Activer le survol de la souris sur la courbe pour afficher la valeur de x, y
            PlotView.ActualController.BindMouseEnter(PlotCommands.HoverSnapTrack);

            // Rebind the left mouse down for zooming
            PlotView.ActualController.BindMouseDown(OxyMouseButton.Left, PlotCommands.ZoomRectangle);
        }

        /// <summary>
        /// The setter also rebinds the controller. Values set through a binding reach it by way of
        /// the change callback below.
        /// </summary>
        public Action<Point, DataPoint> MouseLeftButtonDownCommand
        {
            get
            {
                return (Action<Point, DataPoint>)GetValue(MouseLeftButtonDownCommandProperty);
            }

            set
            {
                SetValue(MouseLeftButtonDownCommandProperty, value);
                ChangeMouseLeftButtonDownCommand(value);
            }
        }

        private static void MouseLeftButtonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GraphWithTable usercontrol = d as GraphWithTable;

            if (usercontrol == null)
            {
                return;
            }

            // Routes the new value through the CLR setter so that the controller is rebound.
            // Setting the same value again raises no second change callback, so this does not
            // loop.
            usercontrol.MouseLeftButtonDownCommand = (Action<Point, DataPoint>)e.NewValue;
            usercontrol.OnPropertyChanged("MouseLeftButtonDownCommand");
        }

        private void ChangeMouseLeftButtonDownCommand(Action<Point, DataPoint> command)
        {
            if (command == null)
            {
                // Restore default behavior
                SetDefaultMouseBehavior();
            }
            else
            {
                // Zoom is unbound, so with a command set, a left drag no longer zooms.
                PlotView.ActualController.UnbindMouseDown(OxyMouseButton.Left);

                PlotView.ActualController.BindMouseDown(OxyMouseButton.Left, new DelegatePlotCommand<OxyMouseDownEventArgs>((view, controller, args) =>
                {
                    // Only a click that hits a data point of a LineSeries calls the command. Any
                    // other left click does nothing.
                    if (args.HitTestResult?.Item is DataPoint dpCustom)
                    {
                        if (!(args.HitTestResult.Element is LineSeries))
                        {
                            return;
                        }

                        // search for the axis
                        Axis yAxis = null;
                        Axis xAxis = null;

                        // The last bottom axis is stored in yAxis and the last left axis in xAxis.
                        // Axes in any other position are ignored.
                        foreach (Axis axis in view.ActualModel.Axes)
                        {
                            if (axis.Position == AxisPosition.Bottom)
                            {
                                yAxis = axis;
                            }
                            else if (axis.Position == AxisPosition.Left)
                            {
                                xAxis = axis;
                            }
                        }

                        // Converts the screen position of the click into data coordinates using
                        // those two axes, so the callback receives both the click point and the
                        // data point reported by the hit test.
                        DataPoint hitPoint = Axis.InverseTransform(args.Position, yAxis, xAxis);
                        // The property is read at click time, so the command set most recently is
                        // used.
                        MouseLeftButtonDownCommand?.Invoke(new Point(hitPoint.X, hitPoint.Y), dpCustom);
                    }
                }));
            }
        }

        /// <summary>
        /// Returns 0 for null. An ICollection gives its Count without being enumerated; any other
        /// sequence is walked to the end. For example, a List of 5 items returns 5 at once.
        /// </summary>
        private int Count(IEnumerable enumerable)
        {
            if (enumerable == null)
            {
                return 0;
            }

            // Shouldn't bother to enumerate if can get count directly
            if (enumerable is ICollection collection)
            {
                return collection.Count;
            }

            int count = 0;

            IEnumerator enumerator = enumerable.GetEnumerator();

            while (enumerator.MoveNext())
            {
                count++;
            }

            return count;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling member's name when no name is passed.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }
}
