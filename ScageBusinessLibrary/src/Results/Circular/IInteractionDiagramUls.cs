using System.Collections.Generic;
using ScageBusinessLibrary.Loads;

namespace ScageBusinessLibrary.Results.Circular
{
    /// <summary>
    /// Ultimate interaction diagrams, split by bending sign and with or without steel.
    /// </summary>
    public interface IInteractionDiagramUls
    {
        #region Properties

        // ULS

        /// <summary>
        /// Diagramme des Mu réels
        /// </summary>
        List<IInteractionDiagramSegment> UlsPositiveInteractionDiagram { get; set; }

        /// <summary>
        /// Diagramme des Ns réels
        /// </summary>
        List<IInteractionDiagramSegment> UlsNegativeInteractionDiagram { get; set; }

        //Diagram Interaction for concrete only ULS

        List<IInteractionDiagramSegment> UlsPositiveDiagramInteractionOnlyConcrete { get; set; }
        
        /// <summary>
        /// Concrete-only counterpart of UlsNegativeInteractionDiagram.
        /// </summary>
        List<IInteractionDiagramSegment> UlsNegativeDiagramInteractionOnlyConcrete { get; set; }

        #endregion
    }
}
