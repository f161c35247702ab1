using UnitsNet;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Uls.Flexural.MuAnalysis;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.FullyOnTension
{
    /// <summary>
    /// Defines the results of the calculations for a section that is fully on traction
    /// </summary>
    public class RectangularCompoundBendingFullyOnTensionResults : SectionResults, IRectangularCompoundBendingFullyOnTensionResults
    {
        /// <summary>
        /// Axial load in the section
        /// </summary>
        public Force AxialLoad { get; set; }

        /// <summary>
        /// Eccentricity of the axial load from the steel As1 axis
        /// </summary>
        public Length EccentricityAs1 { get; set; }

        /// <summary>
        /// Eccentricity of the axial load from the steel As2 axis
        /// </summary>
        public Length EccentricityAs2 { get; set; }

        /// <summary>
        /// Steel area As1 needed
        /// </summary>
        public Area As1 { get; set; }

        /// <summary>
        /// Steel area As2 needed
        /// </summary>
        public Area As2 { get; set; }

        /// <summary>
        /// As1 stress
        /// </summary>
        public Pressure SigmaS1 { get; set; }

        /// <summary>
        /// As2 stress
        /// </summary>
        public Pressure SigmaS2 { get; set; }
        /// <summary>
        /// Steel strains; only set for ULS combinations.
        /// </summary>
        public double EpsilonS1 { get; set; }
        public double EpsilonS2 { get; set; }
    }
}
