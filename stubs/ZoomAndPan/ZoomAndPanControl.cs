// Replaces the ZoomAndPan library's ZoomAndPanControl: shows its content scaled and moved so that
// the rectangle given to ZoomTo fills the control.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZoomAndPan
{
    public class ZoomAndPanControl : ContentControl
    {
        private readonly ScaleTransform _scale = new ScaleTransform(1.0, 1.0);
        private readonly TranslateTransform _offset = new TranslateTransform();

        public ZoomAndPanControl()
        {
            TransformGroup transform = new TransformGroup();
            transform.Children.Add(_offset);
            transform.Children.Add(_scale);
            RenderTransform = transform;
            ClipToBounds = true;
        }

        /// <summary>
        /// The library centres the rectangle and keeps the scale between its minimum and maximum.
        /// Here the rectangle's top-left corner meets the control's, and the scale is not clamped.
        /// </summary>
        public void ZoomTo(Rect contentRect)
        {
            if (contentRect.Width <= 0 || contentRect.Height <= 0)
            {
                return;
            }

            double scale = Math.Min(ActualWidth / contentRect.Width, ActualHeight / contentRect.Height);
            if (double.IsNaN(scale) || double.IsInfinity(scale) || scale <= 0)
            {
                scale = 1.0;
            }

            _offset.X = -contentRect.X;
            _offset.Y = -contentRect.Y;
            _scale.ScaleX = scale;
            _scale.ScaleY = scale;
        }
    }
}
