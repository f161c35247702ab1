/*
 * Paints an evaluation watermark into the background of the element this behavior is attached to.
 * The watermark is redrawn whenever IsActivated changes or the element's visibility changes. When
 * active, the background becomes a drawing of the localized label over a pale rounded rectangle;
 * when inactive, it is set to transparent. Only Panel and Control elements have their background
 * changed, and any other element is left as it is.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;

using SydeNo.Localisation;

namespace SydeNo.Behavior
{
    public  class DemoWaterMarkBehavior : Behavior<FrameworkElement>
    {

        /// <summary>
        /// Defaults to false. The callback runs only when the value really changes, so setting the
        /// same value again does not redraw.
        /// </summary>
        public static readonly DependencyProperty IsActivatedProperty = DependencyProperty.Register("IsActivated", typeof(bool), typeof(DemoWaterMarkBehavior),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsActivatedChanged)));

        public bool IsActivated
        {
            get => (bool)GetValue(IsActivatedProperty);
            set => SetValue(IsActivatedProperty, value);
        }

        protected override void OnAttached()
        {
            // The handler is added on attach and removed on detach, so a detached behavior stops
            // redrawing.
            AssociatedObject.IsVisibleChanged += AssociatedObject_IsVisibleChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.IsVisibleChanged -= AssociatedObject_IsVisibleChanged;
        }

        public static void OnIsActivatedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs dp)
        {
            ((DemoWaterMarkBehavior)obj).DrawWaterMark();
        }

        private void AssociatedObject_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            DrawWaterMark();
        }

        protected void DrawWaterMark()
        {
            // The label is looked up on every redraw. If the behavior is not attached yet,
            // AssociatedObject is null, both type tests below fail and nothing changes.
            string waterMarkLabel = LocalizationProvider.Get("EvaluationVersion");

            if (AssociatedObject is Panel panel)
            {
                panel.Background = IsActivated ? new DrawingBrush(DrawMyText(waterMarkLabel, AssociatedObject)) : Brushes.Transparent;
            }
            else if (AssociatedObject is Control control)
            {
                control.Background = IsActivated ? new DrawingBrush(DrawMyText(waterMarkLabel, AssociatedObject)) : Brushes.Transparent;
            }
        }

        private Drawing DrawMyText(string textString, FrameworkElement element)
        {
            DrawingGroup drawingGroup = new DrawingGroup();

            using (DrawingContext dc = drawingGroup.Open())
            {
                FormattedText formattedText = new FormattedText(
                     textString,
                     System.Globalization.CultureInfo.CurrentCulture,
                     FlowDirection.LeftToRight,
                     new Typeface("Segoe UI"),
                     48,
                     Brushes.Black,
                     VisualTreeHelper.GetDpi(element).PixelsPerDip);

                // The text is turned into geometry so that it can be rotated 15 degrees
                // counterclockwise around its top-left corner.
                Geometry pathGeometry = formattedText.BuildGeometry(new Point(0, 0));
                pathGeometry.Transform = new RotateTransform(-15, 0, 0);
                // The rectangle takes the element's Width and Height, not its rendered size, and
                // has corners rounded by 5 units.
                dc.DrawRoundedRectangle(Brushes.PapayaWhip, null, new Rect(new Size(element.Width, element.Height)), 5, 5);
                dc.DrawGeometry(Brushes.LightGray, new Pen(Brushes.LightGray, 1.5), pathGeometry);
                // Returning inside the using block closes the context after the value is taken,
                // and closing it is what commits the drawing into the group.
                return drawingGroup;
            }
        }
    }
}
