using UnitsNet;

namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    /// <summary>
    /// A point of a linear stress diagram: a level measured from the section centre and the stress
    /// there.
    /// </summary>
    public class StressPoint
    {
        public Length Level { get; set; }

        public Pressure Stress { get; set; }
    }
}
