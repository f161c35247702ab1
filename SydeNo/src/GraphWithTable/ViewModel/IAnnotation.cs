/*
 * Describes an annotation on the graph: its text, tooltip and X/Y position, its colours, and how
 * its text is aligned.
 */
using System.Windows;
using System.Windows.Media;

namespace SydeNo.GraphWithTable.ViewModel
{
    public interface IAnnotation
    {
        string Text { get; set; }

        string ToolTip { get; set; }
        double X { get; set; }

        double Y { get; set; }

        Color Color { get; set; }

        HorizontalAlignment TextHorizontalAlignment { get; set; }
        VerticalAlignment TextVerticalAlignment { get; set; }

        Color Fill { get; set; }
    }
}
