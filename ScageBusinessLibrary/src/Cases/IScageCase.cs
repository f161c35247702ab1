/*
 * A case with a name and a description that can be marked favorite, and that links a project to
 * its print parameters.
 */
using ScageBusinessLibrary.Print;

namespace ScageBusinessLibrary.Cases
{
    public interface IScageCase
    {
        string Name { get; set; }
        string Description { get; set; }
        bool IsFavorite { get; set; }
        IScageProject ScageProject { get; set; }
        IPrintParameters PrintParameters { get; set; }
    }
}
