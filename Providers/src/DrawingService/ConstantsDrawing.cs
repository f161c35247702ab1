/*
 * Shared brushes for the drawing: a selection colour parsed from a hex ARGB string, and colours
 * for longitudinal bars in normal, above, below and overlapping states.
 */
using System.Windows;
using System.Windows.Media;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.InteractiveDrawing.ViewModel;
using SydeNo.Localisation;

namespace Providers.DrawingService
{
    public static class ConstantsDrawing
    {
        #region Colors

        public static readonly SolidColorBrush SelectedColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF1B7E9E");
        public static readonly SolidColorBrush LongitudinalBarNormalColor = Brushes.LightGray;
        public static readonly SolidColorBrush LongitudinalBarAboveColor = Brushes.Gray;
        /// <summary>
        /// This is the same LightGray as the normal colour, so those two states look identical.
        /// </summary>
        public static readonly SolidColorBrush LongitudinalBarBelowColor = Brushes.LightGray;
        public static readonly SolidColorBrush LongitudinalBarOverlappingColor = Brushes.DarkGray;

        #endregion
    }
}
