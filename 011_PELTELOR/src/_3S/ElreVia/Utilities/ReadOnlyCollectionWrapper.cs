// ReadOnlyCollectionWrapper and ReadOnlyList
namespace _3S.ElreVia.Utilities
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// An ICollection wrapper that extends ReadOnlyCollectionWrapper
    /// </summary>
    /// <typeparam name="TType"></typeparam>
    public class ReadOnlyCollectionWrapper<TType> : ReadOnlyCollectionWrapper<TType, TType>
    {
        /// <summary>
        /// Use this form when the exposed type and the stored type are the same.
        /// </summary>
        public ReadOnlyCollectionWrapper(ICollection<TType> collection)
            : base(collection)
        { }
    }

    /// <summary>
    /// An ICollection wrapper that exposes base type for read-only access
    /// </summary>
    /// <typeparam name="Tpub">Public base type</typeparam>
    /// <typeparam name="Tinner">Private subtype</typeparam>
    public class ReadOnlyCollectionWrapper<Tpub, Tinner> : ICollection<Tpub>
        where Tinner : Tpub
    {
        /// <summary>
        /// Holds the live collection, not a copy, so later changes to it show through the wrapper.
        /// </summary>
        private readonly ICollection<Tinner> _collection;
        public ReadOnlyCollectionWrapper(ICollection<Tinner> collection)
        {
            if (collection == null)
                throw new ArgumentNullException("list");

            _collection = collection;
        }

        public void Add(Tpub item)
        {
            // Every member that would change the collection throws, matching IsReadOnly returning
            // true.
            throw new NotSupportedException("Read-Only Collection");
        }

        public void Clear()
        {
            throw new NotSupportedException("Read-Only Collection");
        }

        public bool Contains(Tpub item)
        {
            // A null item can match only when Tinner can hold null. For a value-type Tinner, null
            // gives false.
            if (item == null)
                return default(Tinner) == null && _collection.Contains(default(Tinner));
            // An item that is not a Tinner cannot be in the inner collection, so it gives false
            // without a search.
            return (item is Tinner) && (_collection.Contains((Tinner)item));
        }

        public void CopyTo(Tpub[] array, int arrayIndex)
        {
            // Checks that the whole collection fits. With Count 3 and an array of length 5,
            // arrayIndex 2 fits and arrayIndex 3 throws.
            if (arrayIndex + this.Count > array.Length)
                throw new ArgumentException("arrayIndex");

            foreach (Tinner item in _collection)
            {
                array[arrayIndex] = item;
                arrayIndex++;
            }
        }

        public int Count
        {
            get { return _collection.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(Tpub item)
        {
            throw new NotSupportedException("Read-Only Collection");
        }

        public IEnumerator<Tpub> GetEnumerator()
        {
            // Each element is upcast to Tpub as it is read. This never fails, because Tinner
            // derives from Tpub.
            return _collection.Cast<Tpub>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator comes straight from the inner collection, because it
            // returns objects anyway.
            return _collection.GetEnumerator();
        }
    }

    /// <summary>
    /// An IList wrapper that exposes its inner type as its base type for read-only access.
    /// </summary>
    /// <typeparam name="Tpub">Public base type</typeparam>
    /// <typeparam name="Tinner">Private subtype</typeparam>
    public class ReadOnlyList<Tpub, Tinner> : IList<Tpub>
        where Tinner : Tpub
    {
        private readonly IList<Tinner> _list;
        public ReadOnlyList(IList<Tinner> list)
        {
            if (list == null)
                throw new ArgumentNullException("list");

            // The list is kept by reference, so indexes and counts always reflect its current
            // state.
            _list = list;
        }

        public int IndexOf(Tpub item)
        {
            if (item == null)
            {
                return _list.IndexOf(default(Tinner));
            }
            else if (item is Tinner)
            {
                // Items of any other Tpub subtype fall through to -1, since the inner list cannot
                // contain them.
                return _list.IndexOf((Tinner)item);
            }
            return -1;
        }

        public void Insert(int index, Tpub item)
        {
            throw new NotSupportedException("Read-Only Collection");
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException("Read-Only Collection");
        }

        public Tpub this[int index]
        {
            get
            {
                // The stored Tinner is returned as Tpub. Reading has no other restriction.
                return _list[index];
            }
            set
            {
                throw new NotSupportedException("Read-Only Collection");
            }
        }

        public void Add(Tpub item)
        {
            throw new NotSupportedException("Read-Only Collection");
        }

        public void Clear()
        {
            throw new NotSupportedException("Read-Only Collection");
        }

        public bool Contains(Tpub item)
        {
            // Relies on IndexOf's handling of types, so an item of a different subtype gives
            // false.
            return (this.IndexOf(item) >= 0);
        }

        public void CopyTo(Tpub[] array, int arrayIndex)
        {
            // The same fit check as the collection wrapper: arrayIndex plus Count must not exceed
            // the array length.
            if (arrayIndex + Count > array.Length)
                throw new ArgumentException("arrayIndex");

            foreach (Tinner item in _list)
            {
                array[arrayIndex] = item;
                arrayIndex++;
            }
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(Tpub item)
        {
            throw new NotSupportedException("Read-Only Collection");
        }

        public IEnumerator<Tpub> GetEnumerator()
        {
            return _list.Cast<Tpub>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
