/*
 * Draws the transversal ring of a circular section as one circle whose stroke is as thick as the
 * ring bar's overall diameter. The circle is centred with the concrete outline and set back from
 * its surface by the minimal wall distance.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.SharedCage;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.InteractiveDrawing.ViewModel;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;
using System.Windows.Media;

namespace Providers.DrawingService.CircularSection
{
    class CircularSectionDrawer : DrawingObject<ICircularSectionGeometry>
    {
        private IHasEnumSystem _hasEnumSystem;
        private IRing _ring;
        private Length _minimalDistanceWithWall;

        public CircularSectionDrawer(ICircularSectionGeometry item, IRing ring, Length minimalDistanceWithWall, IScalingParameters scale, IHasEnumSystem hasEnumSystem) : base(item, scale)
        {
            _toolTip = new DrawingToolTip(LocalizationProvider.Get("CircularSection"));
            _hasEnumSystem = hasEnumSystem;
            _minimalDistanceWithWall = minimalDistanceWithWall;
            _ring = ring;
        }

        protected override void Draw()
        {
            // No shape is added when the section diameter or wall distance is NaN, or when the
            // zone has no ring.
            if (double.IsNaN(Item.Diameter.Meters) || double.IsNaN(_minimalDistanceWithWall.Centimeters) || _ring == null)
            {
                return;
            }

            // This value is the ellipse radius. The stroke is centred on it, so the stroke's outer
            // edge lands exactly the minimal distance inside the concrete. Example: D = 100, bar
            // 1.2 and distance 5 give (100 - 1.2)/2 - 5 = 44.4, and the stroke spans 43.8 to 45.0,
            // which is 50 - 5.
            double diameter = (Item.Diameter.Centimeters - _ring.BarType.OverallDiameter.Centimeters) / 2 - _minimalDistanceWithWall.Centimeters;

            ReactivePath path = new ReactivePath
            {
                Geometry = new EllipseGeometry(new System.Windows.Point(_scale.XScale / 2, _scale.YScale / 2), diameter, diameter),
                Thickness = _ring.BarType.OverallDiameter.Centimeters,
                ThicknessOnSelection = _ring.BarType.OverallDiameter.Centimeters,
                Color = Brushes.LightGray,
                ColorOnSelection = Brushes.Orange
            };
            path.Shape.Fill = Brushes.Transparent;

            _shapes.Add(path);
        }
    }
}
