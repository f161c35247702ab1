/*
 * Bundles what the ULS flexural calculation of a circular section reads: concrete and steel
 * designs, geometry, ULS situation, reinforcement layout, applied resultant torsor, and whether
 * inversed strain diagrams are also generated.
 */
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Wall;
using ScageBusinessLibrary.Loads;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.UlsFlexural
{
    public class CircularUlsFlexuralInput
    {
        public IConcreteDesign ConcreteDesign { get; set; }
        public ISteelDesign SteelDesign { get; set; }
        public CircularSection CircularSection { get; set; }
        public EnumUlsSituation UlsSituation { get; set; }
        public Shared.ICircularSteelReinforcementDescription SteelReinforcement { get; set; }
        public IAppliedTorsor UlsResultantTorsor { get; set; }
        /// <summary>
        /// When true, the inversed strain diagrams are generated too, and the interaction diagram
        /// files them in its negative sets.
        /// </summary>
        public bool IncludeInversedDiagrams { get; set; }
    }
}
