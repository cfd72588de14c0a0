/*
 * Converts PEM-encoded RSA public key text into the .NET RSAParameters structure, and supplies
 * wrappers that present generic collection interfaces over other collections. The list, collection
 * and dictionary adaptors hold a reference to a non-generic collection and cast each element to
 * the type argument as it is read. A wrongly typed element therefore surfaces as
 * InvalidCastException only when it is reached. The read-only wrappers forward queries and throw
 * NotSupportedException for every change. RingBuffer keeps a bounded queue inside a
 * caller-supplied list, tracking the start slot and the slot one past the end, with one slot
 * always left free so that equal indexes mean empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace _3S.ElreVia.Utilities
{
    /// <summary>
    /// Helper class for Security-related functions.
    /// </summary>
    public sealed class CryptoHelperService
    {
        public CryptoHelperService()
        {

        }

        /// <summary>
        /// Retrieve the cryptographic params from the specified public key string.
        /// </summary>
        /// <returns>The RSA Params.</returns>
        /// <param name="publicKey">The public key that also holds the key parameters</param>
        public RSAParameters GetParamsForPublicKey(string publicKey)
        {
            // PemReader parses the PEM text, and ReadObject returns the decoded object untyped.
            PemReader pem = new PemReader(new StringReader(publicKey));
            // The cast throws InvalidCastException unless the PEM block decodes to RSA key
            // parameters. DotNetUtilities.ToRSAParameters then copies the modulus and exponent
            // into RSAParameters.
            return DotNetUtilities.ToRSAParameters((Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters)pem.ReadObject());
        }
    }

    /// <summary>
    /// A adaptor for an ICollection: it wraps an ICollection with an interface that's type-safe and doesn't know about its own modification methods.
    /// </summary>
    public class CollectionAdaptor<T> : System.Collections.Generic.ICollection<T>
    {
        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="list">the underlying ICollection to use</param>
        public CollectionAdaptor(System.Collections.IList list)
        {
            // Null is caught only by the debug assertion; in release builds a null list fails with
            // NullReferenceException on the first member call.
            System.Diagnostics.Debug.Assert(list != null);
            // A shared reference, not a copy: changes made through the original list show through
            // this adaptor, and the reverse.
            m_list = list;
        }
        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <param name="t">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.</exception>
        public void Add(T t)
        {
            // Items are stored as object, so value types are boxed, and the untyped list enforces
            // no element type of its own.
            m_list.Add(t);
        }
        /// <summary>
        /// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only. </exception>
        public void Clear()
        {
            // Clears the underlying list itself, not just this view.
            m_list.Clear();
        }
        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> contains a specific value.
        /// </summary>
        /// <returns>
        /// true if item is found in the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        public bool Contains(T t)
        {
            // Uses the list's own equality test rather than the enumerator, so no cast to T
            // happens here.
            return m_list.Contains(t);
        }
        /// <summary>
        /// Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1"></see> to an <see cref="T:System.Array"></see>, starting at a particular <see cref="T:System.Array"></see> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="T:System.Array"></see> that is the destination of the elements copied from <see cref="T:System.Collections.Generic.ICollection`1"></see>. The <see cref="T:System.Array"></see> must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">arrayIndex is less than 0.</exception>
        /// <exception cref="T:System.ArgumentNullException">array is null.</exception>
        /// <exception cref="T:System.ArgumentException">array is multidimensional.-or-arrayIndex is equal to or greater than the length of array.-or-The number of elements in the source <see cref="T:System.Collections.Generic.ICollection`1"></see> is greater than the available space from arrayIndex to the end of the destination array.-or-Type T cannot be cast automatically to the type of the destination array.</exception>
        public void CopyTo(T[] array, int arrayIndex)
        {
            // All checks run before anything is copied, so a too-small array throws
            // ArgumentException with nothing written; Count 3 with arrayIndex 2 needs an array
            // length of at least 5.
            if (array == null)
            {
                throw new ArgumentNullException("CollectionAdaptor");
            }
            if (arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException("CollectionAdaptor");
            }
            if ((array.Rank != 1) || (arrayIndex + Count > array.Length))
            {
                throw new ArgumentException("CollectionAdaptor");
            }
            int n = arrayIndex;
            // Enumerating through this uses the casting enumerator, so an element not of type T
            // throws InvalidCastException partway, after earlier slots were already written.
            foreach (T el in this)
            {
                array[n++] = el;
            }
        }
        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }
        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
        /// </summary>
        /// <returns>
        /// true if the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only; otherwise, false.
        /// </returns>
        public bool IsReadOnly
        {
            get
            {
                // Read-only state comes from the wrapped list, so the mutators here fail only
                // where that list refuses them.
                return m_list.IsReadOnly;
            }
        }
        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <returns>
        /// true if item was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false. This method also returns false if item is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        /// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.</exception>
        public bool Remove(T t)
        {
            // IList.Remove returns nothing, so presence is tested first to produce the result; the
            // list is scanned twice.
            bool retval = m_list.Contains(t);
            m_list.Remove(t);
            return retval;
        }
        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
        /// </returns>
        /// <exception cref="T:System.InvalidCastException">in foreach attempting to enumerate over an object which cannot be cast to type T</exception>
        public System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            // Lazy: each element is cast as it is reached, so an incompatible element fails only
            // when enumeration gets to it.
            foreach (object o in m_list)
            {
                yield return (T)o;
            }
        }
        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
        /// </returns>
        /// <remarks>This method simply returns the enumerator of the underlying list.</remarks>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic path returns the list's own enumerator unchanged, so it yields raw
            // objects with no cast to T.
            return m_list.GetEnumerator();
        }

        private System.Collections.IList m_list; //the underlying xCollection

    }

    /// <summary>
    /// A adaptor for an ICollection: it wraps an ICollection with an interface that's type-safe and read-only .
    /// </summary>
    public class CollectionROAdaptor<T> : System.Collections.Generic.ICollection<T>
    {
        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="coll">the underlying ICollection to use</param>
        public CollectionROAdaptor(System.Collections.ICollection coll)
        {
            // Null is again caught only by a debug assertion. The wrapped collection may still be
            // changed by its owner, and this view follows those changes.
            System.Diagnostics.Debug.Assert(coll != null);
            m_coll = coll;
        }
        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.</exception>
        public void Add(T t)
        {
            // Every mutator throws, whether or not the wrapped collection is writable.
            throw new NotSupportedException("Collection is Read-Only");
        }
        /// <summary>
        /// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.</exception>
        public void Clear()
        {
            throw new NotSupportedException("Collection is Read-Only");
        }
        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> contains a specific value.
        /// </summary>
        /// <returns>
        /// true if item is found in the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <exception cref="T:System.InvalidCastException">an element in collection not castable to T</exception>
        public bool Contains(T t)
        {
            // ICollection has no Contains, so this scans every element through the casting
            // enumerator and compares with Object.Equals, which also matches null with null. The
            // cost is linear in Count.
            foreach (T item in this)
            {
                if (Object.Equals(t, item))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1"></see> to an <see cref="T:System.Array"></see>, starting at a particular <see cref="T:System.Array"></see> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="T:System.Array"></see> that is the destination of the elements copied from <see cref="T:System.Collections.Generic.ICollection`1"></see>. The <see cref="T:System.Array"></see> must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">arrayIndex is less than 0.</exception>
        /// <exception cref="T:System.ArgumentNullException">array is null.</exception>
        /// <exception cref="T:System.ArgumentException">array is multidimensional.-or-arrayIndex is equal to or greater than the length of array.-or-The number of elements in the source <see cref="T:System.Collections.Generic.ICollection`1"></see> is greater than the available space from arrayIndex to the end of the destination array.-or-Type T cannot be cast automatically to the type of the destination array.</exception>
        public void CopyTo(T[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException("CollectionROAdaptor");
            }
            if (arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException("CollectionROAdaptor");
            }
            // Count comes from the wrapped collection, so the bounds test matches the number of
            // elements the enumeration will write.
            if ((array.Rank != 1) || (arrayIndex + Count > array.Length))
            {
                throw new ArgumentException("CollectionROAdaptor");
            }
            int n = arrayIndex;
            foreach (T el in this)
            {
                array[n++] = el;
            }
        }
        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        public int Count
        {
            get
            {
                return m_coll.Count;
            }
        }
        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
        /// </summary>
        /// <returns>
        /// true always, since this is a read-only adaptor
        /// </returns>
        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <returns>
        /// true if item was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false. This method also returns false if item is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        /// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.</exception>
        public bool Remove(T t)
        {
            // Throws even for an item that is not present, so the call cannot serve as a
            // membership test.
            throw new NotSupportedException("Collection is Read-Only");
        }
        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
        /// </returns>
        /// <exception cref="T:System.InvalidCastException">in foreach attempting to enumerate over an object which cannot be cast to type T</exception>
        public System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            // Casts lazily, as CollectionAdaptor does; DictAdaptor relies on this to type its Keys
            // and Values views.
            foreach (object o in m_coll)
            {
                yield return (T)o;
            }
        }
        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
        /// </returns>
        /// <remarks>This method simply returns the enumerator of the underlying collection.</remarks>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_coll.GetEnumerator();
        }

        private System.Collections.ICollection m_coll; //the underlying ICollection 

    }

    /// <summary>
    /// A adaptor for an IList: it wraps an IList with an interface that's type-safe and doesn't know about its own modification methods.
    /// </summary>
    public class ListAdaptor<T> : System.Collections.Generic.IList<T>
    {
        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="list">the underlying IList to use</param>
        public ListAdaptor(System.Collections.IList list)
        {
            // Holds the list by reference, and every member forwards to it, so the list's own
            // read-only or fixed-size rules decide whether Add, Insert and RemoveAt succeed.
            System.Diagnostics.Debug.Assert(list != null);
            m_list = list;
        }
        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <param name="t">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.</exception>
        public void Add(T t)
        {
            // Stores the item as object, boxing value types, with no type check of its own.
            m_list.Add(t);
        }
        /// <summary>
        /// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.</exception>
        public void Clear()
        {
            m_list.Clear();
        }
        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> contains a specific value.
        /// </summary>
        /// <returns>
        /// true if item is found in the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        public bool Contains(T t)
        {
            return m_list.Contains(t);
        }
        /// <summary>
        /// Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1"></see> to an <see cref="T:System.Array"></see>, starting at a particular <see cref="T:System.Array"></see> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="T:System.Array"></see> that is the destination of the elements copied from <see cref="T:System.Collections.Generic.ICollection`1"></see>. The <see cref="T:System.Array"></see> must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">arrayIndex is less than 0.</exception>
        /// <exception cref="T:System.ArgumentNullException">array is null.</exception>
        /// <exception cref="T:System.ArgumentException">array is multidimensional.-or-arrayIndex is equal to or greater than the length of array.-or-The number of elements in the source <see cref="T:System.Collections.Generic.ICollection`1"></see> is greater than the available space from arrayIndex to the end of the destination array.-or-Type T cannot be cast automatically to the type of the destination array.</exception>
        public void CopyTo(T[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException("CollectionAdaptor");
            }
            if (arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException("CollectionAdaptor");
            }
            if ((array.Rank != 1) || (arrayIndex + Count > array.Length))
            {
                throw new ArgumentException("CollectionAdaptor");
            }
            int n = arrayIndex;
            foreach (T el in this)
            {
                array[n++] = el;
            }
        }
        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }
        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
        /// </summary>
        /// <returns>
        /// true if the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only; otherwise, false.
        /// </returns>
        public bool IsReadOnly
        {
            get
            {
                return m_list.IsReadOnly;
            }
        }
        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <returns>
        /// true if item was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false. This method also returns false if item is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        /// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.</exception>
        public bool Remove(T t)
        {
            // Same two-step removal as CollectionAdaptor: Contains first for the return value,
            // then the void IList.Remove.
            bool retval = m_list.Contains(t);
            m_list.Remove(t);
            return retval;
        }
        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
        /// </returns>
        /// <exception cref="T:System.InvalidCastException">in foreach attempting to enumerate over an object which cannot be cast to type T</exception>
        public System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            foreach (object o in m_list)
            {
                yield return (T)o;
            }
        }
        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
        /// </returns>
        /// <remarks>This method simply returns the enumerator of the underlying list.</remarks>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
        /// <summary>
        /// Determines the index of a specific item in the <see cref="T:System.Collections.Generic.IList`1"></see>.
        /// </summary>
        /// <returns>
        /// The index of item if found in the list; otherwise, -1.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.IList`1"></see>.</param>
        public int IndexOf(T t)
        {
            // Uses the list's own equality and returns -1 when the item is absent.
            return m_list.IndexOf(t);
        }
        /// <summary>
        /// Inserts an item to the <see cref="T:System.Collections.Generic.IList`1"></see> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The object to insert into the <see cref="T:System.Collections.Generic.IList`1"></see>.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">index is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"></see>.</exception>
        public void Insert(int idx, T t)
        {
            // Index validation is left entirely to the wrapped list.
            m_list.Insert(idx, t);
        }
        /// <summary>
        /// Removes the <see cref="T:System.Collections.Generic.IList`1"></see> item at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">index is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"></see>.</exception>
        public void RemoveAt(int idx)
        {
            // Removes from the wrapped list; the index checks are its own.
            m_list.RemoveAt(idx);
        }
        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <returns>
        /// The element at the specified index.
        /// </returns>
        /// <param name="index">The zero-based index of the element to get or set.</param> 
        /// <exception cref="T:System.ArgumentOutOfRangeException">index is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"></see>.</exception>
        public T this[int idx]
        {
            get
            {
                // The getter casts on every read, so a stored element of another type throws
                // InvalidCastException here. The setter stores the value as object with no check.
                return (T)m_list[idx];
            }
            set
            {
                m_list[idx] = value;
            }
        }

        private System.Collections.IList m_list; //the underlying IList
    }

    /// <summary>
    /// A adaptor for an IDictionary: it wraps an IDictionary with an interface that's type-safe and doesn't know about its own modification methods.
    /// </summary>
    public class DictAdaptor<K, V> : System.Collections.Generic.IDictionary<K, V>
    {
        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="dict">the underlying IDictionary to use</param>
        /// <exception cref="T:System.ArgumentNullException">dict is null.</exception>
        public DictAdaptor(System.Collections.IDictionary dict)
        {
            // Unlike the collection adaptors, a null dictionary is rejected in every build with
            // ArgumentNullException.
            if (dict == null)
            {
                throw new ArgumentNullException("DictAdaptor");
            }
            m_dict = dict;
        }
        /// <summary>
        /// Adds an element with the provided key and value to the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </summary>
        /// <param name="key">The object to use as the key of the element to add.</param>
        /// <param name="value">The object to use as the value of the element to add.</param>
        public void Add(K key, V value)
        {
            // Duplicate-key and null-key behavior is whatever the wrapped IDictionary.Add does.
            m_dict.Add(key, value);
        }
        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.IDictionary`2"></see> contains an element with the specified key.
        /// </summary>
        /// <returns>
        /// true if the <see cref="T:System.Collections.Generic.IDictionary`2"></see> contains an element with the key; otherwise, false.
        /// </returns>
        /// <param name="key">The key to locate in the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.</param>
        public bool ContainsKey(K key)
        {
            // The non-generic IDictionary names its key lookup Contains.
            return m_dict.Contains(key);
        }

        /// <summary>
        /// Gets an <see cref="T:System.Collections.Generic.ICollection`1"></see> containing the keys of the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.ICollection`1"></see> containing the keys of the object that implements <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </returns>
        public ICollection<K> Keys
        {
            // Each access builds a new read-only, casting wrapper over the dictionary's key
            // collection; the wrapper itself copies nothing.
            get { return new CollectionROAdaptor<K>(m_dict.Keys); }
        }
        /// <summary>
        /// Removes the element with the specified key from the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </summary>
        /// <returns>
        /// true if the element is successfully removed; otherwise, false. This method also returns false if key was not found in the original <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </returns>
        /// <param name="key">The key of the element to remove.</param>
        public bool Remove(K key)
        {
            // The result is computed before removal because IDictionary.Remove returns nothing;
            // removing a missing key returns false.
            var retval = ContainsKey(key);
            m_dict.Remove(key);
            return retval;
        }
        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <returns>
        /// true if the object that implements <see cref="T:System.Collections.Generic.IDictionary`2"></see> contains an element with the specified key; otherwise, false.
        /// </returns>
        /// <param name="key">The key whose value to get.</param>
        /// <param name="value">When this method returns, the value associated with the specified key, if the key is found; otherwise, the default value for the type of the value parameter. This parameter is passed uninitialized.</param>
        /// <exception cref="T:System.ArgumentNullException">key is null.</exception>
        public bool TryGetValue(K key, out V value)
        {
            // Two lookups: one to test the key and one through the casting indexer. A stored value
            // not of type V throws InvalidCastException rather than returning false.
            if (ContainsKey(key))
            {
                value = this[key];
                return true;
            }
            // On a miss the out value is default(V): null for reference types, zero for numeric
            // ones.
            value = default(V);
            return false;
        }
        /// <summary>
        /// Gets an <see cref="T:System.Collections.Generic.ICollection`1"></see> containing the values of the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.ICollection`1"></see> containing the values of the object that implements <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </returns>
        public ICollection<V> Values
        {
            // The values view is built the same way as Keys, typed by casting each value to V as
            // it is read.
            get { return new CollectionROAdaptor<V>(m_dict.Values); }
        }
        /// <summary>
        /// Gets or sets the element with the specified key.
        /// </summary>
        /// <returns>
        /// The element with the specified key.
        /// </returns>
        /// <param name="key">The key of the element to get or set.</param>
        /// <exception cref="T:System.InvalidCastException">an element in the collection not castable to type V</exception>
        public V this[K key]
        {
            get
            {
                // Reading casts the stored object to V; writing adds or replaces the entry through
                // the non-generic indexer.
                return (V)m_dict[key];
            }
            set
            {
                m_dict[key] = value;
            }
        }
        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        public void Add(KeyValuePair<K, V> item)
        {
            // Splits the pair and goes through Add(K, V), so the same duplicate-key rules apply.
            Add(item.Key, item.Value);
        }
        /// <summary>
        /// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        public void Clear()
        {
            // Empties the wrapped dictionary itself.
            m_dict.Clear();
        }
        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> contains a specific value.
        /// </summary>
        /// <returns>
        /// true if item is found in the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        public bool Contains(KeyValuePair<K, V> item)
        {
            // A pair matches only if the key exists and its value is equal under
            // EqualityComparer<V>.Default; with key "a" mapped to 1, the pair ("a", 2) is not
            // contained.
            return
                ContainsKey(item.Key) &&
                EqualityComparer<V>.Default.Equals(item.Value, this[item.Key]);
        }
        /// <summary>
        /// Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1"></see> to an <see cref="T:System.Array"></see>, starting at a particular <see cref="T:System.Array"></see> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="T:System.Array"></see> that is the destination of the elements copied from <see cref="T:System.Collections.Generic.ICollection`1"></see>. The <see cref="T:System.Array"></see> must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">arrayIndex is less than 0.</exception>
        /// <exception cref="T:System.ArgumentNullException">array is null.</exception>
        /// <exception cref="T:System.ArgumentException">array is multidimensional.-or-arrayIndex is equal to or greater than the length of array.-or-The number of elements in the source <see cref="T:System.Collections.Generic.ICollection`1"></see> is greater than the available space from arrayIndex to the end of the destination array.-or-Type T cannot be cast automatically to the type of the destination array.</exception>
        public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException("DictAdaptor");
            }
            if (arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException("DictAdaptor");
            }
            if ((array.Rank != 1) || (arrayIndex + Count > array.Length))
            {
                throw new ArgumentException("DictAdaptor");
            }
            int n = arrayIndex;
            // Pairs come from this class's enumerator, which costs one lookup per key.
            foreach (KeyValuePair<K, V> el in this)
            {
                array[n++] = el;
            }
        }
        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        public int Count
        {
            get
            {
                return m_dict.Count;
            }
        }
        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
        /// </summary>
        /// <returns>
        /// true if the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only; otherwise, false.
        /// </returns>
        public bool IsReadOnly
        {
            get
            {
                return m_dict.IsReadOnly;
            }
        }
        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <returns>
        /// true if item was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false. This method also returns false if item is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        /// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        public bool Remove(KeyValuePair<K, V> item)
        {
            // The entry is removed only when both key and value match; a matching key with a
            // different value leaves the entry in place and returns false.
            if (ContainsKey(item.Key) &&
                EqualityComparer<V>.Default.Equals(item.Value, this[item.Key]))
            {
                Remove(item.Key);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            // Walks the typed key view and looks up each value through the indexer, so every step
            // costs a lookup and casts both key and value.
            foreach (var key in Keys)
                yield return new KeyValuePair<K, V>(key, this[key]);
        }
        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Returns the same typed pair sequence, unlike the collection adaptors, whose
            // non-generic path hands back the raw underlying enumerator.
            return GetEnumerator();
        }

        private System.Collections.IDictionary m_dict; //the underlying IDictionary
    }

    /// <summary>
    /// A read-only adaptor for an IDictionary: it wraps an IDictionary and rejects all modifications.
    /// </summary>
    public class DictRO<K, V> : System.Collections.Generic.IDictionary<K, V>
    {
        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="dict">the underlying IDictionary to use</param>
        /// <exception cref="T:System.ArgumentNullException">dict is null.</exception>
        public DictRO(System.Collections.Generic.IDictionary<K, V> dict)
        {
            // Wraps a generic dictionary by reference, so changes made by its owner are visible
            // here; only this wrapper refuses changes.
            if (dict == null)
            {
                throw new ArgumentNullException("DictRO");
            }
            m_dict = dict;
        }
        /// <summary>
        /// Adds an element with the provided key and value to the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </summary>
        /// <param name="key">The object to use as the key of the element to add.</param>
        /// <param name="value">The object to use as the value of the element to add.</param>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.IDictionary`2"></see> is read-only.</exception>
        public void Add(K key, V value)
        {
            // All mutators throw NotSupportedException without touching the wrapped dictionary.
            throw new System.NotSupportedException("The dictionary is read-only.");
        }
        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.IDictionary`2"></see> contains an element with the specified key.
        /// </summary>
        /// <returns>
        /// true if the <see cref="T:System.Collections.Generic.IDictionary`2"></see> contains an element with the key; otherwise, false.
        /// </returns>
        /// <param name="key">The key to locate in the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.</param>
        public bool ContainsKey(K key)
        {
            return m_dict.ContainsKey(key);
        }

        /// <summary>
        /// Gets an <see cref="T:System.Collections.Generic.ICollection`1"></see> containing the keys of the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.ICollection`1"></see> containing the keys of the object that implements <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </returns>
        public ICollection<K> Keys
        {
            // Keys and Values are the wrapped dictionary's own collections, returned as they are
            // rather than wrapped, so any write rules they have are their own.
            get { return m_dict.Keys; }
        }
        /// <summary>
        /// Removes the element with the specified key from the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </summary>
        /// <returns>
        /// true if the element is successfully removed; otherwise, false. This method also returns false if key was not found in the original <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </returns>
        /// <param name="key">The key of the element to remove.</param>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.IDictionary`2"></see> is read-only.</exception>
        public bool Remove(K key)
        {
            throw new System.NotSupportedException("The dictionary is read-only.");
        }
        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <returns>
        /// true if the object that implements <see cref="T:System.Collections.Generic.IDictionary`2"></see> contains an element with the specified key; otherwise, false.
        /// </returns>
        /// <param name="key">The key whose value to get.</param>
        /// <param name="value">When this method returns, the value associated with the specified key, if the key is found; otherwise, the default value for the type of the value parameter. This parameter is passed uninitialized.</param>
        public bool TryGetValue(K key, out V value)
        {
            // Delegates in one call, so the lookup keeps the wrapped dictionary's comparer and
            // cost.
            return m_dict.TryGetValue(key, out value);
        }
        /// <summary>
        /// Gets an <see cref="T:System.Collections.Generic.ICollection`1"></see> containing the values of the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.ICollection`1"></see> containing the values of the object that implements <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </returns>
        public ICollection<V> Values
        {
            get { return m_dict.Values; }
        }
        /// <summary>
        /// Gets or sets the element with the specified key.
        /// </summary>
        /// <returns>
        /// The element with the specified key.
        /// </returns>
        /// <param name="key">The key of the element to get or set.</param>
        /// <exception cref="T:System.NotSupportedException">The property is set and the <see cref="T:System.Collections.Generic.IDictionary`2"></see> is read-only.</exception>
        public V this[K key]
        {
            get
            {
                // Reading a missing key behaves as the wrapped dictionary's indexer does.
                return m_dict[key];
            }
            set
            {
                throw new System.NotSupportedException("The dictionary is read-only.");
            }
        }
        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.</exception>
        public void Add(KeyValuePair<K, V> item)
        {
            throw new System.NotSupportedException("The dictionary is read-only.");
        }
        /// <summary>
        /// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.</exception>
        public void Clear()
        {
            throw new System.NotSupportedException("The dictionary is read-only.");
        }
        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> contains a specific value.
        /// </summary>
        /// <returns>
        /// true if item is found in the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        public bool Contains(KeyValuePair<K, V> item)
        {
            // Pair matching is done by the wrapped dictionary through its own
            // ICollection<KeyValuePair<K, V>> implementation.
            return m_dict.Contains(item);
        }
        /// <summary>
        /// Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1"></see> to an <see cref="T:System.Array"></see>, starting at a particular <see cref="T:System.Array"></see> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="T:System.Array"></see> that is the destination of the elements copied from <see cref="T:System.Collections.Generic.ICollection`1"></see>. The <see cref="T:System.Array"></see> must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">arrayIndex is less than 0.</exception>
        /// <exception cref="T:System.ArgumentNullException">array is null.</exception>
        /// <exception cref="T:System.ArgumentException">array is multidimensional.-or-arrayIndex is equal to or greater than the length of array.-or-The number of elements in the source <see cref="T:System.Collections.Generic.ICollection`1"></see> is greater than the available space from arrayIndex to the end of the destination array.-or-Type T cannot be cast automatically to the type of the destination array.</exception>
        public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex)
        {
            // Argument checks and the copy are entirely the wrapped dictionary's.
            m_dict.CopyTo(array, arrayIndex);
        }
        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        public int Count
        {
            get
            {
                return m_dict.Count;
            }
        }
        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
        /// </summary>
        /// <returns>
        /// always true, since this is a read-only adaptor
        /// </returns>
        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <returns>
        /// true if item was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false. This method also returns false if item is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        /// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.</exception>
        public bool Remove(KeyValuePair<K, V> item)
        {
            // Pair removal throws as well, even when the pair is absent.
            throw new System.NotSupportedException("The dictionary is read-only.");
        }
        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
        /// </returns>
        public System.Collections.Generic.IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            // Hands out the wrapped dictionary's enumerator, so the order and the rules about
            // changes during enumeration are its own.
            return m_dict.GetEnumerator();
        }
        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private System.Collections.Generic.IDictionary<K, V> m_dict; //the underlying IDictionary
    }

    /// <summary>
    /// A ring buffer: a queue-like container with a maximum capacity. When full, adding a new element causes the oldest element to be removed.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Count: {Count}/{Capacity}")]
    public class RingBuffer<T> : System.Collections.Generic.IList<T>
    {
        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="store">the underlying IList used as a store</param>
        public RingBuffer(System.Collections.Generic.IList<T> store)
        {
            // The store's Count is the modulus for every index, and one slot always stays free, so
            // a store of N slots holds at most N - 1 items.
            if (store.Count <= 1)
            {
                throw new ArgumentException("store must have at least one element");
            }
            m_store = store;
            // Empty queue: the start and end indexes are equal.
            m_p = 0;
            m_q = 0;
        }
        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="store">the underlying IList used as a store</param>
        /// <param name="iSize">the initial number of elements in the RingBuffer, must be at least 0 and less than then the capacity of the store</param>
        public RingBuffer(System.Collections.Generic.IList<T> store, int iSize)
        {
            if (store.Count <= 1)
            {
                throw new ArgumentException("store must have at least one element");
            }
            // The first iSize slots of the store become the initial contents, oldest at slot 0.
            // iSize must leave the free slot, so a 5-slot store accepts 0 to 4.
            if ((iSize < 0) || (iSize >= store.Count))
            {
                throw new ArgumentException("size must be non-negative and less than capacity");
            }
            m_store = store;
            m_p = 0;
            m_q = iSize;
        }
        /// <summary>
        /// The maximum number of elements this RingBuffer can hold.
        /// </summary>
        public int Capacity
        {
            // One less than the store's slot count, so that a full buffer never lets m_q catch up
            // with m_p.
            get { return m_store.Count - 1; }
        }
        /// <summary>
        /// Add multiple elements to the RingBuffer.
        /// </summary>
        /// <param name="c">the collection of elements to add</param>
        /// <exception cref="T:System.ArgumentException">the collection holds more elements than the capacity of the RingBuffer</exception>
        public void AddRange(System.Collections.Generic.ICollection<T> c)
        {
            // A collection larger than Capacity is rejected rather than trimmed to its last items.
            var n = c.Count;
            if (n > Capacity)
            {
                throw new ArgumentException("The collection exceeds the buffer capacity");
            }

            // The first segment runs from m_q up to the end of the store, and the rest wraps to
            // slot 0. Example: with 5 slots, m_q 3 and three items, slots 3 and 4 are filled, then
            // q_wrap = 3 + 3 - 5 = 1 item goes into slot 0.
            var q_seg = System.Math.Min(m_q + n, m_store.Count);
            var it = c.GetEnumerator();
            // The enumerator is advanced before the first read and after each write; the final
            // MoveNext past the last item just returns false.
            it.MoveNext();
            for (int i = m_q; i != q_seg; ++i)
            {
                m_store[i] = it.Current; it.MoveNext();
            }
            var q_wrap = m_q + n - q_seg;
            for (int i = 0; i != q_wrap; ++i)
            {
                m_store[i] = it.Current; it.MoveNext();
            }

            // Read before m_q moves, so this is the count before the new items. Exceeding Capacity
            // by k items drops the k oldest.
            int Count_new = Count;
            // Continuing the example, m_q becomes (3 + 3) % 5 = 1.
            m_q = (m_q + n) % m_store.Count;
            if (n + Count_new > Capacity)
            {
                // If m_p was 1 with two old items in slots 1 and 2, adding three gives 5 > 4, so
                // m_p moves by 1 to 2 and the oldest item is dropped; the buffer then holds slots
                // 2, 3, 4 and 0.
                m_p = (m_p + (n + Count_new - Capacity)) % m_store.Count;
            }

            System.Diagnostics.Debug.Assert((0 <= m_q) && (m_q < m_store.Count));
            System.Diagnostics.Debug.Assert((0 <= m_p) && (m_p < m_store.Count));
        }
        /// <summary>
        /// Removes from the beginning of the RingBuffer.
        /// </summary>
        /// <param name="nLen">the number of elements to remove</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException"> when attempting to remove more elements than are currently in the RingBuffer</exception>
        public void RemovePrefix(int nLen)
        {
            // nLen equal to Count is allowed and empties the buffer.
            if (nLen > Count)
            {
                throw new ArgumentOutOfRangeException("Invalid length");
            }
            // Dropping from the front only moves m_p; nothing in the store is cleared.
            m_p = (m_p + nLen) % m_store.Count;
        }
        #region IList<T>
        /// <summary>
        /// Determines the index of a specific item in the <see cref="T:System.Collections.Generic.IList`1"></see>.
        /// </summary>
        /// <returns>
        /// The index of item if found in the list; otherwise, -1.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.IList`1"></see>.</param>
        /// <exception cref="T:System.ObjectDisposedException"> should not occur unless the underlying store itself is deleted while this RingBuffer is alive</exception>
        public int IndexOf(T item)
        {
            // Scans in queue order, oldest first, so the returned index is a logical position for
            // the indexer, not a slot number in the store.
            int count = 0;
            foreach (T t in this)
            {
                // object.Equals treats two nulls as equal.
                if (object.Equals(item, t))
                    return count;
                count++;
            }
            return -1;
        }
        /// <summary>
        /// Inserts an item to the <see cref="T:System.Collections.Generic.IList`1"></see> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The object to insert into the <see cref="T:System.Collections.Generic.IList`1"></see>.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">index is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"></see>.</exception>
        public void Insert(int index, T item)
        {
            // Count is read once; an index equal to Count puts the item at the end.
            var count = Count;
            if ((index < 0) || (index > count))
            {
                throw new ArgumentOutOfRangeException("Invalid index");
            }
            // A full buffer throws here instead of dropping the oldest item as Add would, so the
            // shift below never loses the head.
            if (count == Capacity)
            {
                throw new InvalidOperationException("Capacity exceeded");
            }

            // Duplicates the last item (the new one, if empty) at the end to make room, then shifts
            // items from index onward one place right through the logical indexer. Example:
            // Insert(1, x) on [a, b, c] gives [a, b, c, c], then [a, b, b, c], then [a, x, b, c].
            Add(count == 0 ? item : this[count - 1]);       // pushes end of queue back one spot
            for (int i = count - 1; i >= index; i--)
                this[i + 1] = this[i];
            this[index] = item;
        }
        /// <summary>
        /// Removes the <see cref="T:System.Collections.Generic.IList`1"></see> item at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">index is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"></see>.</exception>
        public void RemoveAt(int index)
        {
            var count = Count;
            if ((index < 0) || (index >= count))
            {
                throw new ArgumentOutOfRangeException("Invalid index");
            }
            if (index == 0)
            {   // we can do an optimized version in this case
                // Removing the head only advances m_p; the old slot keeps its value until it is
                // overwritten.
                m_p = (m_p + 1) % m_store.Count;
                return;
            }
            // Other indexes shift the tail left one place and then pull m_q back; RemoveAt(1) on
            // [a, b, c, d] gives [a, c, d, d], then [a, c, d].
            for (int i = index; i < count - 1; i++)
            {
                this[i] = this[i + 1];                      // shift elements
            }
            m_q -= 1;                                       // decrement "end of queue"
            // An m_q at slot 0 steps back to the last slot of the store.
            if (m_q < 0)
            {
                m_q = m_store.Count - 1;
            }
        }
        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <returns>
        /// The element at the specified index.
        /// </returns>
        /// <param name="index">The zero-based index of the element to get or set.</param> 
        /// <exception cref="T:System.ArgumentOutOfRangeException">index is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"></see>.</exception>
        /// <exception cref="T:System.ObjectDisposedException"> should not occur unless the underlying store itself is deleted while this RingBuffer is alive</exception>
        public T this[int index]
        {
            // Both accessors go through GetStoreIndex, so only logical positions 0 to Count - 1
            // are reachable and the free slot is never read or written.
            get { return m_store[GetStoreIndex(index)]; }
            set { m_store[GetStoreIndex(index)] = value; }
        }
        private int GetStoreIndex(int idx)
        {
            if ((idx < 0) || (idx >= Count))
            {
                throw new ArgumentOutOfRangeException("Invalid index");
            }
            // Maps the logical index onto the store with wraparound: with 5 slots, m_p 3 and index
            // 2, the slot is (3 + 2) % 5 = 0.
            int i = (m_p + idx) % m_store.Count;
            return i;
        }
        #endregion

        #region ICollection<T>
        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <exception cref="T:System.ObjectDisposedException"> should not occur unless the underlying store itself is deleted while this RingBuffer is alive</exception>
        public void Add(T item)
        {
            // Writes at the free slot, then advances m_q. If m_q lands on m_p the buffer was full,
            // so m_p advances too and the oldest item is dropped. Example: with 4 slots, m_p 0 and
            // m_q 3 (full, 3 items), the item goes to slot 3, m_q becomes 0 and m_p becomes 1,
            // leaving slots 1, 2 and 3.
            m_store[m_q] = item;
            m_q = (m_q + 1) % m_store.Count;
            if (m_p == m_q)
            {
                m_p = (m_p + 1) % m_store.Count;
            }
        }
        /// <summary>
        /// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <exception cref="T:System.ObjectDisposedException"> should not occur unless the underlying store itself is deleted while this RingBuffer is alive</exception>
        public void Clear()
        {
            // Only the indexes are reset; the store keeps its old values until later writes
            // overwrite them.
            m_p = 0;
            m_q = 0;
        }
        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> contains a specific value.
        /// </summary>
        /// <returns>
        /// true if item is found in the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <exception cref="T:System.ObjectDisposedException"> should not occur unless the underlying store itself is deleted while this RingBuffer is alive</exception>
        public bool Contains(T item)
        {
            // A linear scan through IndexOf.
            return IndexOf(item) != -1;
        }
        /// <summary>
        /// Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1"></see> to an <see cref="T:System.Array"></see>, starting at a particular <see cref="T:System.Array"></see> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="T:System.Array"></see> that is the destination of the elements copied from <see cref="T:System.Collections.Generic.ICollection`1"></see>. The <see cref="T:System.Array"></see> must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        /// <exception cref="T:System.ObjectDisposedException"> should not occur unless the underlying store itself is deleted while this RingBuffer is alive</exception>
        public void CopyTo(T[] array, int arrayIndex)
        {
            // Copies straight from the store in the same two-segment order as the enumerator.
            // Bounds are enforced only by the array indexing itself, which throws
            // IndexOutOfRangeException partway through a short array.
            int n = arrayIndex;
            if (m_p <= m_q)
            {
                // Contiguous case: the items sit from m_p up to m_q.
                for (int i = m_p; i != m_q; ++i)
                    array[n++] = m_store[i];
            }
            else
            {
                // Wrapped case: the tail of the store from m_p, then slots 0 up to m_q.
                for (int i = m_p; i != m_store.Count; ++i)
                    array[n++] = m_store[i];
                for (int i = 0; i != m_q; ++i)
                    array[n++] = m_store[i];
            }
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        /// <exception cref="T:System.ObjectDisposedException"> should not occur unless the underlying store itself is deleted while this RingBuffer is alive</exception>
        public int Count
        {
            get
            {
                // Wrapped-branch example: 5 slots with m_p 3 and m_q 1 give 5 - (3 - 1) = 3 items,
                // in slots 3, 4 and 0.
                if (m_p <= m_q)
                    return m_q - m_p;
                else
                    return m_store.Count - (m_p - m_q);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
        /// </summary>
        /// <returns>
        /// always false: RingBuffer is never read-only
        /// </returns>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <returns>
        /// true if item was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false. This method also returns false if item is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        /// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <exception cref="T:System.ObjectDisposedException"> should not occur unless the underlying store itself is deleted while this RingBuffer is alive</exception>
        public bool Remove(T item)
        {
            // Removes the first match in queue order, found with object.Equals, then shifts the
            // rest as RemoveAt does.
            int idx = IndexOf(item);
            if (idx != -1)
            {
                RemoveAt(idx);
                return true;
            }
            return false;
        }
        #endregion
        #region IEnumerable<T>
        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
        /// </returns>
        /// <exception cref="T:System.ObjectDisposedException"> should not occur unless the underlying store itself is deleted while this RingBuffer is alive</exception>
        public System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            // Reads the store lazily and compares against the live m_q at each step, so items
            // added during enumeration can change what later steps yield.
            if (m_p <= m_q)
            {
                for (int i = m_p; i != m_q; ++i)
                {
                    yield return m_store[i];
                }
            }
            else
            {
                for (int i = m_p; i != m_store.Count; ++i)
                {
                    yield return m_store[i];
                }
                for (int i = 0; i != m_q; ++i)
                {
                    yield return m_store[i];
                }

            }
        }
        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
        /// </returns>
        /// <remarks>This method simply invokes the generic GetEnumerator method.</remarks>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        /// <summary>
        /// Shared with the caller, so writes by others to its slots change the buffer's contents.
        /// </summary>
        private System.Collections.Generic.IList<T> m_store; // the underlying IList used as a store
        private int m_p;                // start of queue (index)
        private int m_q;                // one past end of queue (index)
    }

}
