/*
 * Builds the elevation (Z) view of a circular cage. GetDrawingObjects walks the cage elements in
 * order and creates one drawer per longitudinal bar and one per transversal zone, plus
 * personalised-level drawers, all sharing the cage top Z. Each drawer turns a model Z into a
 * canvas y as cageTop minus Z, so y is zero at the cage top and grows downward. Horizontal
 * placement splits the canvas width into sixths, and elements alternate between two columns by the
 * parity of their index. In each column, bars are laid out leftward from the 2/6 or 5/6 mark, and
 * transversal levels are drawn as short ticks to the right of that mark.
 */
using System.Collections.Generic;
using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.SharedCage;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using System.Windows.Media;
using UnitsNet;
using Local = SydeNo.InteractiveDrawing.ViewModel;
using Scage = ScageBusinessLibrary.CircularCage;
using System.Linq;
using ScageBusinessLibrary.Module2;
using Providers.DataFormater;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using RectangleGeometry = System.Windows.Media.RectangleGeometry;

namespace Providers.DrawingService.ElevationView
{
    public class CircularElevationViewDrawingService : DrawingService<ICircularCage, IScageProject>
    {
        public override IEnumerable<IDrawingObject> GetDrawingObjects()
        {
            var items = new List<IDrawingObject>();

            var ztop = _model.GetZTop().Meters;

            // The Z scale runs from the cage bottom (top minus height) up to the cage top, in
            // metres.
            ScaleDrawingObject = new ScaleDrawingObject(new Scale("Z", ztop - _model.GetHeight().Meters, ztop), _scale, _hasEnumSystem);

            for(int i = 0; i < _model.CageElementItems.Count; i++)
            {
                var cageElem = _model.CageElementItems[i];
                var barItems = cageElem.GetLongitudinalBarItems();
                for (int j = 0; j < barItems.Count; j++)
                {
                    var bar = barItems[j];
                    // Element index parity picks the column (even goes left, odd goes right). j
                    // and the bar count spread the bars inside that column, and the first/last
                    // element flags later choose the dimension alignment.
                    items.Add(new CircularLongitudinalBarElevationViewDrawer(bar, cageElem, _scale, _hasEnumSystem, j, barItems.Count, ztop, i % 2 == 0, i == 0, i == _model.CageElementItems.Count - 1));

                }
                foreach (var zone in cageElem.GetTransversalZoneItems())
                {
                    items.Add(new CircularTransversalZoneElevationViewDrawer(zone, _scale, _hasEnumSystem, ztop, i % 2 == 0));
                }
                foreach (var personalizedLevel in _model.PersonnalizedLevels)
                {
                    items.Add(new PersonnalizdLevelDrawer(personalizedLevel, _scale, ztop, _model.SelectedPersonnalizedLevel.Equals(personalizedLevel)));
                }
            }
            return items;
        }
    }
    public class CircularLongitudinalBarElevationViewDrawer : DrawingObject<ICircularLongitudinalBar>
    {
        private readonly bool _isPair;
        private readonly ICircularCageElement _element;
        private readonly int _position;
        private readonly int _nbBarTotal;
        private readonly double _zTopCage;
        private readonly IHasEnumSystem _hasEnumSystem;
        private readonly bool _isFirst;
        private readonly bool _isLast;

        /// <summary>
        /// The bar is highlighted only when it is its element's selected bar and that element is
        /// the cage's selected element; otherwise it is gray.
        /// </summary>
        private Brush _color => Item == Item.ParentCircularCageElement.CurrentLongitudinalBarSelected &&
                Item.ParentCageElement == Item.ParentCircularCage.CurrentElementSelected
            ? ConstantsDrawing.SelectedColor
            : Brushes.Gray;


