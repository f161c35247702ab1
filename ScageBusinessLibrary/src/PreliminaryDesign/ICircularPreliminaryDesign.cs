/*
 * Holds two circular pile workflows side by side. The pile preliminary design has its research
 * parameters, input torsors, results and a changed flag. The interaction diagram generator has its
 * own parameters, separate ULS and SLS result torsor lists, results and its own changed flag.
 * SortTorsors is the only operation declared here.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Circular;

namespace ScageBusinessLibrary.PreliminaryDesign
{
    public interface ICircularPreliminaryDesign
    {
        #region Properties

        bool PilePreliminaryDesignHasChanged { get; set; }

        ICircularPreliminaryDesignResearchParameters CircularPreliminaryDesignResearchParameters { get; set; }

        List<ICircularTorsorPreliminaryDesign> CircularTorsorPreliminaryDesignItems { get; set; }

        IModule1CircularPreliminaryDesignResults PilePreliminaryDesignResults { get; set; }

        bool CircularPreliminaryDesignInteractionDiagramHasChanged { get; set; }

        IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters { get; set; }

        List<ICircularTorsorPreliminaryDesign> InteractionDiagramGeneratorCircularPreliminaryDesignUlsResultTorsors { get; set; }

        List<ICircularTorsorPreliminaryDesign> InteractionDiagramGeneratorCircularPreliminaryDesignSlsResultTorsors { get; set; }

        IModule1CircularInteractionDiagramResults InteractionDiagramGeneratorPreliminaryDesignResults { get; set; }

        #endregion

        #region Functions

        /// <summary>
        /// The ordering that SortTorsors applies is defined by the classes that implement this
        /// interface.
        /// </summary>
        void SortTorsors();

        #endregion
    }
}
