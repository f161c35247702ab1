/*
 * Locates a point on the circle by its level Z and its polar angle.
 */
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    public class PointOnCircularSection 
    {
        public Length Z { get; set; }

        public Angle Angle { get; set; }
    }
}
