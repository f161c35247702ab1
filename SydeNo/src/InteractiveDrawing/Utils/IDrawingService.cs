/*
 * Services that produce drawing objects for a canvas: callers give them a model with its context,
 * scaling parameters and unit system, plus a canvas size and scale object, and read the drawing
 * objects back.
 */
using System.Collections.Generic;
using SydeNo.ModelUtils;

namespace SydeNo.InteractiveDrawing.Utils
{
    public interface IDrawingService
    {
        ScaleDrawingObject ScaleDrawingObject { get; set; }
        IEnumerable<IDrawingObject> GetDrawingObjects();
        void SetCanvasSize(double width, double height);
    }

    public interface IDrawingService<in T, in TContext> : IDrawingService
    {
        void SetModel(T model, TContext context, IScalingParameters zoom, IHasEnumSystem hasEnumSystem);
    }
}
