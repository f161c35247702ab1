/*
 * Two-state outcome of a preliminary design search: either a solution was found or none was found.
 */
namespace ScageBusinessLibrary.Results.Circular
{
    public enum EnumPreliminaryDesignFound
    {
        SolutionFound,
        SolutionNotFound
    }
}
