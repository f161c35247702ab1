/*
 * Input for designing one rectangular section. It holds partial factor sets keyed by any enum
 * value, the section, the design materials and a MuLuGraphicsRequested flag. Only the design
 * parameters are settable.
 */
using System;

using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary.KernelInputs
{
    public interface IDesignRectangularSectionInput
    {
        System.Collections.Generic.IDictionary<Enum, IPartialFactorSet> PartialFactorsGetter { get; }
        IRectangularSectionGeometry RectangularSection { get; }
        IDesignMaterials DesignMaterials { get; }
        bool MuLuGraphicsRequested { get; }
        IRectangularDesignParameters DesignParameters { get; set; }
    }
}
