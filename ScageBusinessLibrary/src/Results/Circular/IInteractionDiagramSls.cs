/*
 * SLS interaction diagram for a circular section, made of four single segments: positive and
 * negative, each for the reinforced section and for concrete alone. Unlike the ULS diagram, each
 * entry is one segment rather than a list of segments.
 */
namespace ScageBusinessLibrary.Results.Circular
{
    public interface IInteractionDiagramSls
    {
        #region Properties

        // SLS
        IInteractionDiagramSegment SlsPositiveInteractionDiagram { get; set; }
        
        IInteractionDiagramSegment SlsNegativeInteractionDiagram { get; set; }

        //Diagram Interaction for concrete only SLS
        IInteractionDiagramSegment SlsPositiveInteractionDiagramOnlyConcrete { get; set; }

        IInteractionDiagramSegment SlsNegativeInteractionDiagramOnlyConcrete { get; set; }

        #endregion
    }
}
