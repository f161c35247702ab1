/*
 * Input for circular preliminary design: wall material, research parameters and the pile torsors
 * to check. The torsor list starts empty, while the other two references start null.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Wall;
namespace ScageBusinessLibrary.KernelInputs
    {
    public class Module1CircularPreliminaryDesignInput : IModule1CircularPreliminaryDesignInput
        {
        public IWallMaterial WallMaterial { get; set; }

        public ICircularPreliminaryDesignResearchParameters ResearchParameters { get; set; }

        public List<ICircularTorsorPreliminaryDesign> CircularTorsorItems { get; set; } = new List<ICircularTorsorPreliminaryDesign>();
        }
    }
