/*
 * Carries the resultant axial force N and bending moment M of one material.
 */
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    public class MaterialResistantEfforts
    {
        public Force N { get; set;}

        public Torque M { get; set;}
    }


}
