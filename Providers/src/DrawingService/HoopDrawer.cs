/*
 * Draws one hoop as three rounded rectangles that share the same outline. The first is stroked at
 * the bar's overall diameter, the second at its nominal diameter and the third is a thin red axis
 * line. The first two switch to red tones when the hoop fails folding validation. The tooltip,
 * created in the constructor, is filled during Draw with the bar type, the mandrel name, the axial
 * width and height, and the available section. Its units follow the project's unit system.
 */
using Providers.DataFormater;
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary.SharedCage;
using System.Windows;
using System.Windows.Media;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.InteractiveDrawing.ViewModel;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;

namespace Providers.DrawingService
{
    class HoopDrawer : DrawingObject<ScageBusinessLibrary.Module2.IHoop>
    {
        /// <summary>
        /// Gives the unit system used both for validation and for choosing tooltip units.
        /// </summary>
        private IHasEnumSystem _hasEnumSystem;
        internal HoopDrawer(ScageBusinessLibrary.Module2.IHoop item, IScalingParameters scale, IHasEnumSystem hasEnumSystem) : base(item, scale)
        {
            _toolTip = new DrawingToolTip(LocalizationProvider.Get("Hoop"));
            _hasEnumSystem = hasEnumSystem;
        }

        protected override void Draw()
        {
            var inCageColor = Brushes.LightGray;
            var externalColor = Brushes.DimGray;
            // The hoop is validated as a foldable steel bar with hoop folding, and a failure
            // switches both colors from greys to OrangeRed and Red.
            if (!new ValidatableFoldableSteelBar<ScageBusinessLibrary.Module2.IHoopFolding>(Item, _hasEnumSystem).Validate())
            {
                inCageColor = Brushes.OrangeRed;
                externalColor = Brushes.Red;
            }

            // Half the mandrel value serves both as the corner radius and as a horizontal offset;
            // with no folding the whole expression is null, so the corners are sharp and there is
            // no offset.
            var mandrel = Item.Folding?.Mandrel.Centimeters / 2 ?? 0;
            // A missing bar type falls back to a 1 cm diameter for both the overall and the
            // nominal stroke.
            var diametre = Item.BarType?.OverallDiameter.Centimeters ?? 1;
            var diametreNominal = Item.BarType?.NominalDiameter.Centimeters ?? 1;

            // The start position is shifted left by the mandrel half and half the bar; for example
            // a start of 5 cm, a mandrel of 4 cm and a diameter of 1.2 cm give 5 - 2 - 0.6 = 2.4.
            double left = (Item.StartPosition?.LeftPosition.Centimeters ?? 0) - mandrel - (diametre / 2);
            double top = 0 - (diametre / 2);
            double width = Item.GetAxialWidth().Centimeters;
            double height = Item.GetAxialHeight().Centimeters;

            ReactivePath path = new ReactivePath()
            {
                Geometry = new RectangleGeometry(
                            new Rect(new Point(left, top), new Point(left + width, top + height)),
                            mandrel,
                            mandrel),
                Thickness = diametre,
                ThicknessOnSelection = diametre,
                Color = inCageColor,
                ColorOnSelection = Brushes.Orange
            };
            // A transparent fill leaves only the stroke visible.
            path.Shape.Fill = Brushes.Transparent;
            _shapes.Add(path);

            // Same rectangle, stroked at the thinner nominal diameter and added after the first,
            // so it sits inside the wider overall-diameter band.
            path = new ReactivePath()
            {
                Geometry = new RectangleGeometry(
                            new Rect(new Point(left, top), new Point(left + width, top + height)),
                            mandrel,
                            mandrel),
                Thickness = diametreNominal,
                ThicknessOnSelection = diametreNominal,
                Color = externalColor,
                ColorOnSelection = Brushes.Orange
            };
            path.Shape.Fill = Brushes.Transparent;
            _shapes.Add(path);

            // The axis line stays red at 0.1 thickness whether or not validation failed or the
            // hoop is selected.
            path = new ReactivePath()
            {
                Geometry = new RectangleGeometry(
                            new Rect(new Point(left, top), new Point(left + width, top + height)),
                            mandrel,
                            mandrel),
                Thickness = 0.1,
                ThicknessOnSelection = 0.1,
                Color = Brushes.Red,
                ColorOnSelection = Brushes.Red
            };
            path.Shape.Fill = Brushes.Transparent;
            _shapes.Add(path);

            _toolTip.AddValue(LocalizationProvider.Get("BarType"), Item.BarType.Name ?? "", "");
            if (Item.Folding != null)
            {
                _toolTip.AddValue(LocalizationProvider.Get("Mandrel"), Item.Folding.Name ?? "", "");
            }
            // Both branches use the same formatter calls and pass the unit system to Get; only the
            // unit label differs, m and cm² for metric and ft and in² otherwise.
            if (_hasEnumSystem.UnitSystem == EnumUnitSystem.Metric)
            {
                _toolTip.AddValue(LocalizationProvider.Get("Width"), DataFormater.DataFormater.Formater(Item.GetAxialWidth(), EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, ""), "m");
                _toolTip.AddValue(LocalizationProvider.Get("Height"), DataFormater.DataFormater.Formater(Item.GetAxialHeight(), EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, ""), "m");
                // The available section is twice the bar type's nominal section.
                _toolTip.AddValue(LocalizationProvider.Get("AvailableSection"), DataFormater.DataFormater.Formater(2 * Item.BarType.NominalSection, EnumDataFormat.SquareCentimeterArea).Get(_hasEnumSystem.UnitSystem, "").ToString(), "cm²");
            }
            else
            {
                _toolTip.AddValue(LocalizationProvider.Get("Width"), DataFormater.DataFormater.Formater(Item.GetAxialWidth(), EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, ""), "ft");
                _toolTip.AddValue(LocalizationProvider.Get("Height"), DataFormater.DataFormater.Formater(Item.GetAxialHeight(), EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, ""), "ft");
                _toolTip.AddValue(LocalizationProvider.Get("AvailableSection"), DataFormater.DataFormater.Formater(2 * Item.BarType.NominalSection, EnumDataFormat.SquareCentimeterArea).Get(_hasEnumSystem.UnitSystem, "").ToString(), "in²");
            }
        }
    }
}
