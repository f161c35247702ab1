// Replaces MonitoredUndo's ChangeSet: the changes undone or redone together, with their text.
using System.Collections.Generic;

namespace MonitoredUndo
{
    public class ChangeSet
    {
        private readonly List<Change> _changes;

        public ChangeSet(string description, IEnumerable<Change> changes)
        {
            Description = description;
            _changes = new List<Change>(changes);
        }

        public string Description { get; }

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

        public override string ToString() => Description;
    }
}
