/*
 * Holds the state of a circular pile preliminary design: its two research parameter sets, the load
 * torsors, the ULS and SLS torsors of the interaction diagram generator, and the two result
 * objects. Both change flags start true, and SortTorsors puts the torsor list into a fixed order.
 */
using ScageBusinessLibrary.Loads;

namespace ScageBusinessLibrary.PreliminaryDesign;

public class CircularPreliminaryDesign : ICircularPreliminaryDesign
{
    public CircularPreliminaryDesign(
        ICircularPreliminaryDesignResearchParameters circularPreliminaryDesignResearchParameters
        , IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters
            interactionDiagramGeneratorCircularPreliminaryDesignResearchParameters)
    {
        this.CircularPreliminaryDesignResearchParameters = circularPreliminaryDesignResearchParameters;
        this.InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters =
            interactionDiagramGeneratorCircularPreliminaryDesignResearchParameters;
    }

    public bool PilePreliminaryDesignHasChanged { get; set; } = true;

    public ICircularPreliminaryDesignResearchParameters CircularPreliminaryDesignResearchParameters { get; set; }

    public IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters
        InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters
    {
        get;
        set;
    }

    public System.Collections.Generic.List<ScageBusinessLibrary.Loads.ICircularTorsorPreliminaryDesign>
        CircularTorsorPreliminaryDesignItems { get; set; } = new();

    public ScageBusinessLibrary.Results.Circular.IModule1CircularPreliminaryDesignResults
        PilePreliminaryDesignResults { get; set; } =
        new ScageBusinessLibrary.Results.Circular.Module1CircularPreliminaryDesignResults();

    public bool CircularPreliminaryDesignInteractionDiagramHasChanged { get; set; } = true;

    public System.Collections.Generic.List<ScageBusinessLibrary.Loads.ICircularTorsorPreliminaryDesign>
        InteractionDiagramGeneratorCircularPreliminaryDesignUlsResultTorsors { get; set; } = new();

    public System.Collections.Generic.List<ScageBusinessLibrary.Loads.ICircularTorsorPreliminaryDesign>
        InteractionDiagramGeneratorCircularPreliminaryDesignSlsResultTorsors { get; set; } = new();

    public ScageBusinessLibrary.Results.Circular.IModule1CircularInteractionDiagramResults
        InteractionDiagramGeneratorPreliminaryDesignResults { get; set; } =
        new ScageBusinessLibrary.Results.Circular.Module1CircularInteractionDiagramResults();


    public void SortTorsors()
    {
        // Sorts by PileName, then by Combination enum value, then by UlsSituation when both are
        // ULS, and otherwise by SlsSituation.
        this.CircularTorsorPreliminaryDesignItems.Sort(delegate(ICircularTorsorPreliminaryDesign x,
            ICircularTorsorPreliminaryDesign y)
        {
            // A null on either side compares equal to everything, so List.Sort, which is not
            // stable, can leave nulls anywhere.
            if (x == null || y == null)
            {
                return 0;
            }

            if (x.PileName != y.PileName)
            {
                // string.CompareTo compares using the current culture.
                return x.PileName.CompareTo(y.PileName);
            }

            if (x.Combination != y.Combination)
            {
                return x.Combination.CompareTo(y.Combination);
            }

            if (x.Combination == Shared.EnumSlsUls.Uls
                && y.Combination == Shared.EnumSlsUls.Uls)
            {
                return x.UlsSituation.CompareTo(y.UlsSituation);
            }

            // Reached only when both torsors are SLS, since different combinations returned
            // earlier.
            return x.SlsSituation.CompareTo(y.SlsSituation);
        });
    }
}
