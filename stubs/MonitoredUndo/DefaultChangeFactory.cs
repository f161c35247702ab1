// Replaces MonitoredUndo's DefaultChangeFactory: records property and collection changes of an
// ISupportsUndo object on its undo root.
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;

namespace MonitoredUndo
{
    /// <summary>
    /// Records each property or collection change on the undo root of an ISupportsUndo instance.
    /// Both methods ignore descriptionOfChange, while MonitoredUndo passes it on to the undo root
    /// as the change's description.
    /// </summary>
    public class DefaultChangeFactory
    {
        private static readonly DefaultChangeFactory _current = new DefaultChangeFactory();

        public static DefaultChangeFactory Current => _current;

        /// <summary>
        /// Called before the property takes newValue: undo sets it back to oldValue, redo to
        /// newValue.
        /// </summary>
        public void OnChanging(object instance, string propertyName, object oldValue, object newValue, string descriptionOfChange)
        {
            if (!(instance is ISupportsUndo supportsUndo))
            {
                return;
            }

            PropertyInfo property = instance.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Change change = new Change(
                () => property?.SetValue(instance, oldValue),
                () => property?.SetValue(instance, newValue));
            UndoService.Current[supportsUndo.GetUndoRoot()].AddChange(change);
        }

        /// <summary>
        /// Called after the collection changed: undo takes the added items out and puts the removed
        /// ones back at their index.
        /// </summary>
        public void OnCollectionChanged(object instance, string propertyName, object collection, NotifyCollectionChangedEventArgs e, string descriptionOfChange)
        {
            if (!(instance is ISupportsUndo supportsUndo) || !(collection is IList list))
            {
                return;
            }

            Change change = new Change(
                () =>
                {
                    if (e.NewItems != null)
                    {
                        foreach (object item in e.NewItems)
                        {
                            list.Remove(item);
                        }
                    }

                    if (e.OldItems != null)
                    {
                        for (int i = 0; i < e.OldItems.Count; i++)
                        {
                            list.Insert(e.OldStartingIndex < 0 ? list.Count : e.OldStartingIndex + i, e.OldItems[i]);
                        }
                    }
                },
                () =>
                {
                    if (e.OldItems != null)
                    {
                        foreach (object item in e.OldItems)
                        {
                            list.Remove(item);
                        }
                    }

                    if (e.NewItems != null)
                    {
                        for (int i = 0; i < e.NewItems.Count; i++)
                        {
                            list.Insert(e.NewStartingIndex < 0 ? list.Count : e.NewStartingIndex + i, e.NewItems[i]);
                        }
                    }
                });
            UndoService.Current[supportsUndo.GetUndoRoot()].AddChange(change);
        }
    }
}
