/*
 * Holds one stress value at the top and one at the bottom of a section.
 */
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    public class MaterialStressTopBottomSet
    {
        public Pressure Top { get; set; }

        public Pressure Bottom { get; set; }
    }
}
