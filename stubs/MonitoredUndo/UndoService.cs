// Replaces MonitoredUndo's UndoService: one undo root per root object.
using System.Collections.Generic;

namespace MonitoredUndo
{
    public class UndoService
    {
        private static readonly UndoService _current = new UndoService();
        private readonly Dictionary<object, UndoRoot> _roots = new Dictionary<object, UndoRoot>();

        public static UndoService Current => _current;

        public UndoRoot this[object root]
        {
            get
            {
                lock (_roots)
                {
                    if (!_roots.TryGetValue(root, out UndoRoot undoRoot))
                    {
                        undoRoot = new UndoRoot();
                        _roots[root] = undoRoot;
                    }

                    return undoRoot;
                }
            }
        }
    }
}
