/*
 * Bundles the material, the circular geometry and the design parameters that one circular section
 * design calculation reads.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary.KernelExchange
{
    public class CircularDesignCalculationInput : ICircularDesignCalculationInput
    {
        public IWallMaterial WallMaterial { get; set; }
        public ICircularSectionGeometry Geometry { get; set; }
        public ICircularDesignParameters CircularDesignParameter { get; set; }
    }
}
