/*
 * Draws one cross tie as two overlaid open paths that share the same outline points. The wider
 * path is drawn at the bar's overall diameter and the narrower one at its nominal diameter. Both
 * colours switch to red shades when the cross tie fails validation against its transversal zone
 * and the section geometry. Draw also fills the tooltip with the bar type, the mandrel, the axial
 * width and the section, using metric or imperial unit labels.
 */
using System;
using System.Windows;
using System.Windows.Media;
using ScageBusinessLibrary.Module2;
using SydeNo.InteractiveDrawing.Utils;
using UnitsNet;
using SydeNo.InteractiveDrawing.ViewModel;
using Providers.Validation.ModelValidation.Cage;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using Providers.DataFormater;

namespace Providers.DrawingService
{
    internal class CrossTieDrawer : DrawingObject<ICrossTie>
    {
        /// <summary>
        /// Supplies the unit system; it is read both for validation and for choosing the tooltip
        /// units.
        /// </summary>
        private IHasEnumSystem _hasEnumSystem;
        private IRectangularTransversalZone _transversalZone;
        private readonly ScageBusinessLibrary.CalcParameters.IRectangularSectionGeometry _geometry;

        internal CrossTieDrawer(ICrossTie item, IRectangularTransversalZone transversalZone, ScageBusinessLibrary.CalcParameters.IRectangularSectionGeometry geometry, IScalingParameters scale, IHasEnumSystem hasEnumSystem) : base(item, scale)
        {
            _toolTip = new DrawingToolTip(LocalizationProvider.Get("CrossTie"));
            _hasEnumSystem = hasEnumSystem;
            _transversalZone = transversalZone;
            _geometry = geometry;
        }

        protected override void Draw()
        {
            SolidColorBrush terasolBarColor = Brushes.LightGray;
            SolidColorBrush hpBarColor = Brushes.DimGray;

            // The validator gets the same zone, geometry and unit source as the drawer, so a
            // failing cross tie is repainted red without blocking the drawing.
            if (!new ValidatableCrossTie(Item, _transversalZone, _geometry, _hasEnumSystem).Validate())
            {
                terasolBarColor = Brushes.OrangeRed;
                hpBarColor = Brushes.Red;
            }

            // mandrelDiameter holds half of the mandrel length, and it is the radius used in the
            // outer path's arcs. A null Folding gives 0 here and 0 for additionalLength, and a
            // null BarType gives 1 cm for both diameters.
            double mandrelDiameter = Item.Folding?.Mandrel.Centimeters / 2 ?? 0d;
            double barDiameter = Item.BarType?.OverallDiameter.Centimeters ?? 1d;
            double globalDiameter = Item.BarType?.NominalDiameter.Centimeters ?? 1d;
            // Worked example: a mandrel of 4 cm, an overall diameter of 1.2 cm and LeftPosition 10
            // give mandrelDiameter 2 and globalBarDiameter 2.6. They also give leftPosition 7.4, a
            // right leg at x 12.6 and bottomY 2.0. With an inner thickness of 30 cm,
            // innerPartAddLength is 28.0.
            double leftPosition = (Item.Position?.LeftPosition.Centimeters ?? 0d) - mandrelDiameter - barDiameter / 2;
            double topY = 0d - barDiameter / 2;
            double bottomY = topY + mandrelDiameter + barDiameter / 2;
            double innerPartAddLength = topY + Item.ParentRectangularCage.GetInnerThickness().Centimeters - mandrelDiameter + barDiameter / 2;
            double additionalLength = Item.Folding?.AdditionalLength.Centimeters ?? 0d;
            double globalBarDiameter = mandrelDiameter + barDiameter / 2;
            double?  maxGroupWidthForBothSide = Item.Position?.GetMaxGroupWidthForBothSide().Centimeters;
            // This runs only when the position reports a non-zero width for a group spanning both
            // sides. The tie is then re-centred on that group's overall width, and the larger of
            // the LowerLeft and UpperLeft overall diameters decides how far the left leg moves
            // out.
            if (maxGroupWidthForBothSide.HasValue && maxGroupWidthForBothSide.Value != 0 && Item.Position != null)
            {
                double maxOverallWidthForBothSide = Item.Position.GetMaxGroupOverallWidthForBothSide(_transversalZone.Ztop, _transversalZone.GetLowerTransversalLevel()).Centimeters;
                double centerX = Item.Position.LeftPosition.Centimeters + maxOverallWidthForBothSide / 2;
                double maxOverallDiameterOnLeft = Item.Position.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.LowerLeft).Centimeters;
                double maxOverallDiameterOnRight = Item.Position.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.UpperLeft).Centimeters;
                leftPosition = centerX - Math.Max(maxOverallDiameterOnLeft, maxOverallDiameterOnRight) / 2 - mandrelDiameter - barDiameter / 2;

