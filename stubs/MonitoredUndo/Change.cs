// Replaces MonitoredUndo's Change: one recorded change with the actions that undo and redo it.
using System;

namespace MonitoredUndo
{
    public class Change
    {
        private readonly Action _undo;
        private readonly Action _redo;

        public Change(object target, object changeKey, Action undo, Action redo)
        {
            Target = target;
            ChangeKey = changeKey;
            _undo = undo;
            _redo = redo;
        }

        public object Target { get; }

        public object ChangeKey { get; }

        internal void Undo() => _undo();

        internal void Redo() => _redo();
    }
}
