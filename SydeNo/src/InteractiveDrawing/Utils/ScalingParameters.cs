/*
 * Holds the canvas size and the data extents, and derives the scale factor and the centering
 * margins from them. A NaN extent leaves that axis unconstrained.
 */
using System;

namespace SydeNo.InteractiveDrawing.Utils
{
    public class ScalingParameters : IScalingParameters
    {
        private const double defaultXMargin = 5;

        private const double defaultYMargin = 5;

        public double ComplementaryXMargin { get; set; }

        /// <summary>
        /// With XScale set, the margin centers the scaled width. Canvas 200, XScale 50 and Scale 3
        /// give (200 - 150) / 2 = 25, plus ComplementaryXMargin. A NaN XScale falls back to 5.
        /// </summary>
        public double Xmargin => Double.IsNaN(XScale) ? defaultXMargin + ComplementaryXMargin : (CanvasWidth - XScale * Scale) / 2 + ComplementaryXMargin;

        public double ComplementaryYMargin { get; set; }

        public double Ymargin => Double.IsNaN(YScale) ? defaultYMargin + ComplementaryYMargin : (CanvasHeight - YScale * Scale) / 2 + ComplementaryYMargin;

        public double XScale { get; set; }
        
        public double YScale { get; set; }
        
        public double Scale
        {
            get
            {
                if (!(Double.IsNaN(XScale) || Double.IsNaN(YScale)))
                {
                    // Picks the tighter axis. A 200 by 100 canvas with extents 50 and 20 gives
                    // min(4, 5) = 4, minus ScalingMargin.
                    return Math.Min(CanvasWidth / XScale, CanvasHeight / YScale) - ScalingMargin;
                }
                else if (Double.IsNaN(XScale))
                {
                    return CanvasHeight / YScale - ScalingMargin;
                }
                else if (Double.IsNaN(YScale))
                {
                    return CanvasWidth / XScale - ScalingMargin;
                }
                else throw new InvalidOperationException("Impossible to scale the drawing");
            }
        }
        
       
        
        public double CanvasWidth { get; set; }
        
        public double CanvasHeight { get; set; }
        
        public double ScalingMargin { get; set; }
    }
}
