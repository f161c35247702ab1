/*
 * Group generator that highlights one longitudinal bar. Only that bar gets the selected color and
 * the others are light gray. The level range runs from the bar's Zbottom to its Ztop.
 */
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Shared;
using System.Windows.Media;
using SydeNo.InteractiveDrawing.Utils;
using UnitsNet;

namespace Providers.DrawingService
{
    internal class RectangularLongitudinalBarGroupGenerator : GroupGenerator
    {
        private readonly IRectangularLongitudinalBar _bar;

        internal RectangularLongitudinalBarGroupGenerator(IBarGroupPosition position, IRectangularCage cage, IRectangularLongitudinalBar bar, EnumSide side, IScalingParameters scale, int groupNumber) : base(position, cage, side, scale, groupNumber)
        {
            _bar = bar;
        }

        protected override SolidColorBrush GetPositionColor(IRectangularLongitudinalBar bar)
        {
            // With interface-typed operands, == compares references, so only the exact bar
            // instance passed to the constructor is highlighted.
            return bar == _bar ? ConstantsDrawing.SelectedColor : Brushes.LightGray;
        }

        protected override Length GetUpperLevel()
        {
            return _bar.Ztop;
        }

        protected override Length GetLowerLevel()
        {
            return _bar.Zbottom;
        }

    }
}
