/*
 * Exposes a read-only project path and favorite flag; StillExists is the only settable member.
 */
namespace Providers
{
    public interface IRecentFile
    {
        string ProjectPath { get; }
        bool IsFavorite { get; }
        bool StillExists { get; set; }
    }
}