        public CircularLongitudinalBarElevationViewDrawer(ICircularLongitudinalBar item, ICircularCageElement element, IScalingParameters scale, IHasEnumSystem hasEnumSystem, int position, int nbBarTotal, double zTopCage, bool isPair, bool isFirst, bool isLast) : base(item, scale)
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
            // A bar with an undefined top or bottom Z produces no shape and no dimension.
            if (double.IsNaN(Item.Ztop.Meters) || double.IsNaN(Item.Zbottom.Meters))
            {
                return;
            }
            var o = CommonServiceLocator.ServiceLocator.Current.GetInstance<IOptionFile>();
            double barWidth = 0;
            // Counts bars per bar type name for the tooltip; a repeated name increments its count
            // instead of adding a second entry.
            IDictionary<string, int> barTypes = new Dictionary<string, int>();
            foreach (var barItem in this.Item.BarItems)
            {
                // The option file decides whether the overall or the nominal diameter (in cm)
                // feeds the drawn width.
                if (o.DiameterUsedForSteelBarRepresentation == EnumDiameterSteelBarRepresentation.OverallDiameter)
                {
                    barWidth += barItem.BarType.OverallDiameter.Centimeters;
                }
                else
                {
                    barWidth += barItem.BarType.NominalDiameter.Centimeters;
                }

                if (!barTypes.ContainsKey(barItem.BarType.Name))
                {
                    barTypes.Add(barItem.BarType.Name, 1);
                }
                else
                {
                    barTypes[barItem.BarType.Name]++;
                }
            }

            // Averages the diameters in cm, then scales them so 1 cm maps to 1/500 of the canvas
            // width, in model units. For example, an average of 2 cm on a 1000-wide canvas at
            // scale 1 gives 2 * 1000 / 500 = 4.
            barWidth = barWidth / this.Item.BarItems.Count * _scale.CanvasWidth / 500 / _scale.Scale;
            // One sixth of the canvas width is shared among the bars, plus a fixed margin of 10
            // divided by scale. Example: width 600, scale 1, 4 bars, position 1 gives 100 / 4 * 1
            // + 10 = 35.
            var posX = _scale.CanvasWidth / _scale.Scale / 6 / _nbBarTotal * _position + 10 / _scale.Scale;
            // The offset is taken leftward from the 2/6 mark for even elements and from the 5/6
            // mark for odd ones, so bar 0 sits nearest the mark. Continuing the example: 200 - 35
            // = 165, or 500 - 35 = 465.
            if (_isPair)
            {
                posX = _scale.CanvasWidth / _scale.Scale / 6 * 2 - posX;
            }
            else
            {
                posX = _scale.CanvasWidth / _scale.Scale / 6 * 5 - posX;
            }
            var reactivePath = new Local::ReactivePath()
            {
                // The rectangle extends leftward from posX by barWidth and spans vertically from
                // the bar's top to its bottom in cage-top-relative y.
                Geometry =  new System.Windows.Media.RectangleGeometry(new Rect(new Point(posX, _zTopCage - Item.Ztop.Meters), new Point(posX - barWidth, _zTopCage - Item.Zbottom.Meters)),0,0),
                Thickness = 2 * 0.001 * _scale.CanvasWidth / _scale.Scale,
                Color = _color,
                ColorOnSelection = Brushes.Orange
            };

            _shapes.Add(reactivePath);
            var barDetailsTooltip = "";
            int cpt = 0;
            // Builds "count name" parts joined by " + ", for example "2 A + 1 B". cpt suppresses
            // the separator after the last entry.
            foreach (var barType in barTypes)
            {
                barDetailsTooltip += $"{barType.Value} {barType.Key}";
                if (cpt < barTypes.Count - 1)
                {
                    barDetailsTooltip += " + ";
                }

                cpt++;
            }
            barDetailsTooltip+= " ";
            // Appends the length and the top/bottom Z, all passed through the MeterLength
            // formatter for the current unit system. The two branches differ only in the unit
            // label.
            if (_hasEnumSystem.UnitSystem == EnumUnitSystem.Metric)
                barDetailsTooltip += $"L = {DataFormater.DataFormater.Formater(Item.GetHeight(), EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "")} m, Z = {DataFormater.DataFormater.Formater(Item.Ztop, EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "")} m / {DataFormater.DataFormater.Formater(Item.Zbottom, EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "")} m";
            else
                barDetailsTooltip += $"L = {DataFormater.DataFormater.Formater(Item.GetHeight(), EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "")} ft, Z = {DataFormater.DataFormater.Formater(Item.Ztop, EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "")} ft / {DataFormater.DataFormater.Formater(Item.Zbottom, EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "")} ft";

            // The alignment is Middle when the element is both first and last or neither, Bottom
            // when it is only the last, and Top when it is only the first.
            var areVLinesFull = TextVerticalAlignment.Middle;
            if (_isFirst && _isLast)
            {
                areVLinesFull = TextVerticalAlignment.Middle;
            }
            else if (_isLast)
            {
                areVLinesFull = TextVerticalAlignment.Bottom;
            }
            else if (_isFirst)
            {
                areVLinesFull = TextVerticalAlignment.Top;
            }

