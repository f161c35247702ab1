/*
 * Describes something drawn on a canvas: a list of reactive path shapes and a list of positionable
 * text blocks, anchored at X and Y.
 */
using System.Collections.Generic;
using SydeNo.InteractiveDrawing.Control;
using SydeNo.InteractiveDrawing.ViewModel;

namespace SydeNo.InteractiveDrawing.Utils
{
    public interface IDrawingObject
    {
        List<ReactivePath> Shapes { get; }
        List<PositionableTextBlock> Texts { get; }
        double X { get; }
        double Y { get; }
    }
}
