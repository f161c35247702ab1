/*
 * Holds a point as a level length and an angle.
 */
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.UlsFlexural
{
    public class PolarPoint
    {
        public Length Level { get; set; }
        public Angle Angle { get; set; }
    }
}
