/*
 * Group generator for a section cut at one fixed level. Its upper and lower levels are both that
 * level, and every bar position is given the selected color without looking at which bar it is.
 */
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Shared;
using System.Windows.Media;
using SydeNo.InteractiveDrawing.Utils;
using UnitsNet;

namespace Providers.DrawingService
{
    internal class LevelBarGroupGenerator : GroupGenerator
    {
        private readonly Length _level;

        internal LevelBarGroupGenerator(IBarGroupPosition position, IRectangularCage cage, Length level, EnumSide side, IScalingParameters scale, int groupNumber) : base(position, cage, side, scale, groupNumber)
        {
            _level = level;
        }

        protected override SolidColorBrush GetPositionColor(IRectangularLongitudinalBar bar)
        {
            return ConstantsDrawing.SelectedColor;
        }

        /// <summary>
        /// Both bounds return _level, so the level range shrinks to a single height.
        /// </summary>
        protected override Length GetUpperLevel()
        {
            return _level;
        }

        protected override Length GetLowerLevel()
        {
            return _level;
        }
    }
}
