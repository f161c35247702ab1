/*
 * Contract for a diagram entry that exposes its Z level as a double.
 */
namespace DalveNo.DiagramManager
{
    public interface IDiagramEntry
    {
        double GetZ();
    }
}
