/*
 * Specialises the longitudinal bar group generation for one cage element. The element's own levels
 * bound which bars are looked up. Each bar is coloured by how it relates to the element: the
 * element's own bars get the selected colour, bars from an element with a higher top level are
 * gray, and all others are light gray.
 */
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Shared;
using System.Windows.Media;
using SydeNo.InteractiveDrawing.Utils;
using UnitsNet;
using CommonServiceLocator;

namespace Providers.DrawingService
{
    internal class ElementGroupGenerator : GroupGenerator
    {
        private readonly IRectangularCageElement _currentElement;

        internal ElementGroupGenerator(IBarGroupPosition position, IRectangularCage cage, IRectangularCageElement currentElement, EnumSide side, IScalingParameters scale, int groupNumber)
            : base(position, cage, side, scale, groupNumber)
        {
            _currentElement = currentElement;
        }

        /// <summary>
        /// The brushes returned here decide which of GroupGenerator's three layers a bar lands in.
        /// Light gray is placed first, gray second and the selected colour last.
        /// </summary>
        protected override SolidColorBrush GetPositionColor(IRectangularLongitudinalBar bar)
        {
            SolidColorBrush color = Brushes.LightGray;

            // Membership is checked before height, so a bar belonging to the element is
            // highlighted even if its parent element sits higher.
            if (_currentElement.GetLongitudinalBarItems().Contains(bar))
            {
                color = ConstantsDrawing.SelectedColor;
            }
            else if (bar.ParentCageElement.Ztop > _currentElement.Ztop)
            {
                color = Brushes.Gray;
            }
            return color;
        }

        protected override Length GetUpperLevel()
        {
            return _currentElement.GetUpperLevel();
        }

        protected override Length GetLowerLevel()
        {
            return _currentElement.GetLowerLevel();
        }
    }
}
