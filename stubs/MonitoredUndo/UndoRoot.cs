// Replaces MonitoredUndo's UndoRoot: the undo and redo stacks of one document.
using System;
using System.Collections.Generic;

namespace MonitoredUndo
{
    public class UndoRoot
    {
        private readonly Stack<ChangeSet> _undoStack = new Stack<ChangeSet>();
        private readonly Stack<ChangeSet> _redoStack = new Stack<ChangeSet>();

        /// <summary>
        /// Most recent first.
        /// </summary>
        public IEnumerable<ChangeSet> UndoStack => _undoStack;

        public IEnumerable<ChangeSet> RedoStack => _redoStack;

        public bool CanUndo => _undoStack.Count > 0;

        public bool CanRedo => _redoStack.Count > 0;

        /// <summary>
        /// True while an undo or redo runs; the changes it makes are not recorded again.
        /// </summary>
        private bool _isUndoingOrRedoing;

        public event EventHandler UndoStackChanged;

        public event EventHandler RedoStackChanged;

        /// <summary>
        /// Records a change as a change set of its own; a new change empties the redo stack.
        /// </summary>
        public void AddChange(Change change)
        {
            if (_isUndoingOrRedoing)
            {
                return;
            }

            _undoStack.Push(new ChangeSet(new[] { change }));
            _redoStack.Clear();
            UndoStackChanged?.Invoke(this, EventArgs.Empty);
            RedoStackChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Undo()
        {
            if (!CanUndo)
            {
                return;
            }

            ChangeSet changeSet = _undoStack.Pop();
            Run(changeSet.Undo);
            _redoStack.Push(changeSet);
            UndoStackChanged?.Invoke(this, EventArgs.Empty);
            RedoStackChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Redo()
        {
            if (!CanRedo)
            {
                return;
            }

            ChangeSet changeSet = _redoStack.Pop();
            Run(changeSet.Redo);
            _undoStack.Push(changeSet);
            UndoStackChanged?.Invoke(this, EventArgs.Empty);
            RedoStackChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Run(Action action)
        {
            _isUndoingOrRedoing = true;
            try
            {
                action();
            }
            finally
            {
                _isUndoingOrRedoing = false;
            }
        }
    }
}
