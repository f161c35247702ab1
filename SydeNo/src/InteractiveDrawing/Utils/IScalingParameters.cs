/*
 * Scaling parameters for drawing on a canvas: its width and height, an overall scale, separate X
 * and Y scales, and read-only margins, each paired with a settable complementary margin.
 */
namespace SydeNo.InteractiveDrawing.Utils
{
    public interface IScalingParameters
    {
        double Xmargin { get; }
        double ComplementaryXMargin { get; set; }
        double Ymargin { get; }
        double ComplementaryYMargin { get; set; }
        double Scale { get; }
        double CanvasWidth { get; set; }
        double CanvasHeight { get; set; }
        double XScale { get; set; }
        double YScale { get; set; }

        double ScalingMargin { get; set; }
    }
}
