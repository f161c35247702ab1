/*
 * SLS interaction diagram for a circular section: positive and negative curves, each also in an
 * OnlyConcrete variant. Unlike the ULS diagram, each curve is a single segment. All four are
 * created empty in the constructor, so none is null on a new instance.
 */
namespace ScageBusinessLibrary.Results.Circular
    {
    public class InteractionDiagramSls : IInteractionDiagramSls
        {
        public InteractionDiagramSls()
            {
            SlsPositiveInteractionDiagram = new InteractionDiagramSegment();
            SlsNegativeInteractionDiagram = new InteractionDiagramSegment();
            SlsPositiveInteractionDiagramOnlyConcrete = new InteractionDiagramSegment();
            SlsNegativeInteractionDiagramOnlyConcrete = new InteractionDiagramSegment();
            }

        public IInteractionDiagramSegment SlsPositiveInteractionDiagram { get; set; }

        public IInteractionDiagramSegment SlsNegativeInteractionDiagram { get; set; }

        public IInteractionDiagramSegment SlsPositiveInteractionDiagramOnlyConcrete { get; set; }

        public IInteractionDiagramSegment SlsNegativeInteractionDiagramOnlyConcrete { get; set; }
        }
    }
