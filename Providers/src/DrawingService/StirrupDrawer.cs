/*
 * Draws one rectangular stirrup as two rounded outlines on the same geometry: a stroke at the
 * bar's overall diameter, then a narrower stroke at its nominal diameter added after it, followed
 * by tooltip values. Colours come from validating the stirrup against its transversal zone and
 * section geometry, and a failed validation switches both strokes to reds. Size and position come
 * from the stirrup's left position, its folding mandrel and the cage inner thickness. The outline
 * is recentred and heightened when the stirrup's position reports a non-zero group width.
 */
using System;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Shared;
using System.Windows;
using System.Windows.Media;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.InteractiveDrawing.ViewModel;
using SydeNo.ModelUtils;
using SydeNo.Localisation;
using Providers.DataFormater;
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary.Module2;

namespace Providers.DrawingService
{
    internal class StirrupDrawer : DrawingObject<IStirrup>
    {
        private IHasEnumSystem _hasEnumSystem;
        private IRectangularTransversalZone _transversalZone;
        private IRectangularSectionGeometry _geometry;
        internal StirrupDrawer(IStirrup item, IRectangularTransversalZone transversalZone, IRectangularSectionGeometry geometry, IScalingParameters scale, IHasEnumSystem hasEnumSystem) : base(item, scale)
        {
            _toolTip = new DrawingToolTip(LocalizationProvider.Get("Stirrup"));
            _hasEnumSystem = hasEnumSystem;
            _transversalZone = transversalZone;
            _geometry = geometry;
        }
        protected override void Draw()
        {
            var stirrupColor = Brushes.LightGray;
            var stirrupOfStirrup = Brushes.DimGray;

            // Validation is recomputed on every Draw, so the colours follow the current zone and
            // geometry.
            var validation = new ValidatableStirrup(Item, _transversalZone, _geometry, _hasEnumSystem).Validate();
            if (!validation)
            {
                stirrupColor = Brushes.OrangeRed;
                stirrupOfStirrup = Brushes.Red;
            }
            var folding = Item.Folding;
            // Half the mandrel in cm serves both as the corner radius and as the left offset; it
            // is 0 when there is no folding.
            var mandrelDiameter = folding?.Mandrel.Centimeters / 2 ?? 0;
            var barType = Item.BarType;
            // A missing bar type falls back to diameters of 1 cm so the strokes keep a visible
            // thickness.
            var overallDiameter = barType?.OverallDiameter.Centimeters ?? 1;
            var nominalDiameter = barType?.NominalDiameter.Centimeters ?? 1;

            var x = Item.Position?.LeftPosition.Centimeters ?? 0;
            // The outline sits half an overall diameter outside the inner faces, so the centred
            // stroke's inner edge lands at y = 0 and at the inner thickness. Example: mandrel 4,
            // diameter 1, left 10 gives drawX = 10 - 2 - 0.5 = 7.5, drawY = -0.5, width = 5.
            var drawX = x - mandrelDiameter - overallDiameter / 2;
            var drawY = 0 - overallDiameter / 2;
            // A null folding makes the sum null, so the width falls back to 0.
            var width = folding?.Mandrel.Centimeters + overallDiameter ?? 0;
            var height = Item.ParentRectangularCage.GetInnerThickness().Centimeters + overallDiameter;

            // Applies only when the position exists and its group width for both sides is
            // non-zero. x is then shifted right by half the group's overall width, minus half the
            // larger of the lower-left and upper-left overall diameters.
            if (Item.Position?.GetMaxGroupWidthForBothSide().Centimeters is { } groupWidth and not 0 && Item.Position != null)
            {
                var posX = Item.Position.GetMaxGroupOverallWidthForBothSide(_transversalZone.Ztop, _transversalZone.GetLowerTransversalLevel()).Centimeters;
                
                drawX = Item.Position.LeftPosition.Centimeters + posX / 2 - Math.Max(Item.Position.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.LowerLeft).Centimeters, Item.Position.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.UpperLeft).Centimeters) / 2 - mandrelDiameter - overallDiameter / 2;
                var addLength = Item.GetAdditionnalWidthWhenDoubleGroupBar().Centimeters;
                // The extra height for double group bars is split evenly above and below by moving
                // drawY up by half of it.
                height += addLength;
                drawY -= addLength / 2;
            }
            
            _shapes.Add(new ReactivePath
            {
                Geometry = new RectangleGeometry(new Rect(new Point(drawX, drawY), new Point(drawX + width, drawY + height)), mandrelDiameter, mandrelDiameter),
                Thickness = overallDiameter,
                ThicknessOnSelection = overallDiameter,
                Color = stirrupColor,
                ColorOnSelection = Brushes.Orange
            });
            // Sets the fill on the shape just added so the rectangle's interior stays transparent.
            _shapes[_shapes.Count - 1].Shape.Fill = Brushes.Transparent;
            _shapes.Add(new ReactivePath
            {
                Geometry = new RectangleGeometry(new Rect(new Point(drawX, drawY), new Point(drawX + width, drawY + height)), mandrelDiameter, mandrelDiameter),
                Thickness = nominalDiameter,
                ThicknessOnSelection = nominalDiameter,
                Color = stirrupOfStirrup,
                ColorOnSelection = Brushes.Orange
            });
            _shapes[_shapes.Count - 1].Shape.Fill = Brushes.Transparent;

            _toolTip.AddValue(LocalizationProvider.Get("BarType"), Item.BarType.Name ?? "", "");
            if (Item.Folding != null)
            {
                _toolTip.AddValue(LocalizationProvider.Get("Mandrel"), Item.Folding.Name ?? "", "");
            }
            if (_hasEnumSystem.UnitSystem == EnumUnitSystem.Metric)
            {
                _toolTip.AddValue(LocalizationProvider.Get("Width"), DataFormater.DataFormater.Formater(Item.GetAxialWidth(), EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, ""), "m");
                // The available section is twice the bar's nominal section, formatted as an area.
                // The imperial branch differs only in its unit labels.
                _toolTip.AddValue(LocalizationProvider.Get("AvailableSection"), DataFormater.DataFormater.Formater(2 * Item.BarType.NominalSection, EnumDataFormat.SquareCentimeterArea).Get(_hasEnumSystem.UnitSystem, "").ToString(), "cm²");
            }
            else
            {
                _toolTip.AddValue(LocalizationProvider.Get("Width"), DataFormater.DataFormater.Formater(Item.GetAxialWidth(), EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, ""), "ft");
                _toolTip.AddValue(LocalizationProvider.Get("AvailableSection"), DataFormater.DataFormater.Formater(2 * Item.BarType.NominalSection, EnumDataFormat.SquareCentimeterArea).Get(_hasEnumSystem.UnitSystem, "").ToString(), "in²");
            }
        }
    }
}
