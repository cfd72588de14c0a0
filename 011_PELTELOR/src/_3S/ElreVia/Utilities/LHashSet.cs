/*
 * A set whose storage is an LDictionary, so like it the set keeps its arrays in 2048-element
 * chunks and stays off the large object heap however many items it holds.
 */
using System.Collections;
using System.Collections.Generic;

namespace _3S.ElreVia.Utilities
{
    public class LHashSet<T> : IEnumerable<T>
    {
        private readonly LDictionary<T, bool> _dict;

        public LHashSet()
        {
            _dict = new LDictionary<T, bool>();
        }

        public LHashSet(IEnumerable<T> collection, IEqualityComparer<T> comparer)
        {
            _dict = new LDictionary<T, bool>(comparer);
            foreach (T item in collection)
            {
                Add(item);
            }
        }

        public int Count
        {
            get { return _dict.Count; }
        }

        /// <summary>Adds item; false if it was in the set already.</summary>
        public bool Add(T item)
        {
            if (_dict.ContainsKey(item))
            {
                return false;
            }
            _dict.Add(item, true);
            return true;
        }

        public void CopyTo(T[] array)
        {
            _dict.Keys.CopyTo(array, 0);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _dict.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
