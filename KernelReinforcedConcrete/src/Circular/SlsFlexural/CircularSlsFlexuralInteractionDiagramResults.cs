/*
 * Holds the output of a circular-section SLS flexural interaction diagram: the list of stress
 * diagrams and the SLS interaction diagram.
 */
using ScageBusinessLibrary.Results.Circular;
using System.Collections.Generic;

namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    public class CircularSlsFlexuralInteractionDiagramResults
    {
        public List<SlsStressDiagram> SlsStressDiagramsItems { get; set; }
        public IInteractionDiagramSls SlsInteractionDiagram { get; set; }
    }
}
