/*
 * Turns per-diagram flexural results into ULS interaction diagrams of resisting N and M. Each
 * result gives two points, one from the whole section and one from the concrete alone. Points from
 * ordinary diagrams go to the positive sets and points from inversed diagrams to the negative
 * sets. Within a set each region has its own segment, and points are appended in the order of the
 * results, so a segment's points follow the order in which the strain diagrams were generated.
 */
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Loads;
using System;
using System.Collections.Generic;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.UlsFlexural
{
    public class CircularUlsInteractionDiagramGenerator
    {
        public IInteractionDiagramUls GetUlsInteractionDiagram(CircularUlsFlexuralResults ulsFlexuralResults)
        {
            // Five segments per set, one per region; the region's integer value is used as the
            // list index, so a value outside 0 to 4 throws ArgumentOutOfRangeException.
            List<IInteractionDiagramSegment> listInteractionDiagramSegmentPositives = GetEmptyListInteractionDiagramSegment(5);
            List<IInteractionDiagramSegment> listInteractionDiagramSegmentNegatives = GetEmptyListInteractionDiagramSegment(5);
            List<IInteractionDiagramSegment> listInteractionDiagramConcreteSegmentPositives = GetEmptyListInteractionDiagramSegment(5);
            List<IInteractionDiagramSegment> listInteractionDiagramConcreteSegmentNegatives = GetEmptyListInteractionDiagramSegment(5);

            for (int i = 0; i < ulsFlexuralResults.ResultsPerStrainDiagram.Count; i++)
            {
                CircularUlsFlexuralResultsPerStrainDiagram result = ulsFlexuralResults.ResultsPerStrainDiagram[i];
                ResistantResultantTorsor effortResistant = new ResistantResultantTorsor()
                {
                    N = result.GetN(),
                    M = result.GetM()
                };

                // Concrete-only point: N is taken as it stands, while the concrete moment is
                // negated for inversed diagrams; the total point above takes GetM without any sign
                // change here.
                ResistantResultantTorsor effortResistantOnlyConcrete = new ResistantResultantTorsor()
                {
                    N = result.ConcreteStressDiagram.Nc,
                    M = !result.StrainDiagram.IsInversed ? result.ConcreteStressDiagram.Mc : -result.ConcreteStressDiagram.Mc
                };

                if (!result.StrainDiagram.IsInversed)
                {
                    listInteractionDiagramSegmentPositives[Convert.ToInt32(result.StrainDiagram.Region)].Points.Add(effortResistant);
                    listInteractionDiagramConcreteSegmentPositives[Convert.ToInt32(result.StrainDiagram.Region)].Points.Add(effortResistantOnlyConcrete);
                }
                else
                {
                    listInteractionDiagramSegmentNegatives[Convert.ToInt32(result.StrainDiagram.Region)].Points.Add(effortResistant);
                    listInteractionDiagramConcreteSegmentNegatives[Convert.ToInt32(result.StrainDiagram.Region)].Points.Add(effortResistantOnlyConcrete);
                }
            }

            return new InteractionDiagramUls()
            {
                UlsPositiveInteractionDiagram = listInteractionDiagramSegmentPositives,
                UlsPositiveDiagramInteractionOnlyConcrete = listInteractionDiagramConcreteSegmentPositives,
                UlsNegativeInteractionDiagram = listInteractionDiagramSegmentNegatives,
                UlsNegativeDiagramInteractionOnlyConcrete = listInteractionDiagramConcreteSegmentNegatives
            };
        }

        /// <summary>
        /// Builds size new segments whose Points collections the caller then fills.
        /// </summary>
        private List<IInteractionDiagramSegment> GetEmptyListInteractionDiagramSegment(int size)
        {
            List<IInteractionDiagramSegment> list = new List<IInteractionDiagramSegment>();
            for (int i = 0; i < size; i++)
            {
                list.Add(new InteractionDiagramSegment());
            }
            return list;
        }
    }
}
