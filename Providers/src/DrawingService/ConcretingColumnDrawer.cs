/*
 * Draws a concreting column as an outlined circle on a cage drawing and fills its tooltip with the
 * column's position and diameter. The constructor works out the circle's centre and radius in
 * centimetres, and Draw uses them to build the shape and then adds the tooltip values.
 */
using System.Windows;
using System.Windows.Media;
using ScageBusinessLibrary.SharedCage;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.InteractiveDrawing.ViewModel;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using ScageBusinessLibrary.Module2;

namespace Providers.DrawingService
{
    internal class ConcretingColumnDrawer : DrawingObject<IConcretingColumn>
    {
        private readonly double _centerX;
        private readonly double _centerY;
        private readonly double _radius;
        private readonly IHasEnumSystem _hasEnumSystem;

        public ConcretingColumnDrawer(IConcretingColumn item, IScalingParameters scale, IHasEnumSystem hasEnumSystem) : base(item, scale)
        {
            _centerX = item.XPosition.Centimeters;
            // Y is flipped by subtracting it from the cage thickness, so it is measured from the
            // opposite face; for example, a thickness of 30 cm and Y of 10 cm give 20. If the
            // parent is not a rectangular cage, _centerY stays 0.
            if (item.ParentCage is IRectangularCage cage)
                _centerY = cage.CageProperties.Thickness.Centimeters - item.YPosition.Centimeters;
            // A 20 cm diameter gives a 10 cm radius, which is used for both axes of the ellipse.
            _radius = item.Diameter.Centimeters / 2;

            _toolTip = new DrawingToolTip(LocalizationProvider.Get("ConcretingColumn"));
            _hasEnumSystem = hasEnumSystem;
        }

        protected override void Draw()
        {
            var circle = new ReactivePath
            {
                Geometry = new EllipseGeometry(new Point(_centerX, _centerY), _radius, _radius),
                Thickness = 1,
                ThicknessOnSelection = 0,
                Color = Brushes.DarkKhaki,
                ColorOnSelection = Brushes.Orange
            };
            circle.Shape.Fill = Brushes.Transparent;
            _shapes.Add(circle);

            // Any unit system other than Metric shows feet, and values use the default ToString
            // formatting.
            if (_hasEnumSystem.UnitSystem == EnumUnitSystem.Metric)
            {
                _toolTip.AddValue("x", Item.XPosition.Meters.ToString(), "m");
                _toolTip.AddValue("y", Item.YPosition.Meters.ToString(), "m");
                _toolTip.AddValue("d", Item.Diameter.Meters.ToString(), "m");
            }

            else
            {
                _toolTip.AddValue("x", Item.XPosition.Feet.ToString(), "ft");
                _toolTip.AddValue("y", Item.YPosition.Feet.ToString(), "ft");
                _toolTip.AddValue("d", Item.Diameter.Feet.ToString(), "ft");
            }
        }
    }
}
