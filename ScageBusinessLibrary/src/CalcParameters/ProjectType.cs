/*
 * Tells a preliminary design project apart from a detailed design project.
 */
namespace ScageBusinessLibrary.CalcParameters
{
    public enum ProjectType { PreliminaryDesign, DetailedDesign }
}
