/*
 * Wraps a private list of annotations and forwards each collection operation to it unchanged.
 * Indexing, insertion, removal, copying and enumeration therefore behave as List does, including
 * the exceptions List throws for out-of-range indexes.
 */
using System.Collections;
using System.Collections.Generic;

namespace SydeNo.GraphWithTable.ViewModel
{
    public class AnnotationsCollection : IAnnotationsCollection
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so the collection never holds a null
        /// list and enumerators always walk this same instance.
        /// </summary>
        private readonly List<IAnnotation> _annotations;

        public AnnotationsCollection()
        {
            _annotations = new List<IAnnotation>();
        }

        public IAnnotation this[int index]
        {
            get { return _annotations[index]; }
            set { _annotations[index] = value; }
        }

        public int Count => _annotations.Count;

        /// <summary>
        /// Reports writable because Add, Insert, Remove, Clear and the indexer setter all change
        /// the backing list directly.
        /// </summary>
        public bool IsReadOnly => false;

        public void Add(IAnnotation item)
        {
            _annotations.Add(item);
        }

        public void Clear()
        {
            _annotations.Clear();
        }

        public bool Contains(IAnnotation item)
        {
            return _annotations.Contains(item);
        }

        public void CopyTo(IAnnotation[] array, int arrayIndex)
        {
            _annotations.CopyTo(array, arrayIndex);
        }

        public IEnumerator<IAnnotation> GetEnumerator()
        {
            return _annotations.GetEnumerator();
        }

        public int IndexOf(IAnnotation item)
        {
            return _annotations.IndexOf(item);
        }

        public void Insert(int index, IAnnotation item)
        {
            _annotations.Insert(index, item);
        }

        public bool Remove(IAnnotation item)
        {
            return _annotations.Remove(item);
        }

        public void RemoveAt(int index)
        {
            _annotations.RemoveAt(index);
        }

        /// <summary>
        /// The non-generic enumerator comes from the same list as the generic one, so both yield
        /// items in the same order.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _annotations.GetEnumerator();
        }
    }
}
