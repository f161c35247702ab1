// Replaces MonitoredUndo's ISupportsUndo: an object whose changes are recorded on an undo root.
namespace MonitoredUndo
{
    public interface ISupportsUndo
    {
        object GetUndoRoot();
    }
}
