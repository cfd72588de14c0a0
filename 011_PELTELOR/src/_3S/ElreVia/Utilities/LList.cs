/*
 * Implements a generic list that keeps its items in a plain List<T> while its capacity fits in one
 * chunk, and in the nested BigList once capacity grows beyond that. BigList stores items in an
 * array of fixed-size chunk arrays, addressed by a shift and a mask. Exactly one of the two stores
 * is non-null at any time, and nearly every public member tests _smallList and forwards the call
 * to whichever store is live. Growth goes through LList.EnsureCapacity, which sets Capacity; the
 * Capacity setter is the one place that converts between the two forms, copying the elements
 * across. BigList repeats the List<T> algorithms on the chunked layout, hands bulk moves, copies,
 * clears, sorts and binary searches to JaggedArray, and keeps a version counter so its enumerator
 * can detect changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace _3S.ElreVia.Utilities {

	/// <summary>
	/// <para>Represents a strongly typed list of objects that can be accessed by index. 
	/// Provides methods to search, sort, and manipulate lists.</para>
	/// </summary>
	/// <typeparam name="T"></typeparam>
	[DebuggerTypeProxy(typeof(LCollectionDebugView<>))]
	[DebuggerDisplay("Count = {Count}")]
	public class LList<T> : IList<T>, IList
	{
		/// <summary>
		/// Live store while the list fits in one chunk; null whenever _bigList is in use. Every
		/// member decides which store to use by testing this field, so the two fields must never
		/// both be set or both be null.
		/// </summary>
		private List<T> _smallList;
		/// <summary>
		/// Chunked store, used once capacity exceeds one chunk's element count; null while
		/// _smallList is live.
		/// </summary>
		private BigList _bigList;
		/// <summary>
		/// Created lazily by ICollection.SyncRoot and used for nothing else in this class.
		/// </summary>
		private object _syncRoot;

		#region ---------- ctor, indexer and basic methods ----------
		
		/// <summary>
		/// Initializes a new instance of the List&lt;T&gt; class that is empty and has the default initial capacity.
		/// </summary>
		public LList() 
			: this(0)
		{ }

		/// <summary>
		/// Initializes a new instance of the List&lt;T&gt; class that is empty and has the specified initial capacity.
		/// </summary>
		/// <param name="capacity">The number of elements that the new list can initially store.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="capacity"/> is less than 0</exception>
		public LList(int capacity)
		{
			// Picks the store from the requested capacity alone: with 8192-item chunks, capacity
			// 8192 stays a List<T> and 8193 starts as a BigList. A negative capacity counts as
			// small here, so the List<T> constructor is the one that throws.
			if (BigList.IsSmallListSufficient(capacity))
			{
				_smallList = new List<T>(capacity);
				_bigList = null;
			}
			else
			{
				_smallList = null;
				// BigList keeps a reference back to this list so its InsertRange can recognise
				// this list being inserted into itself.
				_bigList = new BigList(this, capacity);
			}
		}

		/// <summary>
		/// Initializes a new instance of the List&lt;T&gt; class that contains elements copied from the specified collection and has sufficient capacity to accommodate the number of elements copied.
		/// </summary>
		/// <param name="collection">The collection whose elements are copied to the new list.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="collection"/> is null</exception>
		public LList(IEnumerable<T> collection) 
		{
			if (collection == null) throw new ArgumentNullException("collection");
			// Without a count from ICollection, the guess of 4 selects List<T>, which then grows
			// as it enumerates the collection.
			int count = 4;
			// The non-generic ICollection supplies the count, so the store can be chosen before
			// any item is read.
			if (collection is ICollection) count = ((ICollection) collection).Count;
			if (BigList.IsSmallListSufficient(count))
			{
				_smallList = new List<T>(collection);
				_bigList = null;
			}
			else
			{
				_smallList = null;
				// The BigList is sized to count up front and then filled by appending each item of
				// the collection in order.
				_bigList = new BigList(this, count, collection);
			}
		}

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first occurrence within the entire List&lt;T&gt;.
		/// </summary>
		/// <param name="item">The object to locate in the List&lt;T&gt;. The value can be null for reference types.</param>
		/// <returns>The zero-based index of the first occurrence of item within the entire List&lt;T&gt;, 
		/// if found; otherwise, –1.</returns>
		/// <remarks>This method determines equality using the default equality comparer EqualityComparer&lt;T&gt;.Default 
		/// for T, the type of values in the list.</remarks>
		public int IndexOf(T item)
		{
			// Both stores compare with EqualityComparer<T>.Default, so the result is the same in
			// either form.
			return (_smallList != null) ? _smallList.IndexOf(item) : _bigList.IndexOf(item);
		}

		/// <summary>
		/// Inserts an element into the List&lt;T&gt; at the specified index.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="item"></param>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than 0 or 
		/// greater than Count.</exception>
		public void Insert(int index, T item)
		{
			// Rejecting an index past the end before EnsureCapacity runs means an invalid call
			// never grows the list or converts it to chunked form.
			if (index > this.Count) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_ListInsert);
			// Growing can replace the store, so the dispatch below must read _smallList only after
			// this call.
			this.EnsureCapacity(this.Count + 1);
			if (_smallList != null) _smallList.Insert(index, item);
			else _bigList.Insert(index, item);
		}

		/// <summary>
		/// Removes the element at the specified index of the List&lt;T&gt;.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than 0 or not less than Count.</exception>
		public void RemoveAt(int index)
		{
			// Index checks are left to the live store, and removal never converts a BigList back
			// to List<T>.
			if (_smallList != null) _smallList.RemoveAt(index);
			else _bigList.RemoveAt(index);
		}

		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than 0 or 
		/// greater or equals Count.</exception>
		public T this[int index]
		{
			// Out-of-range indexes are rejected by the store: by List<T> itself or by the BigList
			// size check.
			get { return (_smallList != null) ? _smallList[index] : _bigList[index]; }
			set 
			{
				if (_smallList != null) _smallList[index] = value;
				else _bigList[index] = value;
			}
		}

		/// <summary>
		/// Adds an item to the List&lt;T&gt;.
		/// </summary>
		/// <param name="item"></param>
		/// <remarks>Add method is an O(1) operation.</remarks>
		public void Add(T item)
		{
			// Capacity is grown first, as in Insert, because growing past one chunk swaps
			// _smallList for _bigList. Example: a full List<T> of 8192 items with 8192-item chunks
			// doubles to 16384, which no longer fits one chunk, so the items move into a BigList
			// before this Add lands there.
			this.EnsureCapacity(this.Count + 1);
			if (_smallList != null) _smallList.Add(item);
			else _bigList.Add(item);
		}

		/// <summary>
		/// Removes all elements from the List&lt;T&gt;.
		/// </summary>
		public void Clear()
		{
			// Clear keeps the current store and its capacity, so a cleared BigList stays chunked.
			if (_smallList != null) _smallList.Clear();
			else _bigList.Clear();
		}

		/// <summary>
		/// Determines whether an element is in the List&lt;T&gt;.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		/// <remarks>This method determines equality using the default equality comparer EqualityComparer&lt;T&gt;.Default 
		/// for T, the type of values in the list.</remarks>
		public bool Contains(T item)
		{
			return (_smallList != null) ? _smallList.Contains(item) : _bigList.Contains(item);
		}

		/// <summary>
		/// Copies the entire List&lt;T&gt; to a compatible one-dimensional array, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array"></param>
		/// <param name="arrayIndex"></param>
		/// <exception cref="System.ArgumentNullException"><paramref name="array"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="arrayIndex"/> is less than 0</exception>
		/// <exception cref="System.ArgumentException"><paramref name="array"/> does not have sufficient capacity to accommodate the count at the specified index.</exception>
		public void CopyTo(T[] array, int arrayIndex)
		{
			if (_smallList != null) _smallList.CopyTo(array, arrayIndex);
			else _bigList.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Gets the number of elements actually contained in the List&lt;T&gt;.
		/// </summary>
		public int Count
		{
			// Count of the live store; capacity is tracked separately by each store.
			get { return (_smallList != null) ? _smallList.Count : _bigList.Count; }
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the List&lt;T&gt;.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		/// <remarks>This method determines equality using the default equality comparer EqualityComparer&lt;T&gt;.Default 
		/// for T, the type of values in the list.
		/// Removing items from higher indexes is quicker than removing items from lower indexes.</remarks>
		public bool Remove(T item)
		{
			// Remove is a linear search followed by RemoveAt, so it removes only the first match
			// and shifts every later element down by one.
			int i = IndexOf(item);
			if (i >= 0)
			{
				RemoveAt(i);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The explicit IEnumerable&lt;T&gt; implementation hands out the same enumerator as the
		/// public GetEnumerator.
		/// </summary>
		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			if (_smallList != null) return _smallList.GetEnumerator();
			else return _bigList.GetEnumerator();
		}

		#endregion

		#region ---------- advanced methods ----------

		/// <summary>
		/// Gets or sets the total number of elements the internal data structure can hold 
		/// without resizing.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">Capacity is set to a value that 
		/// is less than Count.</exception>
		/// <exception cref="System.OutOfMemoryException">There is not enough memory available 
		/// on the system.</exception>
		public int Capacity
		{
			get 
			{ 
				// For a BigList this is the total length of all its chunks, which need not be a
				// multiple of the chunk length.
				return (_smallList != null) ? _smallList.Capacity : _bigList.Capacity; 
			}
			// The only place that converts between stores: both LList.EnsureCapacity and callers
			// route through here, and every branch leaves exactly one of _smallList and _bigList
			// set.
			set
			{
				// capacity must be at least Count
				if (value < Count) throw new ArgumentOutOfRangeException("value", ExceptionMessages.ArgumentOutOfRange_SmallCapacity);

				// no change? => return
				if (value == Capacity) return;

				// set new capacity
				if (value > 0)
				{
					// A value of at most one chunk means List<T> is used, either kept as it is or
					// created from the BigList.
					if (BigList.IsSmallListSufficient(value))
					{
						// new capacity: small must suffice
						if (_smallList != null)
						{
							// old structure: small? => just set new capacity
							_smallList.Capacity = value;
							return;
						}
						// old structure: big => shrink to small
						_smallList = new List<T>(_bigList);
						// The chunked store is dropped only after the new List<T> has been filled
						// from its items.
						_bigList = null;
						return;
					}
					// new capacity: big required
					if (_smallList != null)
					{
						// old structure: small => enlarge with existing elements
						_bigList = new BigList(this, value, _smallList);
						_smallList = null;
						return;
					}
					// old structure: big => enlarge capacity
					_bigList.Capacity = value;
					return;
				}
				// new capacity = 0
				_smallList = new List<T>();
				// Reached only for value 0, which the check above allows only when Count is 0, so
				// a fresh empty List<T> replaces either store and no items are lost.
				_bigList = null;
			}
		}

		/// <summary>
		/// Adds the elements of the specified collection to the end of the List&lt;T&gt;.
		/// </summary>
		/// <param name="collection">The collection whose elements should be added to the end of the List&lt;T&gt;. The collection itself cannot be null, but it can contain elements that are null, if type T is a reference type.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="collection"/> is null.</exception>
		public void AddRange(IEnumerable<T> collection)
		{
			// Appending is inserting at Count, so AddRange follows InsertRange's null check and
			// growth rules.
			InsertRange(Count, collection);
		}

		/// <summary>
		/// Returns a read-only System.Collections.Generic.IList`1 wrapper for the current collection.
		/// </summary>
		/// <returns>A new ReadOnlyCollection&lt;T&gt; instance that acts as a read-only wrapper around the current List&lt;T&gt;.</returns>
		public ReadOnlyCollection<T> AsReadOnly()
		{
			// The wrapper reads through this list, so later changes to the list show through it.
			return new ReadOnlyCollection<T>(this);
		}

		/// <summary>
		/// Searches the specified range of a list for a specific value, using the 
		/// specified comparer.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="count"></param>
		/// <param name="item"></param>
		/// <param name="comparer"></param>
		/// <returns>
		/// Returns the zero-based index of the element in the list, if <paramref name="item"/>
		/// is found; otherwise, a negative number. 
		/// If item is not found and item is less than one or more elements in the array, the 
		/// negative number returned is the bitwise complement of the index of the first 
		/// element that is larger than item. If item is not found and item is greater than 
		/// any of the elements in the array, the negative number returned is the bitwise 
		/// complement of the index of the last element plus 1. If item is not found and there are 
		/// objects in the array that are equal to item, the returned value is not guaranteed 
		/// to be the first one.
		/// </returns>
		public int BinarySearch(int index, int count, T item, IComparer<T> comparer)
		{
			// Both stores validate index and count before searching; the range must already be
			// sorted by the same ordering that comparer uses.
			if (_smallList != null) return _smallList.BinarySearch(index, count, item, comparer);
			else return _bigList.BinarySearch(index, count, item, comparer);
		}

		/// <summary>
		/// Searches the entire sorted list for an element using the default comparer and 
		/// returns the zero-based index of the element. 
		/// </summary>
		/// <param name="item"></param>
		/// <returns>
		/// [see BinarySearch(int,int,T,IComparer&lt;T&gt;)]
		/// </returns>
		/// <exception cref="System.InvalidOperationException">The default comparer EqualityComparer&lt;T&gt;.Default cannot find an implementation of the IComparable&lt;T&gt; 
		/// generic interface or the System.IComparable interface for type T. </exception>
		public int BinarySearch(T item)
		{
			// Passes a null comparer, which leaves the choice of default ordering to the store.
			return BinarySearch(0, this.Count, item, null);
		}

		/// <summary>
		/// Searches the entire sorted list for an element using the specified comparer and 
		/// returns the zero-based index of the element. 
		/// </summary>
		/// <param name="item"></param>
		/// <param name="comparer"></param>
		/// <returns>
		/// [see BinarySearch(int,int,T,IComparer&lt;T&gt;)]
		/// </returns>
		public int BinarySearch(T item, IComparer<T> comparer)
		{
			return BinarySearch(0, this.Count, item, comparer);
		}

		/// <summary>
		/// Converts the elements in the current LList&lt;T&gt; to another type, and returns a list containing 
		/// the converted elements.
		/// </summary>
		/// <typeparam name="TOutput"></typeparam>
		/// <param name="converter"></param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentException"><paramref name="converter"/> or its return type is null -or- <typeparamref name="TOutput"/> means an invalid type.</exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="converter"/> is null</exception>
		public LList<TOutput> ConvertAll<TOutput>(Converter<T, TOutput> converter)
		{
			if (converter == null) throw new ArgumentNullException("converter");
			// Preallocating Count lets the new list pick small or chunked storage once, instead of
			// converting partway through the loop.
			LList<TOutput> list = new LList<TOutput>(Count);
			// converter runs once per element in index order; if it throws, the partly filled list
			// is discarded and this list is unchanged.
			for (int i = 0; i < Count; i++) list.Add(converter(this[i]));
			return (list);
		}

		/// <summary>
		/// Copies the entire List&lt;T&gt; to a compatible one-dimensional array, starting at the beginning of the target array.
		/// </summary>
		/// <param name="array"></param>
		/// <exception cref="System.ArgumentNullException"><paramref name="array"/> is null</exception>
		public void CopyTo(T[] array)
		{
			CopyTo(array, 0);
		}

		/// <summary>
		/// Copies a range of elements from the List&lt;T&gt; to a compatible one-dimensional 
		/// array, starting at the specified index of the target array.
		/// </summary>
		/// <param name="index">The zero-based index in the source List&lt;T&gt; at which copying begins.</param>
		/// <param name="array">The one-dimensional Array that is the destination of the elements 
		/// copied from List&lt;T&gt;. The Array must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
		/// <param name="count">The number of elements to copy.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="array"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than 0 -or- 
		/// arrayIndex is less than 0.</exception>
		/// <exception cref="System.ArgumentException"><paramref name="index"/> is equal to or greater than the Count of the source List&lt;T&gt;. -or- The destination array is too small to contain the source List&lt;T&gt; at the specified index.</exception>
		public void CopyTo(int index, T[] array, int arrayIndex, int count)
		{
			if (_smallList != null) _smallList.CopyTo(index, array, arrayIndex, count);
			else _bigList.CopyTo(index, array, arrayIndex, count);
		}

		/// <summary>
		/// Determines whether the List&lt;T&gt; contains elements that match the conditions defined by the specified predicate.
		/// </summary>
		/// <param name="match">The System.Predicate&lt;T&gt; delegate that defines the conditions of the elements to search for.</param>
		/// <returns>true if the List&lt;T&gt; contains one or more elements that match the conditions defined by the specified predicate; otherwise, false.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="match"/> is null</exception>
		public bool Exists(Predicate<T> match)
		{
			// FindIndex returns -1 only when nothing matches, so any other result means a match
			// exists; a null match is rejected inside FindIndex.
			return FindIndex(match) != -1;
		}

		/// <summary>
		/// Searches for an element that matches the conditions defined by the specified predicate, and returns the first occurrence within the entire List&lt;T&gt;.
		/// </summary>
		/// <param name="match">The System.Predicate&lt;T&gt; delegate that defines the conditions of the element to search for.</param>
		/// <returns>The first element that matches the conditions defined by the specified predicate, if found; otherwise, the default value for type T.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="match"/> is null</exception>
		public T Find(Predicate<T> match)
		{
			// Returns default(T) when nothing matches, which cannot be told apart from a matching
			// element that equals default(T).
			return (_smallList != null) ? _smallList.Find(match) : _bigList.Find(match);
		}

		/// <summary>
		/// Retrieves all the elements that match the conditions defined by the specified predicate.
		/// </summary>
		/// <param name="match">The System.Predicate&lt;T&gt; delegate that defines the conditions of the elements to search for.</param>
		/// <returns>A List&lt;T&gt; containing all the elements that match the conditions defined by the specified predicate, if found; otherwise, an empty List&lt;T&gt;.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="match"/> is null</exception>
		public LList<T> FindAll(Predicate<T> match) 
		{
			if (match == null) throw new ArgumentNullException("match");
			// Starts at the default capacity and grows by the same rules as Add, switching to
			// chunked storage if the matches outgrow one chunk.
			LList<T> list = new LList<T>();
			for (int i = 0; i < Count; i++)
			{
				// Reads this[i] a second time to add a match; match itself is called once per
				// element.
				if (match(this[i])) list.Add(this[i]);
			}
			return list;
		}

		/// <summary>
		/// Searches for an element that matches the conditions defined by the specified predicate, and returns the zero-based index of the first occurrence within the entire List&lt;T&gt;.
		/// </summary>
		/// <param name="match">The System.Predicate&lt;T&gt; delegate that defines the conditions of the element to search for.</param>
		/// <returns>The zero-based index of the first occurrence of an element that matches the conditions defined by match, if found; otherwise, –1.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="match"/> is null</exception>
		public int FindIndex(Predicate<T> match)
		{
			return (_smallList != null) ? _smallList.FindIndex(match) : _bigList.FindIndex(match);
		}

		/// <summary>
		/// Searches for an element that matches the conditions defined by the specified predicate, 
		/// and returns the zero-based index of the first occurrence within the range of elements 
		/// in the List&lt;T&gt; that extends from the specified index to the last element.
		/// </summary>
		/// <param name="startIndex">The zero-based starting index of the search.</param>
		/// <param name="match">The System.Predicate&lt;T&gt; delegate that defines the conditions of the element to search for.</param>
		/// <returns>The zero-based index of the first occurrence of an element that matches the conditions defined by match, if found; otherwise, –1.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="match"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the range of valid indexes for the <see cref="System.Collections.Generic.List&lt;T&gt;"/></exception>
		public int FindIndex(int startIndex, Predicate<T> match)
		{
			// Searches from startIndex to the end; startIndex equal to Count is accepted and
			// yields -1.
			return (_smallList != null) ? _smallList.FindIndex(startIndex, match) : _bigList.FindIndex(startIndex, match);
		}

		/// <summary>
		/// Searches for an element that matches the conditions defined by the specified predicate, 
		/// and returns the zero-based index of the first occurrence within the range of elements 
		/// in the List&lt;T&gt; that extends from the specified index to the last element.
		/// </summary>
		/// <param name="startIndex">The zero-based starting index of the search.</param>
		/// <param name="count">The number of elements in the section to search.</param>
		/// <param name="match">The System.Predicate&lt;T&gt; delegate that defines the conditions of the element to search for.</param>
		/// <returns>The zero-based index of the first occurrence of an element that matches the conditions defined by match, if found; otherwise, –1.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="match"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the range of valid indexes for the <see cref="System.Collections.Generic.List&lt;T&gt;"/> -or- <paramref name="count"/> is less than 0 -or- startIndex and count do not specify a valid section in the List&lt;T&gt;.</exception>
		public int FindIndex(int startIndex, int count, Predicate<T> match)
		{
			return (_smallList != null) ? _smallList.FindIndex(startIndex, count, match) : _bigList.FindIndex(startIndex, count, match);
		}

		/// <summary>
		/// Searches for an element that matches the conditions defined by the specified predicate, and returns the last occurrence within the entire List&lt;T&gt;.
		/// </summary>
		/// <param name="match">The System.Predicate&lt;T&gt; delegate that defines the conditions of the element to search for.</param>
		/// <returns>The last element that matches the conditions defined by the specified predicate, if found; otherwise, the default value for type T.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="match"/> is null</exception>
		public T FindLast(Predicate<T> match)
		{
			return (_smallList != null) ? _smallList.FindLast(match) : _bigList.FindLast(match);
		}

		/// <summary>
		/// Searches for an element that matches the conditions defined by the specified predicate, and returns the zero-based index of the last occurrence within the entire List&lt;T&gt;.
		/// </summary>
		/// <param name="match">The System.Predicate&lt;T&gt; delegate that defines the conditions of the element to search for.</param>
		/// <returns>The zero-based index of the last occurrence of an element that matches the conditions defined by match, if found; otherwise, –1.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="match"/> is null</exception>
		public int FindLastIndex(Predicate<T> match)
		{
			return (_smallList != null) ? _smallList.FindLastIndex(match) : _bigList.FindLastIndex(match);
		}

		/// <summary>
		///  Searches for an element that matches the conditions defined by the specified predicate, 
		/// and returns the zero-based index of the last occurrence within the range of elements 
		/// in the List&lt;T&gt; that extends from the first element to the specified index.
		/// </summary>
		/// <param name="startIndex">The zero-based starting index of the backward search.</param>
		/// <param name="match">The System.Predicate&lt;T&gt; delegate that defines the conditions of the element to search for.</param>
		/// <returns>The zero-based index of the last occurrence of an element that matches the conditions defined by match, if found; otherwise, –1.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="match"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the range of valid indexes for the <see cref="System.Collections.Generic.List&lt;T&gt;"/></exception>
		public int FindLastIndex(int startIndex, Predicate<T> match)
		{
			// A backward search from startIndex that covers startIndex + 1 elements reaches index
			// 0; e.g. startIndex 5 tests 5, 4, 3, 2, 1 and 0.
			return FindLastIndex(startIndex, startIndex + 1, match);
		}

		/// <summary>
		/// Searches for an element that matches the conditions defined by the specified predicate, 
		/// and returns the zero-based index of the last occurrence within the range of elements 
		/// in the List&lt;T&gt; that contains the specified number of elements and ends at the specified index.
		/// </summary>
		/// <param name="startIndex">The zero-based starting index of the backward search.</param>
		/// <param name="count">The number of elements in the section to search.</param>
		/// <param name="match">The System.Predicate&lt;T&gt; delegate that defines the conditions of the 
		/// element to search for.</param>
		/// <returns>The zero-based index of the last occurrence of an element that matches the conditions
		/// defined by match, if found; otherwise, –1.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="match"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="startIndex"/> is 
		/// outside the range of valid indexes for the <see cref="System.Collections.Generic.List&lt;T&gt;"/></exception>
		public int FindLastIndex(int startIndex, int count, Predicate<T> match)
		{
			return (_smallList != null) ? _smallList.FindLastIndex(startIndex, count, match) : _bigList.FindLastIndex(startIndex, count, match);
		}

		/// <summary>
		/// Performs the specified action on each element of the List&lt;T&gt;.
		/// </summary>
		/// <param name="action">The Action&lt;T&gt; delegate to perform on each element of the List&lt;T&gt;.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="action"/> is null</exception>
		public void ForEach(Action<T> action)
		{
			if (_smallList != null) _smallList.ForEach(action);
			else _bigList.ForEach(action);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the List&lt;T&gt;.
		/// </summary>
		/// <returns>A List&lt;T&gt;.Enumerator for the List&lt;T&gt;.</returns>
		public IEnumerator<T> GetEnumerator()
		{
			// For a List<T> store this returns its struct enumerator boxed as IEnumerator<T>; with
			// either store, changing the list during enumeration makes MoveNext throw.
			if (_smallList != null) return _smallList.GetEnumerator();
			else return _bigList.GetEnumerator();
		}

		/// <summary>
		/// Creates a shallow copy of a range of elements in the source List&lt;T&gt;.
		/// </summary>
		/// <param name="index">The zero-based List&lt;T&gt; index at which the range starts.</param>
		/// <param name="count">The number of elements in the range.</param>
		/// <returns>A shallow copy of a range of elements in the source List&lt;T&gt;.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than 0 -or- 
		/// <paramref name="count"/> is less than 0.</exception>
		/// <exception cref="System.ArgumentException"><paramref name="index"/> and <paramref name="count"/> 
		/// do not denote a valid range of elements in the List&lt;T&gt;.</exception>
		public LList<T> GetRange(int index, int count)
		{
			if (index < 0) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
			if (count < 0) throw new ArgumentOutOfRangeException("count", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
			// Written as Count - index < count so that a large index + count cannot overflow; e.g.
			// Count 10, index 8, count 3 fails because only 2 elements remain.
			if (this.Count - index < count) throw new ArgumentException(ExceptionMessages.Argument_InvalidOffLen);
			// The copy is sized to count, so a range longer than one chunk starts out chunked.
			LList<T> list = new LList<T>(count);
			// i is the exclusive end index; j walks from index to i - 1 and copies element values
			// or references, so the result is a shallow copy.
			for (int i = index + count, j = index; j < i; j++) list.Add(this[j]);
			return list;
		}

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first 
		/// occurrence within the range of elements in the List&lt;T&gt; that extends from 
		/// the specified index to the last element.
		/// </summary>
		/// <param name="item">The object to locate in the List&lt;T&gt;. The value can be null for reference types.</param>
		/// <param name="index">The zero-based starting index of the search. 0 (zero) is valid in an empty list.</param>
		/// <returns>The zero-based index of the first occurrence of item within the range of elements 
		/// in the List&lt;T&gt; that extends from index to the last element, if found; otherwise, –1.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is 
		/// outside the range of valid indexes for the <see cref="LList&lt;T&gt;"/></exception>
		public int IndexOf(T item, int index)
		{
			return (_smallList != null) ? _smallList.IndexOf(item, index) : _bigList.IndexOf(item, index);
		}

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first occurrence 
		/// within the range of elements in the List&lt;T&gt; that starts at the specified index and 
		/// contains the specified number of elements.
		/// </summary>
		/// <param name="item">The object to locate in the List&lt;T&gt;. The value can be null for reference types.</param>
		/// <param name="index">The zero-based starting index of the search. 0 (zero) is valid in an empty list.</param>
		/// <param name="count">The number of elements in the section to search.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is 
		/// outside the range of valid indexes for the <see cref="System.Collections.Generic.List&lt;T&gt;"/> -or- 
		/// <paramref name="count"/> is less than 0 -or- index and count do not specify a valid section 
		/// in the List&lt;T&gt;.</exception>
		public int IndexOf(T item, int index, int count)
		{
			return (_smallList != null) ? _smallList.IndexOf(item, index, count) : _bigList.IndexOf(item, index, count);
		}

		/// <summary>
		/// Inserts the elements of a collection into the List&lt;T&gt; at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the new elements should be inserted.</param>
		/// <param name="collection">The collection whose elements should be inserted into the List&lt;T&gt;. 
		/// The collection itself cannot be null, but it can contain elements that are null, if type 
		/// T is a reference type.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="collection"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less 
		/// than 0 or greater than Count.</exception>
		public void InsertRange(int index, IEnumerable<T> collection)
		{
			if (collection == null) throw new ArgumentNullException("collection");
			if (index < 0 || index > Count) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_Index);

			// Only an ICollection<T> gives a count up front, which allows a single growth step
			// before the bulk insert.
			ICollection<T> c = collection as ICollection<T>;
			if (c != null)
			{
				int count = c.Count;
				// An empty collection changes nothing, not even the store.
				if (count > 0)
				{
					// Growing can switch the store, so the test of _smallList below must come
					// after this call.
					EnsureCapacity(Count + count);
					if (_smallList != null) _smallList.InsertRange(index, collection);
					else _bigList.InsertRange(index, collection);
				}
			}
			else
			{
				// Without a count, each item goes through Insert, which may convert the list to
				// chunked storage partway through; index advances so the items keep their order.
				foreach (T item in collection)
				{
					Insert(index++, item);
				}
			}
		}

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the last 
		/// occurrence within the entire List&lt;T&gt;.
		/// </summary>
		/// <param name="item">The object to locate in the List&lt;T&gt;. The value can be null for reference types.</param>
		/// <returns></returns>
		public int LastIndexOf(T item)
		{
			return (_smallList != null) ? _smallList.LastIndexOf(item) : _bigList.LastIndexOf(item);
		}

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the last occurrence 
		/// within the range of elements in the List&lt;T&gt; that extends from the first element to the specified index.
		/// </summary>
		/// <param name="item">The object to locate in the List&lt;T&gt;. The value can be null for reference types.</param>
		/// <param name="index">The zero-based starting index of the backward search.</param>
		/// <returns>The zero-based index of the last occurrence of item within the range of elements 
		/// in the List&lt;T&gt; that extends from the first element to index, if found; 
		/// otherwise, –1.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is 
		/// outside the range of valid indexes for the <see cref="LList&lt;T&gt;"/></exception>
		public int LastIndexOf(T item, int index)
		{
			return (_smallList != null) ? _smallList.LastIndexOf(item, index) : _bigList.LastIndexOf(item, index);
		}

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the last occurrence 
		/// within the range of elements in the List&lt;T&gt; that contains the specified number 
		/// of elements and ends at the specified index.
		/// </summary>
		/// <param name="item">The object to locate in the List&lt;T&gt;. The value can be null for reference types.</param>
		/// <param name="index">The zero-based starting index of the backward search.</param>
		/// <param name="count">The number of elements in the section to search.</param>
		/// <returns>The zero-based index of the last occurrence of item within the range of 
		/// elements in the List&lt;T&gt; that contains the number of elements specified in 
		/// count and ends at index, if found; otherwise, –1.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is 
		/// outside the range of valid indexes for the <see cref="System.Collections.Generic.List&lt;T&gt;"/> -or- 
		/// count is less than 0 -or- index and count do not specify a valid section in the List&lt;T&gt;.</exception>
		public int LastIndexOf(T item, int index, int count)
		{
			return (_smallList != null) ? _smallList.LastIndexOf(item, index, count) : _bigList.LastIndexOf(item, index, count);
		}

		/// <summary>
		/// Removes all the elements that match the conditions defined by the specified predicate.
		/// </summary>
		/// <param name="match">The System.Predicate&lt;T&gt; delegate that defines the conditions of the elements to remove.</param>
		/// <returns>The number of elements removed from the List&lt;T&gt; .</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="match"/> is null</exception>
		public int RemoveAll(Predicate<T> match)
		{
			// Both stores compact the surviving elements in place and return how many were
			// removed.
			return (_smallList != null) ? _smallList.RemoveAll(match) : _bigList.RemoveAll(match);
		}

		/// <summary>
		/// Removes a range of elements from the List&lt;T&gt;.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than 0 -or- 
		/// <paramref name="count"/> is less than 0.</exception>
		/// <exception cref="System.ArgumentException"><paramref name="index"/> and <paramref name="count"/> do not denote a valid range of elements in the List&lt;T&gt;.</exception>
		public void RemoveRange(int index, int count)
		{
			// Neither store converts back to List<T> after removal, however small the list
			// becomes.
			if (_smallList != null) _smallList.RemoveRange(index, count);
			else _bigList.RemoveRange(index, count);
		}

		/// <summary>
		/// Reverses the order of the elements in the entire List&lt;T&gt;.
		/// </summary>
		public void Reverse()
		{
			Reverse(0, this.Count);
		}

		/// <summary>
		/// Reverses the order of the elements in the specified range.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to reverse.</param>
		/// <param name="count">The number of elements in the range to reverse.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than 0 -or- 
		/// <paramref name="count"/> is less than 0.</exception>
		/// <exception cref="System.ArgumentException"><paramref name="index"/> and <paramref name="count"/> do 
		/// not denote a valid range of elements in the List&lt;T&gt;.</exception>
		public void Reverse(int index, int count)
		{
			if (_smallList != null) _smallList.Reverse(index, count);
			else _bigList.Reverse(index, count);
		}

		/// <summary>
		/// Sorts the elements in the entire List&lt;T&gt; using the default comparer.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">The default comparer EqualityComparer&lt;T&gt;.Default cannot 
		/// find an implementation of the IComparable&lt;T&gt; or System.IComparable generic 
		/// interface for type T.</exception>
		public void Sort()
		{
			// Sorts the full range with a null comparer, which leaves the default ordering to the
			// store.
			Sort(0, Count, null);
		}

		/// <summary>
		/// Sorts the elements in the entire List&lt;T&gt; using the specified IComparer&lt;T&gt;.
		/// </summary>
		/// <param name="comparer">The System.Collections.Generic.IComparer&lt;T&gt; implementation to use when comparing elements, 
		/// or null to use the default comparer EqualityComparer&lt;T&gt;.Default .</param>
		/// <exception cref="System.ArgumentException">The implementation of comparer caused an error during the sort. 
		/// For example, comparer might not return 0 when comparing an item with itself. </exception>
		/// <exception cref="System.InvalidOperationException">comparer is null, and the default comparer EqualityComparer&lt;T&gt;.Default 
		/// cannot find implementation of the IComparable&lt;T&gt; generic interface or the System.IComparable 
		/// interface for type T.</exception>
		public void Sort(IComparer<T> comparer)
		{
			Sort(0, Count, comparer);
		}

		/// <summary>
		/// Sorts the elements in a range of elements in List&lt;T&gt; using the specified comparer.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to sort.</param>
		/// <param name="count">The length of the range to sort.</param>
		/// <param name="comparer">The IComparer implementation to use when comparing elements, or null 
		/// to use the default comparer EqualityComparer&lt;T&gt;.</param>
		/// <exception cref="System.ArgumentException"><paramref name="index"/> and <paramref name="count"/> 
		/// do not specify a valid range in the List&lt;T&gt;. -or- The implementation of comparer 
		/// caused an error during the sort. For example, comparer might not return 0 when comparing 
		/// an item with itself. </exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is 
		/// less than 0. -or- <paramref name="count"/> is less than 0.</exception>
		/// <exception cref="System.InvalidOperationException">comparer is null, and the default comparer 
		/// EqualityComparer&lt;T&gt;.Default cannot find implementation of the IComparable&lt;T&gt; 
		/// generic interface or the System.IComparable interface for type T.</exception>
		public void Sort(int index, int count, IComparer<T> comparer)
		{
			if (_smallList != null) _smallList.Sort(index, count, comparer);
			else _bigList.Sort(index, count, comparer);
		}

		/// <summary>
		/// Sorts the elements in the entire List&lt;T&gt; using the specified System.Comparison&lt;T&gt;.
		/// </summary>
		/// <param name="comparison">The System.Comparison&lt;T&gt; to use when comparing elements.</param>
		/// <exception cref="System.ArgumentException">The comparison caused an error during the sort. 
		/// For example, comparison might not return 0 when comparing an item with itself. </exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="comparison"/> is null</exception>
		/// <exception cref="System.InvalidOperationException">The default comparer EqualityComparer&lt;T&gt;.Default 
		/// cannot find an implementation of the IComparable&lt;T&gt; or System.IComparable generic 
		/// interface for type T.</exception>
		public void Sort(Comparison<T> comparison)
		{
			// The Comparison overload goes to each store's own Comparison overload rather than
			// through Sort(int, int, IComparer<T>).
			if (_smallList != null) _smallList.Sort(comparison);
			else _bigList.Sort(comparison);
		}

		/// <summary>
		/// Copies the elements of the List&lt;T&gt; to a new array.
		/// </summary>
		/// <returns>An array containing copies of the elements of the List&lt;T&gt;.</returns>
		public T[] ToArray()
		{
			// Always a new array of exactly Count elements, independent of later changes to the
			// list.
			if (_smallList != null) return _smallList.ToArray();
			else return _bigList.ToArray();
		}

		/// <summary>
		/// Sets the capacity to the actual number of elements in the List&lt;T&gt;, if that number is less than 90 percent of current capacity.
		/// </summary>
		public void TrimExcess()
		{
			// BigList trims only when Count is below 90% of capacity, and it sets its own capacity
			// directly, so a trimmed BigList stays chunked.
			if (_smallList != null) _smallList.TrimExcess();
			else _bigList.TrimExcess();
		}

		/// <summary>
		/// Determines whether every element in the List&lt;T&gt; matches the conditions defined by the specified predicate.
		/// </summary>
		/// <param name="match">The System.Predicate&lt;T&gt; delegate that defines the conditions to check against the elements.</param>
		/// <returns>true if every element in the List&lt;T&gt; matches the conditions defined by the specified predicate; otherwise, false. If the list has no elements, the return value is true.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="match"/> is null</exception>
		public bool TrueForAll(Predicate<T> match)
		{
			// True for an empty list, since no element can fail match.
			return (_smallList != null) ? _smallList.TrueForAll(match) : _bigList.TrueForAll(match);
		}

		#endregion

		#region ---------- IList / IList<T> ----------

		IEnumerator IEnumerable.GetEnumerator()
		{
			if (_smallList != null) return ((IEnumerable)_smallList).GetEnumerator();
			else return ((IEnumerable)_bigList).GetEnumerator();
		}

		int IList.Add(object value)
		{
			if (value == null)
			{
				if (default(T) != null) return -1;
			}
			try
			{
				// A value of the wrong type makes the cast throw InvalidCastException, which is
				// reported as an ArgumentException naming value.
				this.Add((T)value);
				// Add appends, so the new item's index is Count - 1.
				return this.Count - 1;
			}
			catch (InvalidCastException) 
			{
				throw new ArgumentException(ExceptionMessages.Arg_WrongType, "value"); 
			}
		}

		bool IList.Contains(object value)
		{
			// IsCompatibleObject guards the cast, so a value of the wrong type yields false
			// instead of throwing.
			return IsCompatibleObject(value) && this.Contains((T)value);
		}

		int IList.IndexOf(object value)
		{
			if (IsCompatibleObject(value)) return this.IndexOf((T)value);
			else return -1;
		}

		void IList.Insert(int index, object value)
		{
			if (value == null)
			{
				if (default(T) != null) throw new NullReferenceException();
			}
			try
			{
				// A wrong type surfaces as InvalidCastException from the cast and is turned into
				// ArgumentException; index checks happen in Insert.
				Insert(index, (T)value);
			}
			catch (InvalidCastException) 
			{
				throw new ArgumentException(ExceptionMessages.Arg_WrongType, "value"); 
			}
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		bool IList.IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Values of the wrong type are ignored without error, just as IList.Contains returns false
		/// for them.
		/// </summary>
		void IList.Remove(object value)
		{
			// check compatability
			if (IsCompatibleObject(value)) this.Remove((T)value);
		}
		
		object IList.this[int index]
		{
			// Value-type elements are boxed on the way out.
			get { return this[index]; }
			set 
			{
				// check compatability
				if (value == null)
				{
					// A null cannot be cast to a value-type T, so it is rejected before the cast
					// is tried.
					if (default(T) != null) throw new ArgumentNullException("value");
				}
				try
				{
					this[index] = (T)value;
				}
				catch (InvalidCastException) 
				{
					throw new ArgumentException(ExceptionMessages.Arg_WrongType, "value");
				}
			}
		}

		void ICollection.CopyTo(Array array, int index)
		{
			// Uses the non-generic ICollection.CopyTo of the live store, which accepts an Array of
			// any element type that can hold the items.
			if (_smallList != null) ((ICollection)_smallList).CopyTo(array, index);
			else ((ICollection)_bigList).CopyTo(array, index);
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get
			{
				// CompareExchange installs the new object only if none is set yet, so concurrent
				// first callers all return the same instance.
				if (_syncRoot == null) System.Threading.Interlocked.CompareExchange(ref _syncRoot, new object(), null);
				return _syncRoot;
			}
		}

		bool ICollection<T>.IsReadOnly
		{
			get { return false; }
		}

		#endregion

		#region ---------- internals ----------

		/// <summary>
		/// Growth rule for the whole list: an empty list gets 4, a List&lt;T&gt; doubles, a BigList
		/// grows by 30%, and any result below min is raised to min. Setting Capacity may switch
		/// stores; e.g. a BigList of capacity 10000 grows to 13000, while a List&lt;T&gt; of
		/// capacity 6000 doubles to 12000, which exceeds an 8192-item chunk and so becomes a
		/// BigList.
		/// </summary>
		private void EnsureCapacity(int min)
		{
			if (Capacity < min)
			{
				int newCapacity;
				if (Capacity == 0) newCapacity = 4;
				else if (_smallList != null) newCapacity = 2 * Capacity;
				else newCapacity = (int)(130L * Capacity / 100);
				// Makes one growth step always enough; e.g. inserting 50 items into an empty list
				// asks for 50, not 4.
				if (newCapacity < min) newCapacity = min;
				this.Capacity = newCapacity;
			}
		}

		/// <summary>
		/// True when value can be cast to T: an instance of T, or null when default(T) is null,
		/// which holds for reference types and Nullable&lt;T&gt;.
		/// </summary>
		private static bool IsCompatibleObject(object value)
		{
			// check compatability
			if (value is T) return true;
				// null object => true if T is a reference type
			else if (value == null) return (default(T) == null);
			else return false;
		}

		#endregion

		#region ---------- internal BigList ----------

		/// <summary>
		/// Chunked store: item i lives in _items[i &gt;&gt; CHUNK_SHIFT][i &amp; CHUNK_MASK], so
		/// with 8192-item chunks index 8200 is chunk 1, slot 8. Every chunk but the last has length
		/// 1 &lt;&lt; CHUNK_SHIFT, the last is sized so the chunk lengths add up to _capacity, and
		/// slots at or past _size hold default(T).
		/// </summary>
		private sealed class BigList : IEnumerable<T>, ICollection
		{
			/// <summary>
			/// Compared by reference in InsertRange to detect the owning list being inserted into
			/// itself.
			/// </summary>
			private LList<T> _owner;
			private T[][] _items;
			/// <summary>
			/// Number of slots in use; always at most _capacity.
			/// </summary>
			private int _size;
			private int _capacity;
			/// <summary>
			/// Incremented by every change, including indexer sets, and checked by Enumerator so it
			/// can fail fast.
			/// </summary>
			private int _version;

			#region ---------- BigList internals ----------

			/// <summary>
			/// Capacity given to an empty BigList on its first growth.
			/// </summary>
			private const int DEFAULT_CAPACITY = 4;

			/// <summary>
			/// Shared zero-length chunk array, used when capacity drops to 0.
			/// </summary>
			private static readonly T[][] EMPTY_ARRAY = new T[0][];
			/// <summary>
			/// Base-2 logarithm of the chunk length, fixed per T by the static constructor;
			/// CHUNK_MASK equals (1 &lt;&lt; CHUNK_SHIFT) - 1.
			/// </summary>
			private static readonly int CHUNK_SHIFT;
			private static readonly int CHUNK_MASK;

			/// <summary>
			/// Derives the chunk length for T from an estimated item size, so that one chunk stays
			/// near 85000 bytes and never exceeds it by more than one item.
			/// </summary>
			static BigList()
			{
				// determine item size
				Type itemType = typeof(T);
				// Enums are sized as Int64, which is at least as large as any enum's underlying
				// type.
				if (itemType != null && itemType.IsEnum) itemType = typeof(Int64);
				int itemSize;
				if (itemType == typeof(Boolean)) itemSize = 1;
				else if (itemType == typeof(Byte)) itemSize = 1;
				else if (itemType == typeof(SByte)) itemSize = 1;
				else if (itemType == typeof(Char)) itemSize = 2;
				else if (itemType == typeof(Decimal)) itemSize = 16;
				else if (itemType == typeof(Double)) itemSize = 8;
				else if (itemType == typeof(Single)) itemSize = 4;
				else if (itemType == typeof(Int32)) itemSize = 4;
				else if (itemType == typeof(UInt32)) itemSize = 4;
				else if (itemType == typeof(Int64)) itemSize = 8;
				else if (itemType == typeof(UInt64)) itemSize = 8;
				else if (itemType == typeof(Int16)) itemSize = 2;
				else if (itemType == typeof(UInt16)) itemSize = 2;
				else if (itemType.IsValueType)
				{
					// Other structs use their marshalled size; if Marshal.SizeOf throws, 8 bytes
					// is assumed.
					try { itemSize = Marshal.SizeOf(itemType); }
					catch { itemSize = 8; }
				}
				else if (Environment.Is64BitProcess) itemSize = 8;
				else itemSize = 4;

				// chunk size is approx 85000 bytes
				int chunkSize = 85000 / itemSize;

				// shift and mask
				CHUNK_MASK = 1;
				CHUNK_SHIFT = 1;
				// Adds one bit to the mask while doubling it stays below chunkSize, which gives
				// the largest power of two not above chunkSize + 1. For Int32, itemSize 4 gives
				// chunkSize 21250, and the loop stops at shift 14 and mask 16383, so a chunk holds
				// 16384 items or 65536 bytes. References in a 64-bit process give shift 13, or
				// 8192 items. A struct larger than 85000 bytes gives chunkSize 0, and the chunk
				// length stays at 2.
				while ((CHUNK_MASK << 1) < chunkSize) 
				{
					CHUNK_MASK = (CHUNK_MASK << 1) | 1;
					CHUNK_SHIFT++;
				}
			}

			#endregion

			#region ---------- BigList constructors ----------

			/// <summary>
			/// Allocates all chunks for capacity up front; _size starts at 0.
			/// </summary>
			internal BigList(LList<T> owner, int capacity)
			{
				if (capacity < 0) throw new ArgumentOutOfRangeException("capacity", ExceptionMessages.ArgumentOutOfRange_SmallCapacity);
				_owner = owner;

				// calculate chunk number
				int n = (((capacity - 1) >> CHUNK_SHIFT) + 1);
				// n is the chunk count, the ceiling of capacity divided by the chunk length;
				// capacity 0 gives (-1 >> shift) + 1 = 0 chunks. With 8192-item chunks, capacity
				// 10000 gives 2 chunks: one full chunk, and a last one of ((10000 - 1) &
				// CHUNK_MASK) + 1 = 1808 slots, so the total is exactly 10000.
				_items = new T[n][];

				// fill all chunks except the last one
				for (int i = 0; i < n - 1; i++)
					_items[i] = new T[1 << CHUNK_SHIFT];

				// fill last chunk
				if (n > 0) _items[n - 1] = new T[(((capacity - 1) & CHUNK_MASK) + 1)];

				// set capacity
				_capacity = capacity;
			}

			/// <summary>
			/// The caller passes the collection's count as capacity, so the appends below normally
			/// need no growth.
			/// </summary>
			internal BigList(LList<T> owner, int capacity, IEnumerable<T> coll) 
				: this(owner, capacity)
			{

				if (coll != null)
				{
					foreach (T item in coll) Add(item);
				}
			}

			#endregion

			/// <summary>
			/// True when capacity fits in at most one chunk, i.e. capacity &lt;= 1 &lt;&lt;
			/// CHUNK_SHIFT; 0 and negative values count as small. With 8192-item chunks, 8192 is
			/// small and 8193 is not. LList uses this same test for every choice of store.
			/// </summary>
			internal static bool IsSmallListSufficient(int capacity)
			{
				if (capacity < 0) return true;
				int n = (((capacity - 1) >> CHUNK_SHIFT) + 1);
				return (n <= 1);
			}

			#region ----- basic functions, no O(n) -----

			/// <summary>
			/// appends an item to the end
			/// </summary>
			/// <param name="item"></param>
			internal void Add(T item)
			{
				// Normally a no-op, because LList.EnsureCapacity grows the BigList before calling
				// Add.
				if (_size == _capacity) EnsureCapacity(_size + 1);
				// Writes into slot _size, then makes the item visible by incrementing _size.
				_items[_size >> CHUNK_SHIFT][_size & CHUNK_MASK] = item;
				_size++;
				_version++;
			}

			/// <summary>
			/// Null is searched with == null, and EqualityComparer is used only for non-null items;
			/// both branches scan across chunks using the shift and the mask.
			/// </summary>
			internal int IndexOf(T item)
			{
				// implementation: List<T>.IndexOf

				if (item == null)
				{
					for (int i = 0; i < _size; i++)
					{
						if (_items[i >> CHUNK_SHIFT][i & CHUNK_MASK] == null) return i;
					}
				}
				else
				{
					// The default comparer is fetched once per call, not once per element.
					EqualityComparer<T> c = EqualityComparer<T>.Default;
					for (int i = 0; i < _size; i++)
					{
						if (c.Equals(_items[i >> CHUNK_SHIFT][i & CHUNK_MASK], item)) return i;
					}
				}
				return -1;
			}

			internal void Insert(int index, T item)
			{
				// implementation: List<T>.Insert

				if (index > _size) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_ListInsert);
				if (_size == _capacity) EnsureCapacity(_size + 1);
				// Moves the _size - index elements from index up one slot, across chunk
				// boundaries, to open slot index; appending at index == _size needs no move.
				if (index < _size) JaggedArray.Shift(_items, index, index + 1, _size - index, CHUNK_SHIFT, CHUNK_MASK);
				_items[index >> CHUNK_SHIFT][index & CHUNK_MASK] = item;
				_size++;
				_version++;
			}

			/// <summary>
			/// BigList's own growth rule: doubles while the result still fits in one chunk,
			/// otherwise adds 30%, and never grows to less than the requested capacity. The product
			/// is computed in long so it cannot overflow int; e.g. 20000 becomes 26000.
			/// </summary>
			private void EnsureCapacity(int capacity)
			{
				if (_capacity < capacity)
				{
					int newCapacity;
					if (_capacity == 0) newCapacity = DEFAULT_CAPACITY;
					else if (2 * _capacity <= 1 << CHUNK_SHIFT) newCapacity = 2 * _capacity;
					else newCapacity = (int)(130L * _capacity / 100);
					if (newCapacity < capacity) newCapacity = capacity;
					// Setting Capacity reallocates every chunk and copies the items.
					this.Capacity = newCapacity;
				}
			}

			internal void RemoveAt(int index)
			{
				// implementation: List<T>.RemoveAt

				if (index >= _size) throw new ArgumentOutOfRangeException("index");
				// _size is decremented first, so it now names the last used slot; elements after
				// index move down one and the old last slot is cleared. E.g. removing index 2 of 5
				// moves 2 elements from 3 down to 2 and clears slot 4.
				_size--;
				if (index < _size) JaggedArray.Shift(_items, index + 1, index, _size - index, CHUNK_SHIFT, CHUNK_MASK);
				// Clearing the vacated slot keeps the rule that slots past _size hold default(T),
				// so no reference is retained there.
				_items[_size >> CHUNK_SHIFT][_size & CHUNK_MASK] = default(T);
				_version++;
			}

			internal T this[int index]
			{
				get
				{
					if (index >= _size) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_Index);
					return _items[index >> CHUNK_SHIFT][index & CHUNK_MASK];
				}
				set
				{
					if (index >= _size) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_Index);
					_items[index >> CHUNK_SHIFT][index & CHUNK_MASK] = value;
					// Setting an element also changes the version, so enumerators fail even after
					// an in-place replacement.
					_version++;
				}
			}

			internal void Clear()
			{
				if (_size > 0)
				{
					// Only used slots need clearing, since the rest already hold default(T);
					// capacity and chunks are kept.
					JaggedArray.Clear(_items, 0, _size, CHUNK_SHIFT, CHUNK_MASK);
					_size = 0;
				}
				// The version changes even when the list was already empty.
				_version++;
			}

			/// <summary>
			/// Same scan as IndexOf, returning true at the first hit.
			/// </summary>
			internal bool Contains(T item)
			{
				// implementation: List<T>.Contains

				if (item == null)
				{
					for (int i = 0; i < _size; i++)
					{
						if (_items[i >> CHUNK_SHIFT][i & CHUNK_MASK] == null) return true;
					}
				}
				else
				{
					EqualityComparer<T> c = EqualityComparer<T>.Default;
					for (int i = 0; i < _size; i++)
					{
						if (c.Equals(_items[i >> CHUNK_SHIFT][i & CHUNK_MASK], item)) return true;
					}
				}
				return false;
			}

			internal void CopyTo(T[] array, int arrayIndex) 
			{
				JaggedArray.Copy(_items, 0, array, arrayIndex, _size, CHUNK_SHIFT, CHUNK_MASK);
			}

			internal int Count
			{
				get { return _size; }
			}

			internal int Capacity
			{
				get
				{
					return _capacity;
				}
				set
				{
					// capacity must be at least Count
					if (value < _size) throw new ArgumentOutOfRangeException("value", ExceptionMessages.ArgumentOutOfRange_SmallCapacity);

					// do something only if size changed
					if (value != _capacity)
					{
						// if set value is greater than 0 increase element in chunk array
						if (value > 0)
						{
							// Rebuilds the whole chunk array: full chunks, then a last chunk of
							// ((value - 1) & CHUNK_MASK) + 1 slots. E.g. growing 10000 to 13000
							// with 8192-item chunks gives chunks of 8192 and 4808, and then the
							// _size items are copied over.
							int n = (((value - 1) >> CHUNK_SHIFT) + 1);
							T[][] newItems = new T[n][];
							for (int i = 0; i < n - 1; i++) newItems[i] = new T[1 << CHUNK_SHIFT];
							newItems[n - 1] = new T[(((value - 1) & CHUNK_MASK) + 1)];
							// Only _size items are copied, so every new slot holds default(T).
							if (_size > 0) JaggedArray.Copy(_items, 0, newItems, 0, _size, CHUNK_SHIFT, CHUNK_MASK);
							_items = newItems;
						}
						// otherwise the _capacity is set to 0, dispose chunk array
						else _items = EMPTY_ARRAY;

						// set new _capacity
						_capacity = value;
					}
				}
			}

			#endregion

			#region ---------- methods that might use O(n) ----------

			/// <summary>
			/// Each call returns a new boxed Enumerator that records the current _version.
			/// </summary>
			public IEnumerator<T> GetEnumerator()
			{ return new Enumerator(this); }

			IEnumerator IEnumerable.GetEnumerator()
			{ return new Enumerator(this); }

			/// <summary>
			/// Fail-fast enumerator: _index is the next slot to read, 0 before the first MoveNext
			/// and _size + 1 after the end.
			/// </summary>
			private struct Enumerator : IEnumerator<T>
			{
				private BigList _list;
				private int _index;
				private T _current;
				private int _version;

				internal Enumerator(BigList list)
				{
					_list = list;
					_index = 0;
					_current = default(T);
					// The recorded version is compared on every MoveNext and Reset to detect
					// changes to the list.
					_version = _list._version;
				}

				/// <summary>
				/// Returns default(T) before the first MoveNext and after the last one, instead of
				/// throwing.
				/// </summary>
				public T Current { get { return _current; } }

				public void Dispose() { }


				object IEnumerator.Current
				{
					get
					{
						// The non-generic Current throws in those two states, which it detects by
						// _index being 0 or _size + 1.
						if (_index == 0 || _index == _list._size + 1) throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumOpCantHappen);
						return _current;
					}
				}

				public bool MoveNext()
				{
					// Reads the slot and advances only when the list is unchanged; a change to the
					// list throws even after the last item has been read.
					if (_version == _list._version && _index < _list._size)
					{
						_current = _list._items[_index >> CHUNK_SHIFT][_index & CHUNK_MASK];
						_index++;
						return true;
					}
					else if (_version != _list._version) throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumFailedVersion);
					else
					{
						// Parks _index at _size + 1 so the non-generic Current can tell that
						// enumeration has ended.
						_index = _list._size + 1;
						_current = default(T);
						return false;
					}
				}

				public void Reset()
				{
					if (_version != _list._version) throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumFailedVersion);
					_index = 0;
					_current = default(T);
				}
			}


			internal int BinarySearch(int index, int count, T item, IComparer<T> comparer)
			{
				// implementation: List<T>.BinarySearch

				if (index < 0) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
				if (count < 0) throw new ArgumentOutOfRangeException("count", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
				// Same overflow-free range check as in GetRange: index + count must not pass
				// _size.
				if (_size - index < count) throw new ArgumentException(ExceptionMessages.Argument_InvalidOffLen);

				// The search runs over the chunked items through JaggedArray, using the same shift
				// and mask.
				return JaggedArray.BinarySearch(_items, index, count, item, comparer, CHUNK_SHIFT, CHUNK_MASK);
			}

			internal void CopyTo(int index, T[] array, int arrayIndex, int count) 
			{
				// implementation: List<T>.CopyTo

				if (_size - index < count) throw new ArgumentException(ExceptionMessages.Argument_InvalidOffLen, "arrayIndex");
				JaggedArray.Copy(_items, index, array, arrayIndex, count, CHUNK_SHIFT, CHUNK_MASK);
			}

			internal T Find(Predicate<T> match)
			{
				// implementation: List<T>.Find

				if (match == null) throw new ArgumentNullException("match");
				for (int i = 0; i < _size; i++)
				{
					// The first match is returned; default(T) is returned when nothing matches.
					if (match(_items[i >> CHUNK_SHIFT][i & CHUNK_MASK]))
						return _items[i >> CHUNK_SHIFT][i & CHUNK_MASK];
				}
				return default(T);
			}

			internal int FindIndex(Predicate<T> match)
			{
				// implementation: List<T>.FindIndex

				return FindIndex(0, _size, match); 
			}

			/// <summary>
			/// Validates like List&lt;T&gt;.FindIndex: startIndex may equal _size only together
			/// with count 0, which yields -1.
			/// </summary>
			internal int FindIndex(int startIndex, int count, Predicate<T> match)
			{
				// implementation: List<T>.FindIndex

				if (startIndex > _size) throw new ArgumentOutOfRangeException("startIndex", ExceptionMessages.ArgumentOutOfRange_Index);
				if (count < 0 || startIndex > _size - count) throw new ArgumentOutOfRangeException("count", ExceptionMessages.ArgumentOutOfRange_Count);
				if (match == null) throw new ArgumentNullException("match");
				// i is the exclusive end of the searched range.
				int i = startIndex + count;
				for (int j = startIndex; j < i; j++)
				{
					if (match(_items[j >> CHUNK_SHIFT][j & CHUNK_MASK])) return j;
				}
				return -1;
			}

			internal int FindIndex(int startIndex, Predicate<T> match)
			{
				// implementation: List<T>.FindIndex

				return FindIndex(startIndex, _size - startIndex, match);
			}

			internal T FindLast(Predicate<T> match)
			{
				// implementation: List<T>.FindLast

				if (match == null) throw new ArgumentNullException("match");
				// Scans from the last item down, so the match with the highest index wins.
				for (int i = _size - 1; i >= 0; i--)
				{
					if (match(_items[i >> CHUNK_SHIFT][i & CHUNK_MASK]))
						return _items[i >> CHUNK_SHIFT][i & CHUNK_MASK];
				}
				return default(T);
			}

			internal int FindLastIndex(Predicate<T> match)
			{
				// implementation: List<T>.FindLastIndex

				return FindLastIndex(_size - 1, _size, match);
			}

			/// <summary>
			/// Backward search over the count items that end at startIndex, i.e. indexes startIndex
			/// down to startIndex - count + 1.
			/// </summary>
			internal int FindLastIndex(int startIndex, int count, Predicate<T> match)
			{
				// implementation: List<T>.ValidateStartIndexForLastMethods

				if (match == null) throw new ArgumentNullException("match");
				// An empty list accepts only startIndex -1, which is what FindLastIndex(match)
				// passes when _size is 0, so that call returns -1 without error.
				if (_size == 0) 
				{
					// verify that startIndex is -1 when the list is empty
					if (startIndex != -1) throw new ArgumentOutOfRangeException("startIndex", ExceptionMessages.ArgumentOutOfRange_Index); 
				}
				else
				{
					// verify that startIndex is valid for non-empty list
					if (startIndex >= _size) throw new ArgumentOutOfRangeException("startIndex", ExceptionMessages.ArgumentOutOfRange_Index); 
				}
				// The range must not run below index 0: startIndex 4 with count 6 fails, while
				// count 5 reaches exactly index 0.
				if (count < 0 || startIndex - count + 1 < 0) throw new ArgumentOutOfRangeException("count", ExceptionMessages.ArgumentOutOfRange_Count);

				// max is exclusive; e.g. startIndex 9 and count 3 test 9, 8 and 7.
				int max = startIndex - count;
				for (int i = startIndex; i > max; i--)
				{
					if (match(_items[i >> CHUNK_SHIFT][i & CHUNK_MASK])) return i;
				}
				return -1;
			}

			/// <summary>
			/// Calls action on each item from index 0 upward, rereading _size on every pass.
			/// </summary>
			internal void ForEach(Action<T> action)
			{
				// implementation: List<T>.ForEach

				if (action == null) throw new ArgumentNullException("action");
				for (int i=0; i<_size; i++)
				{
					action(_items[i >> CHUNK_SHIFT][i & CHUNK_MASK]);
				}
			}

			internal int IndexOf(T item, int index)
			{

				// implementation: List<T>.IndexOf

				if (index > _size) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_Index);
				// Searches from index to the end; index equal to _size is accepted and finds
				// nothing.
				if (item == null)
				{
					for (int i = index; i < _size; i++)
					{
						if (_items[i >> CHUNK_SHIFT][i & CHUNK_MASK] == null) return i;
					}
				}
				else
				{
					EqualityComparer<T> c = EqualityComparer<T>.Default;
					for (int i = index; i < _size; i++)
					{
						if (c.Equals(_items[i >> CHUNK_SHIFT][i & CHUNK_MASK], item)) return i;
					}
				}
				return -1;
			}

			internal int IndexOf(T item, int index, int count)
			{
				// implementation: List<T>.IndexOf

				if (index > _size) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_Index);
				// count must fit between index and _size, checked without computing index + count
				// first.
				if (count < 0 || index > _size - count) throw new ArgumentOutOfRangeException("count", ExceptionMessages.ArgumentOutOfRange_Count);
				int end = index + count;
				if (item == null)
				{
					for (int i = index; i < end; i++)
					{
						if (_items[i >> CHUNK_SHIFT][i & CHUNK_MASK] == null) return i; 
					}
				}
				else
				{
					EqualityComparer<T> c = EqualityComparer<T>.Default;
					for (int i = index; i < end; i++)
					{
						if (c.Equals(_items[i >> CHUNK_SHIFT][i & CHUNK_MASK], item)) return i; 
					}
				}
				return -1;
			}

			/// <summary>
			/// Mirrors LList.InsertRange inside the chunked store; for an ICollection&lt;T&gt;,
			/// LList has already grown the capacity, so the EnsureCapacity below then changes
			/// nothing.
			/// </summary>
			internal void InsertRange(int index, IEnumerable<T> collection)
			{
				// implementation: List<T>.InsertRange

				if (collection == null) throw new ArgumentNullException("collection");
				if (index < 0 || index > _size) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_Index);

				ICollection<T> c = collection as ICollection<T>;
				if (c != null)
				{
					int count = c.Count;
					if (count > 0)
					{
						EnsureCapacity(_size + count);
						// Opens a gap of count slots at index by moving the tail up; the old
						// contents of the gap are overwritten below.
						if (index < _size) JaggedArray.Shift(_items, index, index + count, _size - index, CHUNK_SHIFT, CHUNK_MASK);
						// Inserting the owning list into itself: count equals _size, and its items
						// were just moved, so the gap is filled from the array itself. The head
						// [0, index) is copied to index, then the moved tail, now at index +
						// count, is copied to 2 * index. E.g. [a,b,c] inserted at index 1 becomes
						// a, a, b, c, b, c.
						if (_owner == c)
						{
							JaggedArray.Shift(_items, 0, index, index, CHUNK_SHIFT, CHUNK_MASK);
							JaggedArray.Shift(_items, index + count, 2 * index, _size - index, CHUNK_SHIFT, CHUNK_MASK);
						}
						else
						{
							// Writes each item into consecutive gap slots; the count reported by
							// ICollection<T> must match what enumeration yields.
							foreach (T item in collection)
							{
								_items[index >> CHUNK_SHIFT][index & CHUNK_MASK] = item;
								index++;
							}
						}
						// _size grows only after the gap has been filled.
						_size += count;
					}
				}
				else
				{
					// Without a count, each item goes through Insert, which shifts the tail once
					// per item.
					foreach (T item in collection)
					{
						Insert(index++, item);
					}
				}
				// One version change covers the bulk insert; on the per-item path each Insert has
				// already changed it too.
				_version++;
			}

			internal int LastIndexOf(T item)
			{
				// implementation: List<T>.LastIndexOf

				if (_size == 0) return -1;
				// Searches all items backward, starting from the last.
				return LastIndexOf(item, _size - 1, _size);
			}

			/// <summary>
			/// Backward search over the count items that end at index; an empty list returns -1 for
			/// any index or count.
			/// </summary>
			internal int LastIndexOf(T item, int index, int count)
			{
				// implementation: List<T>.LastIndexOf

				if (Count != 0 && (index < 0)) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
				if (Count != 0 && (count < 0)) throw new ArgumentOutOfRangeException("count", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
				if (_size == 0) return -1;
				if (index >= _size) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_BiggerThanCollection);
				// count may reach down to index 0 but no further; e.g. index 4 allows a count of
				// up to 5.
				if (count > (index + 1)) throw new ArgumentOutOfRangeException("count", ExceptionMessages.ArgumentOutOfRange_BiggerThanCollection);

				// min is the lowest index tested, inclusive: index 9 and count 3 give min 7.
				int min = index - count + 1;
				if (item == null)
				{
					for (int i = index; i >= min; i--)
					{
						if (_items[i >> CHUNK_SHIFT][i & CHUNK_MASK] == null) return i;
					}
				}
				else
				{
					EqualityComparer<T> c = EqualityComparer<T>.Default;
					for (int i = index; i >= min; i--)
					{
						if (c.Equals(_items[i >> CHUNK_SHIFT][i & CHUNK_MASK], item)) return i;
					}
				}
				return -1;
			}

			internal int LastIndexOf(T item, int index)
			{
				// implementation: List<T>.LastIndexOf

				if (index >= _size) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_Index);
				// Searches from index down to 0, covering index + 1 items.
				return LastIndexOf(item, index, index + 1);
			}

			/// <summary>
			/// Compacts in a single pass: i is the next slot to keep and j scans ahead past
			/// matching items. E.g. removing even numbers from [1,2,3,4]: i stops at 1, 3 is moved
			/// down to slot 1, 4 is skipped, leaving [1,3] and returning 2.
			/// </summary>
			internal int RemoveAll(Predicate<T> match)
			{
				// implementation: List<T>.RemoveAll

				if (match == null) throw new ArgumentNullException("match");

				int i = 0;
				while (i < _size && !match(_items[i >> CHUNK_SHIFT][i & CHUNK_MASK])) i++;
				// With no match, nothing changes, not even the version.
				if (i >= _size) return 0;

				int j;
				for (j = i + 1; j < _size; )
				{
					while (j < _size && match(_items[j >> CHUNK_SHIFT][j & CHUNK_MASK])) j++;
					// Copies the next surviving item down; once j reaches _size the loop ends.
					if (j < _size)
					{
						_items[i >> CHUNK_SHIFT][i & CHUNK_MASK] = _items[j >> CHUNK_SHIFT][j & CHUNK_MASK];
						i++;
						j++;
					}
				}
				// Clears the slots from i up to the old _size so they hold default(T).
				JaggedArray.Clear(_items, i, _size - i, CHUNK_SHIFT, CHUNK_MASK);
				int removed = _size - i;
				_size = i;
				_version++;
				return removed;
			}

			internal void RemoveRange(int index, int count)
			{
				// implementation: List<T>.RemoveRange

				if (index < 0) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
				if (count < 0) throw new ArgumentOutOfRangeException("count", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
				if (_size - index < count) throw new ArgumentException(ExceptionMessages.Argument_InvalidOffLen);
				// count 0 is valid and leaves both the list and the version unchanged.
				if (count > 0)
				{
					// After the decrement, _size - index is the length of the tail that moves down
					// from index + count; the count vacated slots at the new end are then cleared.
					_size -= count;
					if (index < _size) JaggedArray.Shift(_items, index + count, index, _size - index, CHUNK_SHIFT, CHUNK_MASK);
					JaggedArray.Clear(_items, _size, count, CHUNK_SHIFT, CHUNK_MASK);
					_version++;
				}
			}

			internal void Reverse(int index, int count)
			{
				// implementation: List<T>.Reverse

				if (index < 0) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
				if (count < 0) throw new ArgumentOutOfRangeException("count", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
				if (_size - index < count) throw new ArgumentException(ExceptionMessages.Argument_InvalidOffLen);
				// Swaps pairs from both ends inward; in an odd-length range the middle item stays
				// in place.
				for (int start = index, end = (index + count) - 1; start < end; start++, end--)
				{
					T temp = _items[start >> CHUNK_SHIFT][start & CHUNK_MASK];
					_items[start >> CHUNK_SHIFT][start & CHUNK_MASK] = _items[end >> CHUNK_SHIFT][end & CHUNK_MASK];
					_items[end >> CHUNK_SHIFT][end & CHUNK_MASK] = temp;
				}
				_version++;
			}

			internal void Sort(int index, int count, IComparer<T> comparer)
			{
				// implementation: List<T>.Sort

				if (index < 0) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
				if (count < 0) throw new ArgumentOutOfRangeException("count", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
				if (_size - index < count) throw new ArgumentException(ExceptionMessages.Argument_InvalidOffLen);
				// Sorting is handed to JaggedArray on the chunked layout; the version changes even
				// if the order stays the same.
				JaggedArray.Sort(_items, index, count, comparer, CHUNK_SHIFT, CHUNK_MASK);
				_version++;
			}

			internal void Sort(Comparison<T> comparison)
			{
				// implementation: List<T>.Sort

				if (comparison == null) throw new ArgumentNullException("comparison");
				// An empty list skips building the comparer and leaves the version unchanged.
				if (_size > 0)
				{
					// Wraps comparison in a FunctorComparer<T> and sorts the full range through
					// the IComparer<T> overload.
					IComparer<T> c = new FunctorComparer<T>(comparison);
					Sort(c);
				}
			}

			internal void Sort(IComparer<T> comparer)
			{
				Sort(0, Count, comparer);
			}

			internal T[] ToArray()
			{
				// The array holds exactly _size elements; spare capacity is not copied.
				T[] array = new T[_size];
				JaggedArray.Copy(_items, 0, array, 0, _size, CHUNK_SHIFT, CHUNK_MASK);
				return array;
			}

			internal void TrimExcess()
			{
				// Trims only when at least 10% of capacity is unused: capacity 10000 gives a
				// threshold of 9000, so 8500 items trim capacity to 8500 while 9500 items keep
				// 10000.
				int threshold = (int)(((double)_capacity) * 0.9);
				// Trimming reallocates all chunks through the Capacity setter, and _size 0
				// releases every chunk.
				if (_size < threshold) Capacity = _size;
			}

			internal bool TrueForAll(Predicate<T> match)
			{
				// implementation: List<T>.TrueForAll

				if (match == null) throw new ArgumentNullException("match");
				for (int i = 0; i < _size; i++)
				{
					if (!match(_items[i >> CHUNK_SHIFT][i & CHUNK_MASK]))
						return false;
				}
				return true;
			}

			#endregion

			#region ---------- BigList interface implementations ----------

			/// <summary>
			/// Non-generic copy used by LList's ICollection.CopyTo; it checks array, rank and lower
			/// bound before copying.
			/// </summary>
			void ICollection.CopyTo(Array array, int index)
			{
				if (array == null) throw new ArgumentNullException("array");
				if (array.Rank != 1) throw new ArgumentException(ExceptionMessages.Arg_RankMultiDimNotSupported);
				if (index < array.GetLowerBound(0)) throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
				if (array.GetUpperBound(0) + 1 - index < Count) throw new ArgumentException(ExceptionMessages.Argument_InvalidOffLen);

				try
				{
					// If the target array cannot hold the element type, the copy's
					// ArrayTypeMismatchException is reported as an ArgumentException instead.
					JaggedArray.Copy(_items, 0, array, index, _size, CHUNK_SHIFT, CHUNK_MASK);
				}
				catch(ArrayTypeMismatchException)
				{ 
					throw new ArgumentException(ExceptionMessages.Argument_InvalidArrayType);
				}
			}

			int ICollection.Count
			{
				get { return _size; }
			}

			bool ICollection.IsSynchronized
			{
				get { return false; }
			}

			object ICollection.SyncRoot
			{
				get { return null; }
			}

			#endregion
		}

		#endregion


	}
}
