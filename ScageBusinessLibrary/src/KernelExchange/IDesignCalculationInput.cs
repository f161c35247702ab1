/*
 * Input for a rectangular design calculation: a default-calculation flag, the wall material, the
 * rectangular geometry, a list of design parameters and an envelope, all settable.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary.KernelExchange
{
    public interface IDesignCalculationInput
    {
        bool DefaultCalculation { get; set; }

        IWallMaterial WallMaterial { get; set; }

        IRectangularSectionGeometry Geometry { get; set; }

        List<IRectangularDesignParameters> DesignParameters { get; set; }

        IEnvelope Envelope { get; set; }
    }
}
