/*
 * ULS interaction diagram for a circular section, holding a list of segments per curve: positive
 * and negative, each also in an OnlyConcrete variant. The constructor creates four empty lists, so
 * segments can be added at once and an unfilled diagram reads as empty rather than null.
 */
using System.Collections.Generic;
namespace ScageBusinessLibrary.Results.Circular
    {
    public class InteractionDiagramUls : IInteractionDiagramUls
        {
        public InteractionDiagramUls()
            {
            UlsPositiveInteractionDiagram = new List<IInteractionDiagramSegment>();
            UlsNegativeInteractionDiagram = new List<IInteractionDiagramSegment>();
            UlsPositiveDiagramInteractionOnlyConcrete = new List<IInteractionDiagramSegment>();
            UlsNegativeDiagramInteractionOnlyConcrete = new List<IInteractionDiagramSegment>();
            }

        public List<IInteractionDiagramSegment> UlsPositiveInteractionDiagram { get; set; }

        public List<IInteractionDiagramSegment> UlsNegativeInteractionDiagram { get; set; }

        public List<IInteractionDiagramSegment> UlsPositiveDiagramInteractionOnlyConcrete { get; set; }

        public List<IInteractionDiagramSegment> UlsNegativeDiagramInteractionOnlyConcrete { get; set; }
        }
    }
