/*
 * Keeps its entries in list order and also in a Hashtable keyed by each entry's GetKey(), so an
 * entry can be found by index or by key. The table is kept in step only through CollectionBase's
 * after-hooks. Every member that adds, removes or replaces entries goes through List, which runs
 * validation and those hooks. Read-only members and Sort use InnerList directly, which is enough
 * because position has no effect on keys. If two entries share a key, the table holds whichever
 * was stored last, and removing either one drops the key.
 */
namespace _3S.ElreVia.Utilities
{
    using System;
    using System.Collections;
    using System.Diagnostics;

    /// <summary>
    /// A CollectionBase-derived list that can be accessed by key as well, 
    /// as long as all elements added to this collection implement
    /// IIndexedDictionaryEntry.
    ///
    /// IndexedDictionaries can be accessed by index and key.
    /// </summary>
    [Serializable]
    public class IndexedDictionary : CollectionBase
    {
        /// <summary>
        /// Maps each entry's key to the entry. It is updated by the Complete overrides below and
        /// never written directly.
        /// </summary>
        private readonly Hashtable _table = new Hashtable();

        #region IIndexedDictionary methods

        public void CopyTo(Array array)
        {
            InnerList.CopyTo(array);
        }

        public void CopyTo(Array array, int nArrayIndex)
        {
            InnerList.CopyTo(array, nArrayIndex);
        }

        public void CopyTo(int nIndex, Array array, int nArrayIndex, int nCount)
        {
            InnerList.CopyTo(nIndex, array, nArrayIndex, nCount);
        }

        /// <summary>
        /// The setter goes through List, so OnSetComplete swaps the table entry from the old key to
        /// the new one.
        /// </summary>
        public IIndexedDictionaryEntry this[int nIndex]
        {
            get
            {
                return (IIndexedDictionaryEntry)this.List[nIndex];
            }
            set
            {
                this.List[nIndex] = value;
            }
        }

        public IIndexedDictionaryEntry GetByIndex(int nIndex)
        {
            return this[nIndex];
        }

        /// <summary>
        /// Returns null when no entry has the key, because Hashtable gives null for a missing key.
        /// </summary>
        public IIndexedDictionaryEntry GetByKey(object key)
        {
            return _table[key] as IIndexedDictionaryEntry;
        }

        /// <summary>
        /// CollectionBase hands this to InnerList.Contains, which compares with Equals and not by
        /// key.
        /// </summary>
        public bool Contains(IIndexedDictionaryEntry value)
        {
            return this.List.Contains(value);
        }

        /// <summary>
        /// Reads use InnerList directly, since searching changes nothing and needs no hooks.
        /// </summary>
        public int IndexOf(IIndexedDictionaryEntry value)
        {
            return this.InnerList.IndexOf(value);
        }

        public int IndexOf(IIndexedDictionaryEntry value, int nStartIndex)
        {
            return this.InnerList.IndexOf(value, nStartIndex);
        }

        public int IndexOf(IIndexedDictionaryEntry value, int nStartIndex, int nCount)
        {
            return this.InnerList.IndexOf(value, nStartIndex, nCount);
        }

        public int LastIndexOf(IIndexedDictionaryEntry value)
        {
            return this.InnerList.LastIndexOf(value);
        }

        public int LastIndexOf(IIndexedDictionaryEntry value, int nStartIndex)
        {
            return this.InnerList.LastIndexOf(value, nStartIndex);
        }

        public int LastIndexOf(IIndexedDictionaryEntry value, int nStartIndex, int nCount)
        {
            return this.InnerList.LastIndexOf(value, nStartIndex, nCount);
        }

        /// <summary>
        /// Gives a meaningful result only if the list is sorted in the same order. Without a
        /// comparer, the entries themselves must be comparable.
        /// </summary>
        public int BinarySearch(IIndexedDictionaryEntry value)
        {
            return this.InnerList.BinarySearch(value);
        }

        public int BinarySearch(IIndexedDictionaryEntry value, IComparer comparer)
        {
            return this.InnerList.BinarySearch(value, comparer);
        }

        public int BinarySearch(int nIndex, int nCount, IIndexedDictionaryEntry value, IComparer comparer)
        {
            return this.InnerList.BinarySearch(nIndex, nCount, value, comparer);
        }

        /// <summary>
        /// Going through List runs validation and OnInsertComplete, which records the key.
        /// </summary>
        public int Add(IIndexedDictionaryEntry value)
        {
            return this.List.Add(value);
        }

