/*
 * Draws a rectangular transversal zone in the elevation view as one short horizontal line per
 * transversal level. The lines sit between the two bar columns of the element's parity column.
 * With two or more levels it adds a "count x spacing" dimension from the first to the last level.
 * Unless the zone is selected, its end levels are drawn in black.
 */
using System.Windows;
using System.Windows.Media;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.InteractiveDrawing.ViewModel;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;

namespace Providers.DrawingService.ElevationView
{
    public class RectangularTransversalZoneElevationViewDrawer : DrawingObject<IRectangularTransversalZone>
    {
        private readonly bool _isPair;
        private readonly double _zTopCage;
        private readonly IHasEnumSystem _hasEnumSystem;

        /// <summary>
        /// True only when the zone is its element's current transversal zone and that element is
        /// the cage's selected element.
        /// </summary>
        private bool _isSelected => Item == Item.ParentRectangularCageElement.CurrentTransversalZoneSelected && Item.ParentCageElement == Item.ParentRectangularCage.CurrentElementSelected;

        private Brush _color
        {
            get
            {
                if (_isSelected)
                {
                    return ConstantsDrawing.SelectedColor;
                }
                return Brushes.Gray;
            }
        }

        public RectangularTransversalZoneElevationViewDrawer(IRectangularTransversalZone item, IScalingParameters scale, IHasEnumSystem hasEnumSystem, double zTopCage, bool isPair) : base(item, scale)
        {
            _zTopCage = zTopCage;
            _isPair = isPair;
            _hasEnumSystem = hasEnumSystem;
            _toolTip = new DrawingToolTip(LocalizationProvider.Get("TransversalZones"));
        }
        protected override void Draw()
        {
            // For an even element x1 is 3/8 of the visible width, otherwise 6/8. The line then
            // runs between 2.25/8 and 2.75/8 (or 5.25/8 and 5.75/8), inside the gap between the
            // Left bars ending before 2/8 (or 5/8) and the Right bars starting after 3/8 (or 6/8).
            double x1 = _scale.CanvasWidth / _scale.Scale / 8;
            if (_isPair)
            {
                x1 += _scale.CanvasWidth / _scale.Scale / 8 * 2;
            }
            else
            {
                x1 += _scale.CanvasWidth / _scale.Scale / 8 * 5;
            }
            double x2 = x1 - _scale.CanvasWidth / _scale.Scale / 8 * 0.75;
            x1 = x1 - _scale.CanvasWidth / _scale.Scale / 8 * 0.25;

            var transversalTransLevels = Item.GetTransversalLevels();
            // A zone with no levels adds no lines and no dimension.
            if (transversalTransLevels.Count == 0)
            {
                return;
            }

            for (int i = 0; i < transversalTransLevels.Count; i++)
            {
                var level = transversalTransLevels[i];
                // When not selected, the first and last levels are black and inner ones grey: with
                // 3 levels, indices 0 and 2 are black, and a single level is index 0 and so black.
                // When selected, every level takes the selected colour.
                var color = !_isSelected && (i == 0 || (transversalTransLevels.Count != 1 && i == transversalTransLevels.Count - 1)) ? Brushes.Black : _color;
                ReactivePath transversalZone = new ReactivePath
                {
                    Geometry = new LineGeometry(new Point(x1, _zTopCage - level.Meters), new Point(x2, _zTopCage - level.Meters)),
                    Thickness = 0.05,
                    Color = color,
                    ColorOnSelection = Brushes.Orange
                };
                _shapes.Add(transversalZone);
            }

            // A single level gets no dimension. Otherwise the dimension runs at x2, the left end
            // of the lines, from the first to the last level.
            if (transversalTransLevels.Count > 1)
            {
                string text;
                if (_hasEnumSystem.UnitSystem == EnumUnitSystem.Metric)
                {
                    text = $"{transversalTransLevels.Count} x {Item.Spacing.Meters} m";
                }
                else
                {
                    text = $"{transversalTransLevels.Count} x {Item.Spacing.Feet} ft";
                }
                DrawDistanceOnZ(_zTopCage - transversalTransLevels[0].Meters, _zTopCage - transversalTransLevels[transversalTransLevels.Count - 1].Meters, x2, text, false, 10, false, TextVerticalAlignment.Middle);
            }
        }
    }
}
