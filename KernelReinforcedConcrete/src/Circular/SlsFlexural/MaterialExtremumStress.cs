/*
 * Pairs the stress extremum sets of the concrete and of the steel.
 */
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    public class MaterialExtremumStress
    {
        public MaterialStressExtremumSet Concrete { get; set;}

        public MaterialStressExtremumSet Steel { get; set; }
    }
}
