/*
 * Draws the outer outline of a circular concrete section as a dark grey circle of the section's
 * diameter in centimetres, centred at (XScale/2, YScale/2), the centre the ring and bar drawers
 * also use.
 */
using System.Windows;
using System.Windows.Media;
using CommonServiceLocator;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.InteractiveDrawing.ViewModel;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;

namespace Providers.DrawingService.CircularSection
{
    public class CircularCageDrawer : DrawingObject<ICircularSectionGeometry>
    {
        private IHasEnumSystem _hasEnumSystem;

        public CircularCageDrawer(ICircularSectionGeometry item, IScalingParameters scale, IHasEnumSystem hasEnumSystem) : base(item, scale)
        {
            _toolTip = new DrawingToolTip(LocalizationProvider.Get("CircularConcreteSection"));
            _hasEnumSystem = hasEnumSystem;
        }

        protected override void Draw()
        {
            // An unset (NaN) diameter leaves the drawer with no shapes.
            if (double.IsNaN(Item.Diameter.Meters))
            {
                return;
            }

            double r = Item.Diameter.Centimeters / 2;

            ReactivePath path = new ReactivePath
            {
                Geometry = new EllipseGeometry(new Point(_scale.XScale / 2, _scale.YScale / 2), r, r),
                Thickness = 1,
                ThicknessOnSelection = 1,
                Color = Brushes.DarkGray,
                ColorOnSelection = Brushes.Orange
            };
            // In WPF a transparent fill, unlike no fill, is hit-tested, so hovering or clicking
            // inside the circle reaches this shape.
            path.Shape.Fill = Brushes.Transparent;


            _shapes.Add(path);
        }
    }
}