                // Half of the extra double-group width is taken from each end of the tie. For
                // example, 2 cm moves bottomY up by 1 cm and innerPartAddLength down by 1 cm. It
                // also shortens additionalLength by 1 cm.
                double additionnalWidth = Item.GetAdditionnalWidthWhenDoubleGroupBar().Centimeters;
                bottomY = bottomY - additionnalWidth / 2;
                innerPartAddLength = innerPartAddLength + additionnalWidth / 2;
                additionalLength = additionalLength - additionnalWidth / 2;
            }
            //CrossTie OuterPart
            var outerPart = new ReactivePath
            {
                Geometry = Geometry.Parse("M " + ct(leftPosition + globalBarDiameter * 2) + "," + ct(bottomY + additionalLength / 2)
                                        + " L " + ct(leftPosition + globalBarDiameter * 2) + "," + ct(bottomY)
                                        + " A " + ct(mandrelDiameter) + "," + ct(mandrelDiameter) + " " + ct(180) + " " + ct(0) + " " + ct(0) + " " + ct(leftPosition) + "," + ct(bottomY)
                                        + " L " + ct(leftPosition) + "," + ct(innerPartAddLength)
                                        + " A " + ct(mandrelDiameter) + "," + ct(mandrelDiameter) + " " + ct(180) + " " + ct(0) + " " + ct(0) + " " + ct(leftPosition + globalBarDiameter * 2) + "," + ct(innerPartAddLength)
                                        + " L " + ct(leftPosition + globalBarDiameter * 2) + "," + ct(innerPartAddLength - additionalLength / 2)),
                Thickness = barDiameter,
                ThicknessOnSelection = barDiameter,
                Color = terasolBarColor,
                ColorOnSelection = Brushes.Orange
            };
            // A transparent fill rather than a null one keeps the area inside the path
            // hit-testable in WPF.
            outerPart.Shape.Fill = Brushes.Transparent;
            _shapes.Add(outerPart);

            //Crossties innerPart
            var innerPart = new ReactivePath
            {
                Geometry = Geometry.Parse("M " + ct(leftPosition + globalBarDiameter * 2) + "," + ct(bottomY + additionalLength / 2)
                                        + " L " + ct(leftPosition + globalBarDiameter * 2) + "," + ct(bottomY)
                                        + " A " + ct(globalBarDiameter) + "," + ct(globalBarDiameter) + " " + ct(180) + " " + ct(0) + " " + ct(0) + " " + ct(leftPosition) + "," + ct(bottomY)
                                        + " L " + ct(leftPosition) + "," + ct(innerPartAddLength)
                                        + " A " + ct(globalBarDiameter) + "," + ct(globalBarDiameter) + " " + ct(180) + " " + ct(0) + " " + ct(0) + " " + ct(leftPosition + globalBarDiameter * 2) + "," + ct(innerPartAddLength)
                                        + " L " + ct(leftPosition + globalBarDiameter * 2) + "," + ct(innerPartAddLength - additionalLength / 2)),
                Thickness = globalDiameter,
                ThicknessOnSelection = globalDiameter,
                Color = hpBarColor,
                ColorOnSelection = Brushes.Orange
            };
            innerPart.Shape.Fill = Brushes.Transparent;
            _shapes.Add(innerPart);
            _toolTip.AddValue(LocalizationProvider.Get("BarType"), Item.BarType.Name ?? string.Empty, string.Empty);

            if(Item.Folding != null)
            {
                _toolTip.AddValue(LocalizationProvider.Get("Mandrel"), Item.Folding.Name ?? string.Empty, string.Empty);
            }

            // Both branches format the values the same way through the unit system. They differ
            // only in the unit label appended to each tooltip line.
            if (_hasEnumSystem.UnitSystem == EnumUnitSystem.Metric)
            {
                _toolTip.AddValue(LocalizationProvider.Get("Width"), DataFormater.DataFormater.Formater<Length>(Item.GetAxialWidth(), EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem), "m");
                // The available section shown is twice the nominal section of one bar.
                _toolTip.AddValue(LocalizationProvider.Get("AvailableSection"), DataFormater.DataFormater.Formater<Area>(Item.BarType.NominalSection * 2, EnumDataFormat.SquareCentimeterArea).Get(_hasEnumSystem.UnitSystem), "cm²");
            }
            else
            {
                _toolTip.AddValue(LocalizationProvider.Get("Width"), DataFormater.DataFormater.Formater<Length>(Item.GetAxialWidth(), EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem), "ft");
                _toolTip.AddValue(LocalizationProvider.Get("AvailableSection"), DataFormater.DataFormater.Formater<Area>(Item.BarType.NominalSection * 2, EnumDataFormat.SquareCentimeterArea).Get(_hasEnumSystem.UnitSystem), "in²");
            }
        }
    }
}
