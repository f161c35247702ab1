/*
 * Draws one longitudinal bar of a circular section as a circle, placed by polar angle and edge
 * distance around the section centre (XScale/2, YScale/2). CircularCageDrawer uses the same
 * centre, so bars line up with the concrete outline. The constructor stores the section geometry
 * and colour. Draw picks the diameter from the options, skips bars it cannot place and adds one
 * ellipse to _shapes.
 */
using System;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.SharedCage;
using Common;
using CommonServiceLocator;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.InteractiveDrawing.ViewModel;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using System.Windows.Media;

namespace Providers.DrawingService.CircularSection
{
    class CircularBarItemDrawer : DrawingObject<IPositionedBarType>
    {
        private IHasEnumSystem _hasEnumSystem;
        private ICircularSectionGeometry _circularSectionGeometry;
        private Brush _color;
        internal CircularBarItemDrawer(IPositionedBarType item, ICircularSectionGeometry circularSectionGeometry, IScalingParameters scale, IHasEnumSystem hasEnumSystem, Brush color) : base(item, scale)
        {
            _toolTip = new DrawingToolTip(item.BarType.Name);
            _hasEnumSystem = hasEnumSystem;
            _circularSectionGeometry = circularSectionGeometry;
            _color = color;
        }

        protected override void Draw()
        {
            // The drawn size follows the global steel-bar option: overall diameter when set to
            // OverallDiameter, nominal otherwise. All coordinates here are centimetres.
            double diameter = ServiceLocator.Current.GetInstance<IOptionFile>().DiameterUsedForSteelBarRepresentation == EnumDiameterSteelBarRepresentation.OverallDiameter ? Item.BarType.OverallDiameter.Centimeters : Item.BarType.NominalDiameter.Centimeters;
            bool barIsVisible = Item.BarType.OverallDiameter.Centimeters > 0;
            // A zero or negative overall diameter, or a NaN angle or edge distance, leaves this
            // bar with no shape.
            if (!barIsVisible || (double.IsNaN(Item.PolarAngle.Degrees) || double.IsNaN(Item.EdgeDistance.Centimeters)))
            {
                return;
            }

            double r = barIsVisible ? diameter / 2 : 0.5;

            // Edge distance runs from the concrete surface to the bar's outer face, so the centre
            // lies at D/2 - edge - r from the section centre. Angle 0 points up and angles grow
            // clockwise, because canvas y grows downward. Example: D = 100, edge = 5 and r = 1
            // give 44; at 90° the centre is (XScale/2 + 44, YScale/2).
            double x = _scale.XScale / 2 + (_circularSectionGeometry.Diameter.Centimeters / 2 - Item.EdgeDistance.Centimeters - r) * Math.Sin(Item.PolarAngle.Degrees.ToRadians());
            double y = _scale.YScale / 2 - (_circularSectionGeometry.Diameter.Centimeters / 2 - Item.EdgeDistance.Centimeters - r) * Math.Cos(Item.PolarAngle.Degrees.ToRadians());

            ReactivePath path = new ReactivePath
            {
                Geometry = new EllipseGeometry(new System.Windows.Point(x, y), r, r),
                Thickness = 1,
                ThicknessOnSelection = 1,
                Color = _color,
                ColorOnSelection = Brushes.Orange
            };

            _shapes.Add(path);
        }
    }
}
