/*
 * Implements a set of distinct items on top of a Dictionary whose keys are the items and whose
 * values are all null. Membership, removal, counting and enumeration all go straight to the
 * dictionary's keys. An optional comparer decides which items count as the same. Serialization and
 * the deserialization callback are forwarded to the dictionary as well.
 */
namespace _3S.ElreVia.Utilities
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    #region FxCop comments
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    #endregion

    [Serializable()]
    public class Set<T> : IEnumerable<T>, IEnumerable,
        ICollection<T>, ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// Only the keys matter. Every value stored is null.
        /// </summary>
        Dictionary<T, object> _dict;

        #region Constructors and destructor
        public Set()
        {
            _dict = new Dictionary<T, object>();
        }

        public Set(IEnumerable<T> set)
        {
            _dict = new Dictionary<T, object>();
            // A null source throws ArgumentNullException through AddRange.
            AddRange(set);
        }

        public Set(IEqualityComparer<T> comparer)
        {
            // When comparer is null, the dictionary uses the default equality comparer for T.
            _dict = new Dictionary<T, object>(comparer);
        }

        public Set(int nCapacity)
        {
            _dict = new Dictionary<T, object>(nCapacity);
        }

        public Set(IEnumerable<T> set, IEqualityComparer<T> comparer)
        {
            _dict = new Dictionary<T, object>(comparer);
            AddRange(set);
        }

        public Set(int nCapacity, IEqualityComparer<T> comparer)
        {
            _dict = new Dictionary<T, object>(nCapacity, comparer);
        }
        #endregion

        #region Properties, indexers
        public IEqualityComparer<T> Comparer
        {
            get
            {
                return _dict.Comparer;
            }
        }
        #endregion

        #region Methods
        public void Add(T obj)
        {
            // Indexer assignment, not Dictionary.Add, so adding an item already present does
            // nothing and does not throw. A null key still throws in the dictionary.
            _dict[obj] = null;
        }

        public void AddRange(IEnumerable<T> set)
        {
            if (set == null)
                throw new ArgumentNullException("set");

            // Duplicates in the source collapse to one item, because each goes through Add.
            foreach (T obj in set)
                Add(obj);
        }

        public void Clear()
        {
            _dict.Clear();
        }

        public bool Contains(T obj)
        {
            return _dict.ContainsKey(obj);
        }

        public int Count
        {
            get
            {
                return _dict.Count;
            }
        }

        #region IEnumerable Members
        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates the keys in the dictionary's order, which is not specified. Changing the
            // set during enumeration makes the enumerator throw.
            return _dict.Keys.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _dict.Keys.GetEnumerator();
        }
        #endregion

        [
        #region FxCop comments
        SuppressMessage("Microsoft.Security", "CA2134:MethodsMustOverrideWithConsistentTransparencyFxCopRule"),
        #endregion
        SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)
        ]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The dictionary writes its own entries and comparer into info.
            _dict.GetObjectData(info, context);
        }

        public void OnDeserialization(object sender)
        {
            _dict.OnDeserialization(sender);
        }

        public bool Remove(T obj)
        {
            // Returns false when the item is not present, and nothing is changed.
            return _dict.Remove(obj);
        }

        public T[] ToArray()
        {
            // Copies the keys, so changing the returned array does not affect the set.
            return new List<T>(_dict.Keys).ToArray();
        }
        #endregion

        #region ICollection<T> Members

        public void CopyTo(T[] array, int arrayIndex)
        {
            // The dictionary's key collection throws if the array is too small from arrayIndex
            // onward.
            _dict.Keys.CopyTo(array, arrayIndex);
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        #endregion
    } // Set class
} // namespace 
