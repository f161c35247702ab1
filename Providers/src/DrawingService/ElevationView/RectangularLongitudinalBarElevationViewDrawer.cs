/*
 * Draws one longitudinal bar group of a rectangular cage element in the elevation view as a thin
 * rectangle from its Ztop to its Zbottom. Beside it goes a Z dimension labelled with bar count,
 * type, length and Z range. Horizontal placement comes from the element's parity column, the bar's
 * side and its index among that side's bars, all passed in by ElevationViewDrawingService. Width
 * follows the global steel-bar diameter option, scaled to the canvas rather than drawn at real
 * size.
 */
using System.Windows;
using System.Windows.Media;
using CommonServiceLocator;
using Providers.DataFormater;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.InteractiveDrawing.ViewModel;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;

namespace Providers.DrawingService.ElevationView
{
    public class RectangularLongitudinalBarElevationViewDrawer : DrawingObject<IRectangularLongitudinalBar>
    {
        private readonly bool _isPair;
        private readonly IRectangularCageElement _element;
        private readonly int _position;
        private readonly int _nbBarTotal;
        private readonly double _zTopCage;
        private readonly IHasEnumSystem _hasEnumSystem;
        private readonly bool _isFirst;
        private readonly bool _isLast;

        /// <summary>
        /// Highlighted only when the bar is the selected longitudinal bar of its element and that
        /// element is the cage's selected element; otherwise grey.
        /// </summary>
        private Brush _color
        {
            get
            {
                if (Item == Item.ParentRectangularCageElement.CurrentLongitudinalBarSelected && Item.ParentCageElement == Item.ParentRectangularCage.CurrentElementSelected)
                {
                    return ConstantsDrawing.SelectedColor;
                }
                return Brushes.Gray;
            }
        }

        public RectangularLongitudinalBarElevationViewDrawer(IRectangularLongitudinalBar item, IRectangularCageElement element, IScalingParameters scale, IHasEnumSystem hasEnumSystem, int position, int nbBarTotal, double zTopCage, bool isPair, bool isFirst, bool isLast) : base(item, scale)
        {
            _element = element;
            _isPair = isPair;
            _position = position;
            _nbBarTotal = nbBarTotal;
            _zTopCage = zTopCage;
            _hasEnumSystem = hasEnumSystem;
            _isFirst = isFirst;
            _isLast = isLast;
            _toolTip = new DrawingToolTip(LocalizationProvider.Get("LongitudinalBars"));
        }
        protected override void Draw()
        {
            double diameter;
            if (ServiceLocator.Current.GetInstance<IOptionFile>().DiameterUsedForSteelBarRepresentation == EnumDiameterSteelBarRepresentation.OverallDiameter)
            {
                diameter = Item.BarType.OverallDiameter.Centimeters;
            }
            else
            {
                diameter = Item.BarType.NominalDiameter.Centimeters;
            }

            // Centimetres become a share of the canvas width. Example: 2 cm on a 1000-wide canvas
            // at scale 100 gives 2 × 1000 / 500 / 100 = 0.04 drawing units, a 250th of the visible
            // width 10.
            diameter *= _scale.CanvasWidth / 500 / _scale.Scale;

            // Bars of one side share one eighth of the visible width, spaced evenly by index and
            // offset by 10/Scale. Example: visible width 16 (W = 1600, S = 100), 4 bars and
            // position 2 give 16/8/4 × 2 + 0.1 = 1.1. An even-element Left bar then lands at 4 -
            // 1.1 = 2.9, and a Right bar at 1.1 + 6 = 7.1.
            double x = _scale.CanvasWidth / _scale.Scale / 8 / _nbBarTotal * _position;
            x += 10 / _scale.Scale;

            // Left is mirrored around 2/8 (even element) or 5/8 (odd element), so it grows
            // leftwards. Right is shifted to 3/8 or 6/8 and grows rightwards, which makes the two
            // sides face each other.
            if (Item.Side == EnumSide.Left && _isPair)
            {
                x = _scale.CanvasWidth / _scale.Scale / 8 * 2 - x;
            }
            if (Item.Side == EnumSide.Left && !_isPair)
            {
                x = _scale.CanvasWidth / _scale.Scale / 8 * 5 - x;
            }
            else if (Item.Side == EnumSide.Right && _isPair)
            {
                x += _scale.CanvasWidth / _scale.Scale / 8 * 3;
            }
            else if (Item.Side == EnumSide.Right && !_isPair)
            {
                x += _scale.CanvasWidth / _scale.Scale / 8 * 6;
            }

            double x2 = x;
            // The width extends away from the cage axis, so Left grows right from x and Right
            // grows left from x.
            if (Item.Side == EnumSide.Left)
            {
                x2 += diameter;
            }
            else
            {
                x2 -= diameter;
            }

            // Rect takes the two corners in either order, so the rectangle holds whichever way x2
            // moved. Its top edge is zTopCage - Ztop and its bottom edge zTopCage - Zbottom.
            ReactivePath path = new ReactivePath
            {
                Geometry = new RectangleGeometry(
                    new Rect(new Point(x, _zTopCage - Item.Ztop.Meters),
                        new Point(x2, _zTopCage - Item.Zbottom.Meters)), 0, 0),
                Thickness = 0.002 * _scale.CanvasWidth / _scale.Scale,
                Color = _color,
                ColorOnSelection = Brushes.Orange
            };

            _shapes.Add(path);

            // The label gives the number of bar items and the bar type name, then length and
            // top/bottom Z.
            string text = $"{Item.BarItems.Count} {Item.BarType.Name}   L = ";

            // Both branches format the same values with the current unit system and differ only in
            // the m or ft suffix.
            if (_hasEnumSystem.UnitSystem == EnumUnitSystem.Metric)
            {
                text += $"{DataFormater.DataFormater.Formater(Item.GetHeight(), EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "")} m, Z = {DataFormater.DataFormater.Formater(Item.Ztop, EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "")} m / {DataFormater.DataFormater.Formater(Item.Zbottom, EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "")} m";
            }
            else
            {
                text += $"{DataFormater.DataFormater.Formater(Item.GetHeight(), EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "")} ft, Z = {DataFormater.DataFormater.Formater(Item.Ztop, EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "")} ft / {DataFormater.DataFormater.Formater(Item.Zbottom, EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "")} ft";
            }


            // The first element's labels align Top, the last's Bottom, and the others Middle. A
            // lone element is both first and last; the first test keeps it centred, since the
            // isLast branch alone would give Bottom.
            TextVerticalAlignment textVerticalAlignment = TextVerticalAlignment.Middle;
            if (_isFirst && _isLast)
            {
                textVerticalAlignment = TextVerticalAlignment.Middle;
            }
            else if (_isLast)
            {
                textVerticalAlignment = TextVerticalAlignment.Bottom;
            }
            else if (_isFirst)
            {
                textVerticalAlignment = TextVerticalAlignment.Top;
            }

            // The dimension is placed on the bar edge nearest the canvas, so for Right it is
            // offset by the diameter.
            DrawDistanceOnZ(_zTopCage - Item.Ztop.Meters, _zTopCage - Item.Zbottom.Meters,
                Item.Side == EnumSide.Left ? x : x - diameter, text, false, 10, false, textVerticalAlignment);
        }
    }
}
