/*
 * Draws a personalised level as a dashed horizontal line from one sixth of the visible width to
 * its right edge, orange-red when selected and grey otherwise.
 */
using System.Windows;
using System.Windows.Media;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.InteractiveDrawing.ViewModel;
using SydeNo.Localisation;
using UnitsNet;

namespace Providers.DrawingService.ElevationView
{
    public class PersonnalizdLevelDrawer : DrawingObject<Length>
    {
        private readonly bool _isSelected;

        private readonly double _zTopCage;
        public PersonnalizdLevelDrawer(Length level, IScalingParameters scale, double zTopCage, bool isSelected) : base(level, scale)
        {
            _zTopCage = zTopCage;
            _isSelected = isSelected;
            _toolTip = new DrawingToolTip(LocalizationProvider.Get("PersonnalizedLevel"));
        }
        protected override void Draw()
        {
            if (double.IsNaN(Item.Meters))
            {
                return;
            }

            // Normal and selection colours are the same, so selecting the line leaves its colour
            // unchanged.
            var color = _isSelected ? Brushes.OrangeRed : Brushes.Gray;
            double x1 = _scale.CanvasWidth / _scale.Scale / 6;
            double x2 = _scale.CanvasWidth / _scale.Scale;
            // Y is depth below the cage top: with zTopCage 10 and a level at 7 m the line sits at
            // y = 3. Thickness is 0.2% of the visible width, whatever the scale.
            ReactivePath line = new ReactivePath
            {
                Geometry = new LineGeometry(new Point(x1, _zTopCage - Item.Meters), new Point(x2, _zTopCage - Item.Meters)),
                Thickness = 0.002 * _scale.CanvasWidth / _scale.Scale,
                Color = color,
                ColorOnSelection = color
            };

            // WPF dash lengths are multiples of the stroke thickness, so each dash and gap is two
            // thicknesses long.
            line.Shape.StrokeDashArray = new DoubleCollection() { 2, 2 };

            _shapes.Add(line);
        }
    }
}