            // Dimensions the bar from its top to its bottom at posX, labelled with the bar-type
            // and length text built above.
            DrawDistanceOnZ(_zTopCage - Item.Ztop.Meters, _zTopCage - Item.Zbottom.Meters, posX, barDetailsTooltip,
                false, 10, false, areVLinesFull);

        }
    }
    public class CircularTransversalZoneElevationViewDrawer : DrawingObject<ICircularTransversalZone>
    {
        private readonly bool _isPair;
        private readonly double _zTopCage;
        private readonly IHasEnumSystem _hasEnumSystem;

        /// <summary>
        /// Selected only when this zone is its element's selected zone and that element is the
        /// cage's selected element.
        /// </summary>
        private bool _isSelected => Item == Item.ParentCircularCageElement.CurrentTransversalZoneSelected &&
                               Item.ParentCageElement == Item.ParentCircularCage.CurrentElementSelected;

        private Brush _color => _isSelected
            ? ConstantsDrawing.SelectedColor
            : Brushes.Gray;

        public CircularTransversalZoneElevationViewDrawer(ICircularTransversalZone item, IScalingParameters scale, IHasEnumSystem hasEnumSystem, double zTopCage, bool isPair) : base(item, scale)
        {
            _zTopCage = zTopCage;
            _isPair = isPair;
            _hasEnumSystem = hasEnumSystem;
            _toolTip = new DrawingToolTip(LocalizationProvider.Get("TransversalZones"));
        }

        protected override void Draw()
        {
            // The base x is one sixth, plus two sixths for even elements (3/6) or five sixths for
            // odd ones (6/6, the right edge).
            var posX = _scale.CanvasWidth / _scale.Scale / 6;

            if (_isPair)
            {
                posX += _scale.CanvasWidth / _scale.Scale / 6 * 2;
            }
            else
            {
                posX += _scale.CanvasWidth / _scale.Scale / 6 * 5;
            }


            // Ticks run from 0.75 down to 0.25 of a sixth left of the base. With a sixth of 100
            // and an even element, that is x = 225 to 275, just right of the bars' 2/6 mark.
            var minDisplayPosX = posX - _scale.CanvasWidth / _scale.Scale / 6 * 0.75;
            posX -= _scale.CanvasWidth / _scale.Scale / 6 * 0.25;

            var transversalLevels = Item.GetTransversalLevels();
            // A zone with no transversal levels draws nothing.
            if (transversalLevels.Count == 0)
            {
                return;
            }

            for (int i = 0; i < transversalLevels.Count; i++)
            {
                var level = transversalLevels[i];
                // Flags the first and last levels; a single level is flagged once, as first. When
                // the zone is not selected, flagged levels are black and the rest gray; when it is
                // selected, every level uses the selected colour.
                var isFirstOrLast = i == 0 || transversalLevels.Count != 1 && i == transversalLevels.Count - 1;
                var color = !_isSelected && isFirstOrLast ? Brushes.Black : _color;
                var reactivePath = new Local::ReactivePath()
                {
                    Geometry = new System.Windows.Media.LineGeometry(new Point(posX, _zTopCage - level.Meters), new Point(minDisplayPosX, _zTopCage - level.Meters)),
                    Thickness = 2 * 0.001 * _scale.CanvasWidth / _scale.Scale,
                    Color = color,
                    ColorOnSelection = Brushes.Orange
                };
                _shapes.Add(reactivePath);
            }

            // The dimension needs at least two levels and is measured from the first to the last
            // level at the ticks' left end. Its label is the level count times the spacing, for
            // example 5 levels at 0.2 m reads "5 x 0.2 m".
            if (transversalLevels.Count > 1)
            {
                string distanceDescription;
                if (_hasEnumSystem.UnitSystem == EnumUnitSystem.Metric)
                {
                    distanceDescription = $"{transversalLevels.Count} x {Item.Spacing.Meters} m";
                }
                else
                {
                    distanceDescription = $"{transversalLevels.Count} x {Item.Spacing.Feet} ft";

                }

                DrawDistanceOnZ(_zTopCage - transversalLevels[0].Meters,
                    _zTopCage - transversalLevels[transversalLevels.Count - 1].Meters, minDisplayPosX,
                    distanceDescription, false, 10, false, TextVerticalAlignment.Middle);
            }
        }
    }
}