        public void AddRange(ICollection c)
        {
            if (c == null)
                throw new ArgumentNullException("c");

            // Every element's type is checked before any is added, so a single wrong-typed element
            // leaves the collection unchanged.
            foreach (Object obj in c)
                if (!(obj is IIndexedDictionaryEntry))
                    throw new ArgumentException("One of the elements is not an IIndexedDictionaryEntry.");


            foreach (Object obj in c)
                this.List.Add(obj);
        }

        public void Insert(int nIndex, IIndexedDictionaryEntry value)
        {
            this.List.Insert(nIndex, value);
        }

        public void InsertRange(int nIndex, ICollection c)
        {
            // nIndex may equal Count, which appends the range at the end.
            if (nIndex < 0 || nIndex > this.Count)
                throw new ArgumentOutOfRangeException("nIndex");

            if (c == null)
                throw new ArgumentNullException("c");

            foreach (Object obj in c)
                if (!(obj is IIndexedDictionaryEntry))
                    throw new ArgumentException("One of the elements is not an IIndexedDictionaryEntry.");


            // Increasing the index keeps the source order. Inserting a and b at 2 puts a at 2 and
            // b at 3.
            foreach (Object obj in c)
                this.List.Insert(nIndex++, obj);
        }

        public void Remove(IIndexedDictionaryEntry value)
        {
            this.List.Remove(value);
        }

        public void RemoveRange(int nIndex, int nCount)
        {
            // For example, with Count 5, nIndex 3 and nCount 2 is accepted, and nCount 3 throws.
            if (nIndex < 0 || nCount < 0 || nIndex + nCount > this.Count)
                throw new ArgumentOutOfRangeException();

            // Each removal shifts the later entries down, so removing at the same index nCount
            // times deletes a block next to each other. Each removal also goes through
            // OnRemoveComplete.
            for (int i = 0; i < nCount; ++i)
                this.List.RemoveAt(nIndex);
        }

        public void SetRange(int nIndex, ICollection c)
        {
            if (nIndex < 0)
                throw new ArgumentOutOfRangeException();

            if (c == null)
                throw new ArgumentNullException("c");

            // SetRange only overwrites existing slots and never grows the list. With Count 4 and
            // nIndex 2, at most 2 elements fit.
            if (nIndex + c.Count > Count)
                throw new ArgumentOutOfRangeException();

            foreach (Object obj in c)
                if (!(obj is IIndexedDictionaryEntry))
                    throw new ArgumentException("One of the elements is not an IIndexedDictionaryEntry.");

            // Each assignment replaces one slot through OnSetComplete, so the key of each replaced
            // entry is swapped in the table.
            foreach (Object obj in c)
                this.List[nIndex++] = obj;
        }

        public void Sort()
        {
            // Sorting skips the hooks on purpose, because reordering changes no keys.
            this.InnerList.Sort();
        }

        public void Sort(IComparer comparer)
        {
            this.InnerList.Sort(comparer);
        }

        public void Sort(int nIndex, int nCount, IComparer comparer)
        {
            this.InnerList.Sort(nIndex, nCount, comparer);
        }

        #endregion

        #region IIndexedDictionary Overrides

        protected override void OnClearComplete()
        {
            // CollectionBase has already emptied the list, so the table is emptied to match.
            _table.Clear();
            base.OnClearComplete();
        }

        protected override void OnInsertComplete(int index, Object value)
        {
            // The indexer overwrites an existing key, so a duplicate key now points to the newest
            // entry.
            _table[GetKey(value)] = value;
            base.OnInsertComplete(index, value);
        }

        protected override void OnRemoveComplete(int index, Object value)
        {
            // The key is removed even if another entry still in the list has the same key.
            _table.Remove(GetKey(value));
            base.OnRemoveComplete(index, value);
        }

        protected override void OnSetComplete(int index, Object oldValue, Object newValue)
        {
            // The old key is removed before the new one is stored. If both values share a key, the
            // new entry stays mapped.
            _table.Remove(GetKey(oldValue));
            _table[GetKey(newValue)] = newValue;
            base.OnSetComplete(index, oldValue, newValue);
        }

        /// <summary>
        /// The assert does nothing in release builds. A non-entry value there fails on the null
        /// dereference of entry instead. A null key throws ArgumentException, and because this runs
        /// inside a Complete hook, CollectionBase undoes the insert or set.
        /// </summary>
        private Object GetKey(Object value)
        {
            var entry = value as IIndexedDictionaryEntry;

            Debug.Assert(entry != null);

            Object key = entry.GetKey();

            if (key == null)
                throw new ArgumentException("The entry provided a null key.");
            else
                return key;
        }

        #endregion
    }
}
