/*
 * Output of the flexural calculation: one result per generated strain diagram, in generation
 * order, plus the neutral axis of the applied torsor.
 */
using ScageBusinessLibrary.Wall;
using System.Collections.Generic;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.UlsFlexural
{
    public class CircularUlsFlexuralResults
    {
        public List<CircularUlsFlexuralResultsPerStrainDiagram> ResultsPerStrainDiagram { get; set; }
        public NeutralAxis NeutralAxis { get; set; }
    }
}
