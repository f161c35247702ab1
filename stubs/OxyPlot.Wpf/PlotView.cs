// Replaces OxyPlot.Wpf's PlotView (OxyPlot.Wpf is not served): holds the plot model and its
// controller; it draws nothing.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf
{
    /// <summary>
    /// Model is only stored here, not attached to the view or drawn. OxyPlot's PlotView attaches
    /// the model and draws it.
    /// </summary>
    public class PlotView : Control
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(PlotModel), typeof(PlotView), new PropertyMetadata(null));

        private readonly PlotController _defaultController = new PlotController();

        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public PlotModel ActualModel => Model;

        public IPlotController ActualController => _defaultController;

        public void ResetAllAxes()
        {
            if (ActualModel == null)
            {
                return;
            }

            ActualModel.ResetAllAxes();
            ActualModel.InvalidatePlot(false);
        }
    }
}
