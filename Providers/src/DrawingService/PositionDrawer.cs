/*
 * Draws one bar group position as a circle of a given center and radius. It uses the caller's
 * color when the position is marked filled and light gray otherwise, and turns orange when
 * selected. The tooltip shows the text passed to the constructor.
 */
using ScageBusinessLibrary.Module2;
using System.Windows;
using System.Windows.Media;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.InteractiveDrawing.ViewModel;

namespace Providers.DrawingService
{
    internal class PositionDrawer : DrawingObject<IBarGroupPosition>
    {
        private readonly double _centerX;
        private readonly double _centerY;
        private readonly double _radius;
        private readonly bool _isFilled;
        private readonly Brush _color;

        /// <summary>
        /// Center and radius are used as given, without scaling or unit conversion in this class.
        /// </summary>
        public PositionDrawer(IBarGroupPosition item, double centerX, double centerY, double radius, bool isFilled, string text, Brush color, IScalingParameters scale) : base(item, scale)
        {
            _centerX = centerX;
            _centerY = centerY;
            _radius = radius;
            _isFilled = isFilled;
            _color = color;
            _toolTip = new DrawingToolTip(text);
        }

        protected override void Draw()
        {
            // The color depends only on _isFilled; the selection color is orange in both cases,
            // and the thickness is zero in both states.
            var reactivePath = new ReactivePath()
            {
                Geometry = new EllipseGeometry(
                    new Point(_centerX, _centerY),
                    _radius,
                    _radius),
                Thickness = 0.0,
                ThicknessOnSelection = 0.0,
                Color = _isFilled ? _color : Brushes.LightGray,
                ColorOnSelection = Brushes.Orange
            };

            _shapes.Add(reactivePath);
        }
    }
}
