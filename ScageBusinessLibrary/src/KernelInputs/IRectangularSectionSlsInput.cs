/*
 * Exposes read-only the steel sections set, design parameters, section geometry, concrete design,
 * steel design and bending sign that make up a rectangular section SLS input.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary.KernelInputs;

public interface IRectangularSectionSlsInput
{
    ISteelSectionsSet SteelSectionsSet { get; }
    IRectangularDesignParameters DesignParameters { get; }
    IRectangularSectionGeometry RectangularSection { get; }
    IConcreteDesign ConcreteDesign { get; }
    ISteelDesign SteelDesign { get; }
    EnumBendingSign BendingSign { get; }
}
