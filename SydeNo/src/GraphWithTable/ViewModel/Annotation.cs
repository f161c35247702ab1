/*
 * Plain data holder for one graph annotation: its text, tooltip, anchor position, colors and text
 * alignment. Vertical alignment defaults to centered, and every other property starts at its type
 * default.
 */
using System.Windows;
using System.Windows.Media;

namespace SydeNo.GraphWithTable.ViewModel
{
    public class Annotation : IAnnotation
    {
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public Color Color { get; set; }
        public HorizontalAlignment TextHorizontalAlignment { get; set; }
        public VerticalAlignment TextVerticalAlignment { get; set; } = VerticalAlignment.Center;
        public Color Fill { get; set; }
    }
}
