/*
 * Bundles a wall material with circular interaction-diagram research parameters into one settable
 * input contract.
 */
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary.KernelInputs;

public interface IModule1CircularInteractionDiagramInput
{
    IWallMaterial WallMaterial { get; set; }
    IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters ResearchParameters { get; set; }
}
