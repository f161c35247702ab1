// Replaces MonitoredUndo's ChangeSet: the changes undone or redone together.
using System.Collections.Generic;

namespace MonitoredUndo
{
    public class ChangeSet
    {
        private readonly List<Change> _changes;

        public ChangeSet(IEnumerable<Change> changes)
        {
            _changes = new List<Change>(changes);
        }

        /// <summary>
        /// Undoes the changes last to first.
        /// </summary>
        internal void Undo()
        {
            for (int i = _changes.Count - 1; i >= 0; i--)
            {
                _changes[i].Undo();
            }
        }

        internal void Redo()
        {
            foreach (Change change in _changes)
            {
                change.Redo();
            }
        }
    }
}
