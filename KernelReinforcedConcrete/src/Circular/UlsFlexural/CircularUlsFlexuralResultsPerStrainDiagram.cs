/*
 * Groups the concrete stress diagram and the steel contribution for one strain diagram of a
 * circular section, and sums them into the section's axial force and bending moment.
 */
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.UlsFlexural
{
    public class CircularUlsFlexuralResultsPerStrainDiagram
    {
        public StrainDiagram StrainDiagram { get; set; }
        public ConcreteStressDiagram ConcreteStressDiagram { get; set; }
        public SteelContributionResults SteelContributionResults { get; set; }

        /// <summary>
        /// Needs ConcreteStressDiagram and SteelContributionResults to be set; if either is null,
        /// the call throws.
        /// </summary>
        public Force GetN() => ConcreteStressDiagram.Nc + SteelContributionResults.Ns;
        public Torque GetM()
        {
            Torque M = ConcreteStressDiagram.Mc + SteelContributionResults.Ms;
            // Only the moment changes sign for an inverted strain diagram; GetN returns the axial
            // force as summed.
            if (StrainDiagram.IsInversed) M *= -1;
            return M;
        }
    }
}
