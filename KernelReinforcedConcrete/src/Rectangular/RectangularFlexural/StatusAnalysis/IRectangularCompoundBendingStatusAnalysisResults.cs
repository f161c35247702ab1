/*
 * A read-only contract for compound-bending status results. It gives the axial load, the bending
 * moment and eccentricity about both the centre of gravity and the tension steel, and the top and
 * bottom concrete stresses, all through getters.
 */
using ScageBusinessLibrary.Wall;
using ScageBusinessLibrary.KernelInputs;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.SimpleBending;
using KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural;
using UnitsNet;


namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.StatusAnalysis;

public interface IRectangularCompoundBendingStatusAnalysisResults
{
    Force AxialLoad { get; }
    Torque BendingFromCentreOfGravity { get; }
    Torque BendingFromTensionSteel { get; }
    Length EccentricityFromCentreOfGravity { get; }
    Length EccentricityFromTensionSteel { get; }
    Pressure ConcreteTopStress { get; }
    Pressure ConcreteBottomStress { get; }
}
