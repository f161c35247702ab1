/*
 * Gives the base GroupGenerator the vertical range of one rectangular transversal zone and draws
 * every group position in light gray, whatever the bar.
 */
using ScageBusinessLibrary.Shared;
using System.Windows.Media;
using SydeNo.InteractiveDrawing.Utils;
using UnitsNet;
using Module2 = ScageBusinessLibrary.Module2;

namespace Providers.DrawingService
{
    internal class TransversalZoneGroupGenerator : GroupGenerator
    {
        private readonly Module2::IRectangularTransversalZone _zone;
        internal TransversalZoneGroupGenerator(Module2::IBarGroupPosition position, Module2::IRectangularCage cage, Module2::IRectangularTransversalZone zone, EnumSide side, IScalingParameters scale, int groupNumber) : base(position, cage, side, scale, groupNumber)
        {
            _zone = zone;
        }

        protected override SolidColorBrush GetPositionColor(Module2::IRectangularLongitudinalBar bar)
        {
            return Brushes.LightGray;
        }

        protected override Length GetUpperLevel()
        {
            return _zone.Ztop;
        }

        protected override Length GetLowerLevel()
        {
            // The lower level is the top minus the zone height; for example, a top of 3 m and a
            // height of 0.5 m give 2.5 m.
            return _zone.Ztop - _zone.GetHeight();
        }
    }
}
