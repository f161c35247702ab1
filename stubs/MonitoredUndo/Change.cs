// Replaces MonitoredUndo's Change: one recorded change with the actions that undo and redo it.
using System;

namespace MonitoredUndo
{
    public class Change
    {
        private readonly Action _undo;
        private readonly Action _redo;

        public Change(Action undo, Action redo)
        {
            _undo = undo;
            _redo = redo;
        }

        internal void Undo() => _undo();

        internal void Redo() => _redo();
    }
}
