/*
 * Groups the circular research parameters, a list of circular torsor preliminary design entries
 * and the wall material into one settable input for circular preliminary design.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary.KernelInputs;

public interface IModule1CircularPreliminaryDesignInput
{
    ICircularPreliminaryDesignResearchParameters ResearchParameters { get; set; }
    List<ICircularTorsorPreliminaryDesign> CircularTorsorItems { get; set; }
    IWallMaterial WallMaterial { get; set; }
}
