/*
 * Holds the computed SLS stress diagram and, when requested, the limit stress diagram.
 */
namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    public class CircularSlsFlexuralSingleDiagramResults
    {
        public SlsStressDiagram SlsStressDiagram { get; set; }
        public SlsStressDiagram SlsStressLimitDiagram { get; set; }

    }

}
