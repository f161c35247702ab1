/*
 * Holds the force Ns and moment Ms returned by the steel stress service.
 */
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.UlsFlexural
{
    public class SteelContributionResults
    {
        public Force Ns { get; set; }
        public Torque Ms { get; set; }
    }
}
