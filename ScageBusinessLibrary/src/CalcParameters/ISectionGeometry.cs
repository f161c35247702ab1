/*
 * Common base for section geometries; each one reports its own WallSectionType through
 * GetSectionType.
 */
namespace ScageBusinessLibrary.CalcParameters
{
    public interface ISectionGeometry
    {
        WallSectionType GetSectionType();
    }
}
