// Replaces gong-wpf-dragdrop's DropTargetAdorners and its two adorners: a frame around the target
// item (Highlight) and a line along the target item's top edge, where the dragged item goes (Insert).
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace GongSolutions.Wpf.DragDrop
{
    public static class DropTargetAdorners
    {
        public static Type Highlight => typeof(FrameAdorner);

        public static Type Insert => typeof(LineAdorner);
    }

    internal class FrameAdorner : Adorner
    {
        public FrameAdorner(UIElement adornedElement) : base(adornedElement)
        {
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(null, new Pen(SystemColors.HighlightBrush, 2), new Rect(AdornedElement.RenderSize));
        }
    }

    internal class LineAdorner : Adorner
    {
        public LineAdorner(UIElement adornedElement) : base(adornedElement)
        {
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawLine(new Pen(SystemColors.HighlightBrush, 2), new Point(0, 0), new Point(AdornedElement.RenderSize.Width, 0));
        }
    }
}
