/*
 * Serializable input bundle for designing a rectangular section: partial factor sets keyed by any
 * enum value, section geometry, materials, design parameters and the MuLuGraphicsRequested flag.
 * No member has a default, so every reference starts null until a caller sets it.
 */
using System;
using System.Collections.Generic;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;
namespace ScageBusinessLibrary.KernelInputs
    {
    /// <summary>IOC.IKernelInput IOC.IKernel input data interface</summary>
    [Serializable]
    public class DesignRectangularSectionInput : IDesignRectangularSectionInput
        {
        public DesignRectangularSectionInput()
            {

            }

        public IDictionary<Enum , IPartialFactorSet> PartialFactorsGetter { get; set; }

        public IRectangularSectionGeometry RectangularSection { get; set; }

        public IDesignMaterials DesignMaterials { get; set; }

        public bool MuLuGraphicsRequested { get; set; }

        public IRectangularDesignParameters DesignParameters { get; set; }
        }
    }
