/*
 * Marks one bar group position with a dashed red vertical line at its left position, running from
 * 0 to the cage's inner thickness in centimeters. A label with the position number is centered
 * under the line's far end. The line is drawn in model centimeters, while the label is placed in
 * scaled coordinates.
 */
using ScageBusinessLibrary.Module2;
using System.Windows;
using System.Windows.Media;
using SydeNo.InteractiveDrawing.Control;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.InteractiveDrawing.ViewModel;
using UnitsNet;

namespace Providers.DrawingService
{
    internal class PositionMarkerDrawer : DrawingObject<IBarGroupPosition>
    {
        private readonly IRectangularCage _cage;
        private readonly int _barPosition;

        public PositionMarkerDrawer(IBarGroupPosition item, IRectangularCage cage, IScalingParameters scale, int barPosition) : base(item, scale)
        {
            _cage = cage;
            _barPosition = barPosition;
        }

        protected override void Draw()
        {
            double innerHeight = _cage.GetInnerThickness().Centimeters;

            var reactivePath = new ReactivePath()
            {
                Geometry = new LineGeometry(new Point(Item.LeftPosition.Centimeters, 0), new Point(Item.LeftPosition.Centimeters, innerHeight)),
                Thickness = 0.1,
                ThicknessOnSelection = 0.5,
                Color = Brushes.Red,
                ColorOnSelection = Brushes.Red,
            };
            // A WPF dash array of {2} gives dashes and gaps each two stroke thicknesses long.
            reactivePath.Shape.StrokeDashArray = new DoubleCollection() { 2 };
            _shapes.Add(reactivePath);

            var positionaleTextBlock = new PositionableTextBlock(1, 10)
            {
                Text = _barPosition.ToString(),
            };
            // The text block is measured first so that DesiredSize is known before it is
            // positioned.
            var size = new Size(100, 200);
            positionaleTextBlock.Measure(size);
            // The text position is multiplied by _scale.Scale, unlike the geometry; a left
            // position of 20 cm, a scale of 10 and a text width of 8 give X = 200 - 4 = 196.
            positionaleTextBlock.X = Item.LeftPosition.Centimeters * _scale.Scale - positionaleTextBlock.DesiredSize.Width / 2;
            // Y sits half the text height beyond the scaled end of the line.
            positionaleTextBlock.Y = innerHeight * _scale.Scale + positionaleTextBlock.DesiredSize.Height / 2;
            _texts.Add(positionaleTextBlock);
        }
    }
}
