/*
 * Pairs a wall material with research parameters as input for a circular interaction diagram; both
 * start null.
 */
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Wall;
namespace ScageBusinessLibrary.KernelInputs
    {
    public class Module1CircularInteractionDiagramInput : IModule1CircularInteractionDiagramInput
        {
        public IWallMaterial WallMaterial { get; set; }

        public IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters ResearchParameters { get; set; }
        }
    }
