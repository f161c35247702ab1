/*
 * Wraps a private List of series and forwards each operation to it, so order, null entries and
 * duplicates behave as in List. IsReadOnly is always false, and the chart and table builders skip
 * null entries when they enumerate.
 */
using System.Collections;
using System.Collections.Generic;

namespace SydeNo.GraphWithTable.ViewModel
{
    public class SeriesCollection : ISeriesCollection
    {
        private readonly List<ISeries> _series;

        public SeriesCollection()
        {
            _series = new List<ISeries>();
        }

        /// <summary>
        /// An index outside 0 to Count - 1 throws ArgumentOutOfRangeException, as List does.
        /// </summary>
        public ISeries this[int index]
        {
            get { return _series[index]; }
            set { _series[index] = value; }
        }

        public int Count => _series.Count;

        public bool IsReadOnly => false;

        public void Add(ISeries item)
        {
            _series.Add(item);
        }

        public void Clear()
        {
            _series.Clear();
        }

        public bool Contains(ISeries item)
        {
            return _series.Contains(item);
        }

        public void CopyTo(ISeries[] array, int arrayIndex)
        {
            _series.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Returns the list's own enumerator, so changing the collection during a foreach throws
        /// InvalidOperationException on the next step.
        /// </summary>
        public IEnumerator<ISeries> GetEnumerator()
        {
            return _series.GetEnumerator();
        }

        public int IndexOf(ISeries item)
        {
            return _series.IndexOf(item);
        }

        public void Insert(int index, ISeries item)
        {
            _series.Insert(index, item);
        }

        public bool Remove(ISeries item)
        {
            return _series.Remove(item);
        }

        public void RemoveAt(int index)
        {
            _series.RemoveAt(index);
        }

        /// <summary>
        /// The non-generic enumerator is the same list enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _series.GetEnumerator();
        }
    }
}
