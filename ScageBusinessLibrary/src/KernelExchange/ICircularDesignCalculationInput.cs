/*
 * Input for a circular design calculation: the wall material, the circular section geometry and
 * one set of circular design parameters, all settable.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary.KernelExchange
{
    public interface ICircularDesignCalculationInput
    {
        IWallMaterial WallMaterial { get; set; }

        ICircularSectionGeometry Geometry { get; set; }

        ICircularDesignParameters CircularDesignParameter { get; set; }
    }
}
