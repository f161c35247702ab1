/*
 * Draws the compressed zone of a circular section for the service-limit result as four shapes: a
 * filled area bounded by the neutral-axis chord and the section circle, the dashed chord itself, a
 * dot at the torsor position and a small grey dot at the centre. Every point is placed relative to
 * the canvas centre at half the X and Y scale. Centimeter X is added and centimeter Y is
 * subtracted, so positive Y points up on screen. Nothing is drawn when the diameter or minimal
 * wall distance is NaN, or when the result does not give exactly two neutral-axis points.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results.Circular;
using Common;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.InteractiveDrawing.ViewModel;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;

namespace Providers.DrawingService.CircularSection
{
    /// <summary>
    /// classe qui va dessiner la zone compression pour la calcul d'état limite de service
    /// </summary>
    public class CircularSectionSlsStressDistributionDrawer : DrawingObject<ICircularLoadSectionResult>
    {
        private IHasEnumSystem _hasEnumSystem;
        public CircularSectionSlsStressDistributionDrawer(ICircularLoadSectionResult item, ICircularSectionGeometry geometry, Length minimalDistanceWithWall, ScageBusinessLibrary.CircularCage.IRing transversalZoneRing, IScalingParameters scale, IHasEnumSystem hasEnumSystem) : base(item, scale)
        {
            _toolTip = new DrawingToolTip(LocalizationProvider.Get("CompressedArea"));
            _hasEnumSystem = hasEnumSystem;
            _minimalDistanceWithWall = minimalDistanceWithWall;
            _geometry = geometry;
            _transversalZoneRing = transversalZoneRing;
        }

        /// <summary>
        /// An alpha of 50 out of 255 keeps the fill translucent, so shapes beneath it show through.
        /// </summary>
        private SolidColorBrush _fillColor = new SolidColorBrush(Color.FromArgb(50, 255, 83, 26));
        private SolidColorBrush _torsorColor = new SolidColorBrush(Color.FromRgb(3, 67, 223));
        private ICircularSectionGeometry _geometry;
        private Length _minimalDistanceWithWall;
        private ScageBusinessLibrary.CircularCage.IRing _transversalZoneRing;

        protected override void Draw()
        {
            if (double.IsNaN(_geometry.Diameter.Meters) || double.IsNaN(_minimalDistanceWithWall.Centimeters))
            {
                return;
            }

            List<Point2D> extremPoints = Item.SlsCircularResults.NeutralAxisExtremPoints;
            if (extremPoints == null || extremPoints.Count != 2)
            {
                return;
            }

            // Example: XScale 100 and YScale 80 put the centre at (50, 40), so a point at X = 10
            // cm, Y = 5 cm lands at (60, 35).
            double pt1X = ((double)(_scale.XScale / 2)) + extremPoints[0].X.Centimeters;
            double pt1Y = ((double)(_scale.YScale / 2)) - extremPoints[0].Y.Centimeters;
            double pt2X = ((double)(_scale.XScale / 2)) + extremPoints[1].X.Centimeters;
            double pt2Y = ((double)(_scale.YScale / 2)) - extremPoints[1].Y.Centimeters;
            ReactivePath diameter = new ReactivePath
            {
                Geometry = new LineGeometry(new Point(pt1X, pt1Y), new Point(pt2X, pt2Y)),
                Thickness = 1.0,
                ThicknessOnSelection = 1.0,
                Color = Brushes.LightGray,
                ColorOnSelection = Brushes.LightGray
            };
            // The dash pattern is 4 on and 4 off, measured in multiples of the stroke thickness.
            diameter.Shape.StrokeDashArray = new DoubleCollection();
            diameter.Shape.StrokeDashArray.Add(4);
            diameter.Shape.StrokeDashArray.Add(4);


            int largeArcFlag = 0;
            int sweepFlag = 0;
            // Example: a 60 cm diameter gives a radius of 30, and 40 cm minus 5 cm is 35, which is
            // above 30, so both flags become 1.
            if (Item.SlsCircularResults.ConcreteStressPosition - Item.SlsCircularResults.LowerStressLevel > _geometry.Diameter / 2)
            {
                largeArcFlag = 1;
                sweepFlag = 1;
            }



            ReactivePath pathArea = new ReactivePath();
            // The closed path draws a line from the first neutral-axis point to the second, then
            // an arc of radius half the diameter back to the first, then Z. The arc token reads
            // size, rotation, large-arc flag, sweep flag and end point. So largeArcFlag fills the
            // rotation slot, which has no effect when both radii match, sweepFlag fills the
            // large-arc slot, and the sweep slot is fixed at 1. Geometry.Parse reads the markup
            // with invariant formatting, where a comma decimal separator would clash with the
            // comma between coordinates.
            pathArea.Geometry = Geometry.Parse("M " + pt1X.ToStrInvariant() + "," + pt1Y.ToStrInvariant() + " L " + pt2X.ToStrInvariant() + "," + pt2Y.ToStrInvariant() + " "  
                + string.Format("A {0},{1} {2} {3} 1 {4},{5} Z", (_geometry.Diameter.Centimeters/2.0).ToStrInvariant(), (_geometry.Diameter.Centimeters/2.0).ToStrInvariant(), largeArcFlag, sweepFlag, pt1X.ToStrInvariant(), pt1Y.ToStrInvariant()));
            
            pathArea.Thickness = 0;
            pathArea.ThicknessOnSelection = 0;
            pathArea.Color = _fillColor;
            pathArea.ColorOnSelection = _fillColor;

            double torsorX = ((double)(_scale.XScale / 2)) + Item.SlsCircularResults.TorsorPosition.Item1.Centimeters;
            double torsorY = ((double)(_scale.YScale / 2)) - Item.SlsCircularResults.TorsorPosition.Item2.Centimeters;
            // The torsor position uses the same centre-relative mapping as the chord points and is
            // marked with a dot of radius 2.
            ReactivePath torsor = new ReactivePath
            {
                Geometry = new EllipseGeometry(new Point(torsorX, torsorY), 2, 2),
                Thickness = 0,
                ThicknessOnSelection = 0,
                Color = _torsorColor,
                ColorOnSelection = _torsorColor

            };
            double originX = ((double)(_scale.XScale / 2));
            double originY = ((double)(_scale.YScale / 2));
            ReactivePath origin = new ReactivePath
            {
                Geometry = new EllipseGeometry(new Point(originX, originY), 0.5, 0.5),
                Thickness = 0,
                ThicknessOnSelection = 0,
                Color = Brushes.LightGray,
                ColorOnSelection = Brushes.LightGray

            };
            // The fill is added to the shape list before the chord and the two markers.
            _shapes.Add(pathArea);
            _shapes.Add(diameter);
            _shapes.Add(torsor);
            _shapes.Add(origin);
        }
    }
}
