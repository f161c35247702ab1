/*
 * Carries the per-face values produced by
 * RectangularCompoundBendingStatusAnalysisOnOneSide.GetResults, which the status analysis reads to
 * classify each face.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;
using static ScageBusinessLibrary.Loads.EnumBendingSign;
using static ScageBusinessLibrary.Shared.EnumSlsUls;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.StatusAnalysis
{
    public class RectangularCompoundBendingStatusAnalysisResults : IRectangularCompoundBendingStatusAnalysisResults
    {
        /// <summary>
        /// Positive means compression and negative means tension in the status tests.
        /// </summary>
        public Force AxialLoad { get; internal set; }
        public Torque BendingFromCentreOfGravity { get; internal set; }
        public Torque BendingFromTensionSteel { get; internal set; }
        /// <summary>
        /// Zero when the axial load is zero.
        /// </summary>
        public Length EccentricityFromCentreOfGravity { get; internal set; }
        public Length EccentricityFromTensionSteel { get; internal set; }
        public Pressure ConcreteTopStress { get; internal set; }
        public Pressure ConcreteBottomStress { get; internal set; }
    }
}
