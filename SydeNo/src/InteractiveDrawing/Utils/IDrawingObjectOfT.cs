/*
 * Extends a drawing object with a typed Item that it carries.
 */
namespace SydeNo.InteractiveDrawing.Utils
{
    public interface IDrawingObject<T> : IDrawingObject
    {
        T Item { get; }
    }
}
