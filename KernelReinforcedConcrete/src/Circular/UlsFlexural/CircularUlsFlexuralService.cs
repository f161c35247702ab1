/*
 * Runs the ULS flexural calculation of a circular section. It generates the strain diagrams of all
 * regions, plus the inversed set when asked, and builds the neutral axis once from the applied
 * torsor. For each diagram it then asks the concrete service for the stress diagram and the steel
 * service for the steel force and moment. Results keep the order of the generated diagrams and are
 * returned with the neutral axis, which the interaction diagram generator does not read.
 */
using ScageBusinessLibrary.Results.Circular;
using System.Collections.Generic;

namespace KernelReinforcedConcrete.Circular.UlsFlexural
{
    public class CircularUlsFlexuralService
    {
        public CircularUlsFlexuralResults GetCircularUlsFlexuralResults(CircularUlsFlexuralInput input)
        {
            IAppliedTorsor resultantTorsor = input.UlsResultantTorsor;
            CircularSection circularSection = input.CircularSection;
            var D = circularSection.Diameter;
            var situation = input.UlsSituation;
            var steelReinforcement = input.SteelReinforcement;
            // Distance of the continuous bars from the section edge; the generator uses it to
            // place the steel level at cbottom above the bottom fibre.
            var cbottom = steelReinforcement.ContinuousSteelPositionFromSectionEdge;

            StrainDiagramGenerator generator = new StrainDiagramGenerator(input.ConcreteDesign, input.SteelDesign, D, cbottom);
            List<StrainDiagram> strainDiagramItems = generator.GetUlsStrainDiagramItems(input.IncludeInversedDiagrams);

            UlsStressConcreteService ulsStressConcreteService = new UlsStressConcreteService(input.ConcreteDesign, circularSection, situation);
            UlsStressSteelService ulsStressSteelService = new UlsStressSteelService(circularSection, input.SteelDesign);
            // Built from the applied loads, not from any strain diagram, so the same axis is
            // passed to every steel contribution call in the loop.
            NeutralAxis neutralAxis = new NeutralAxis(resultantTorsor, circularSection);

            List<CircularUlsFlexuralResultsPerStrainDiagram> results = new List<CircularUlsFlexuralResultsPerStrainDiagram>();
            for (int i = 0; i < strainDiagramItems.Count; i++)
            {
                StrainDiagram strainDiagramItem = strainDiagramItems[i];
                ConcreteStressDiagram concreteStressDiagram = ulsStressConcreteService.GetConcreteStressDiagram(strainDiagramItem);
                SteelContributionResults steelContributionResults = ulsStressSteelService.GetSteelContribution(strainDiagramItem, neutralAxis, steelReinforcement);

                CircularUlsFlexuralResultsPerStrainDiagram result = new CircularUlsFlexuralResultsPerStrainDiagram()
                {
                    StrainDiagram = strainDiagramItem,
                    ConcreteStressDiagram = concreteStressDiagram,
                    SteelContributionResults = steelContributionResults
                };

                results.Add(result);

            }

            return new CircularUlsFlexuralResults() {ResultsPerStrainDiagram = results, NeutralAxis = neutralAxis };
        }
    }
}
