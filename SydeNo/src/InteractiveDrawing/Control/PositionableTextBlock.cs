/*
 * TextBlock that carries its own canvas X and Y and an always-show flag. Its font comes from a
 * style based on the block's current style.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SydeNo.InteractiveDrawing.Control
{
    public class PositionableTextBlock : TextBlock
    {
        public bool IsBoldOnMouseOver { get; set; } = true;

        public PositionableTextBlock(double sizeRatio, double fontSize)
            : base()
        {
            var style = new Style(typeof(TextBlock), this.Style);
            // The ratio applies only when it is positive and not NaN. For example, fontSize 10
            // with ratio 1.5 gives 15, while ratio 0 keeps 10.
            style.Setters.Add(new Setter { Property = FontSizeProperty, Value = (!double.IsNaN(sizeRatio) && sizeRatio > 0.0 ? (fontSize * sizeRatio) : fontSize) });
            style.Setters.Add(new Setter { Property = FontFamilyProperty, Value = new FontFamily("Arial") });
            this.Style = style;

        }

        public double X { get; set; }
        public double Y { get; set; }

        public bool AlwaysShowOnDrawing { get; set; }
    }
}
