/*
 * Keeps a bounded cache of key/value pairs that drops the least recently used entries once the sum
 * of their weights passes a limit. A Dictionary maps each key to an LRUCacheEntry node, and the
 * same nodes form a doubly linked list ordered from most recently used (_first) to least recently
 * used (_last). Every mutating method must update the dictionary, the list and the running _weight
 * together. Writes and successful reads move a node to the front, and Purge then drops nodes from
 * the rear until _weight is within _limit. The Keys and Values views hold no data of their own and
 * read the cache's list directly. Defining DEBUG here keeps the Conditional("DEBUG") weight
 * helpers and the Debug.Assert calls compiled, including the one in Purge that removes the evicted
 * key from the dictionary, so weight tracking and eviction depend on this line.
 */
#define DEBUG

using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// An implementation of LRU (least recently used) cache.
	/// 
	/// This implementation uses a hashtable and a double-linked-list. The most recently used items are
	/// put to the head of the list. If a maximum size or weight is exceeded, the least recently used items 
	/// are removed from the rear of the queue and from the hash table.
	/// </summary>
	public class LRUCache<TKey, TValue> : IDictionary<TKey, TValue>
	{
		/// <summary>
		/// An entry in the hashtable and list.
		/// </summary>
		private class LRUCacheEntry
		{
			/// <summary>
			/// Previous points toward the more recently used end and Next toward the less recently
			/// used end; both are null while the node is outside the list.
			/// </summary>
			internal LRUCacheEntry Previous;
			internal LRUCacheEntry Next;
			/// <summary>
			/// The key is fixed at construction, so the node can always be found again in the
			/// dictionary under the same key, while value and weight change only together through
			/// SetValueAndWeight.
			/// </summary>
			internal readonly TKey Key;
			private TValue _value;
			/// <summary>
			/// Holds the weight WeightOf returned, which is never negative. The cache subtracts
			/// exactly this stored number when the node leaves, so the total stays consistent even
			/// if the weight function would now give another result.
			/// </summary>
			private ulong _weight;

			/// <summary>
			/// Gets the weight.
			/// </summary>
			/// <value>The weight.</value>
			internal ulong Weight
			{
				[DebuggerStepThrough]
				get { return _weight; }
			}

			/// <summary>
			/// Gets the value.
			/// </summary>
			/// <value>The value.</value>
			internal TValue Value
			{
				[DebuggerStepThrough]
				get { return _value; }
			}

			/// <summary>
			/// Set value and new weigth.
			/// </summary>
			/// <param name="value">The value.</param>
			/// <param name="weigth">The weigth.</param>
			internal void SetValueAndWeight(TValue value, ulong weigth)
			{
				// Value and weight are replaced together so the stored weight always belongs to
				// the stored value; the indexer subtracts the old weight before this call and adds
				// the new one after it.
				_weight = weigth;
				_value = value;
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="LRUCacheEntry"/> class.
			/// </summary>
			/// <param name="key">The key.</param>
			/// <param name="value">The value.</param>
			/// <param name="weight">The weight.</param>
			[DebuggerStepThrough]
			internal LRUCacheEntry(TKey key, TValue value, ulong weight)
			{
				Key = key;
				_value = value;
				_weight = weight;
			}

			/// <summary>
			/// Implicit conversion into a key value pair.
			/// </summary>
			/// <param name="entry">The entry.</param>
			/// <returns>A key value pair.</returns>
			[DebuggerStepThrough]
			public static implicit operator KeyValuePair<TKey, TValue>(LRUCacheEntry entry)
			{
				// Used by the enumerator, CopyTo, First, Last and the RemoveAll filters; a null
				// entry throws NullReferenceException here because entry.Key is read.
				return new KeyValuePair<TKey, TValue>(entry.Key, entry.Value);
			}

		} // class LRUCacheEntry

		/// <summary>
		/// Abstract base class for key and value collections.
		/// </summary>
		/// <typeparam name="TKeyOrValue">Either <see cref="TKey"/> or <see cref="TValue"/></typeparam>
		private abstract class AbstractKeyValueColletion<TKeyOrValue>
		{
			/// <summary>
			/// The Cache.
			/// </summary>
			protected readonly LRUCache<TKey, TValue> Cache;

			/// <summary>
			/// Initializes a new instance of the <see cref="AbstractKeyValueColletion&lt;TKey, TValue&gt;"/> class.
			/// </summary>
			/// <param name="cache">The cache.</param>
			protected AbstractKeyValueColletion(LRUCache<TKey, TValue> cache)
			{
				// A view keeps a reference to the live cache, so Count and enumeration always
				// reflect its current content rather than a snapshot.
				Cache = cache;
			}

			#region ICollection<KeyOrValue> Members

			/// <summary>
			/// Always throws <see cref="NotSupportedException"/> because this collection is read only.
			/// </summary>
			/// <param name="item"></param>
			/// <exception cref="NotSupportedException">always</exception>
			public void Add(TKeyOrValue item)
			{
				// Add, Clear and Remove all throw because the views are read-only; changes must go
				// through the cache itself.
				throw new NotSupportedException("The method or operation is not implemented.");
			}

			/// <summary>
			/// Always throws <see cref="NotSupportedException"/> because this collection is read only.
			/// </summary>
			/// <exception cref="NotSupportedException">always</exception>
			public void Clear()
			{
				throw new NotSupportedException("The method or operation is not implemented.");
			}

			#endregion

			#region Collection<KeyOrValue> Members

			/// <summary>
			/// Gets the number of elements.
			/// </summary>
			/// <value>The number of elements.</value>
			public int Count
			{
				// This is the number of entries, which equals the total weight only when every
				// entry weighs 1.
				[DebuggerStepThrough]
				get { return Cache.Count; }
			}

			/// <summary>
			/// Determines whether the collection is read only.
			/// </summary>
			/// <value><c>true</c> if the collection is read only; otherwise, <c>false</c>.</value>
			public bool IsReadOnly
			{
				[DebuggerStepThrough]
				get { return true; }
			}

			/// <summary>
			/// Always throws <see cref="NotSupportedException"/> because this collection is read only.
			/// </summary>
			/// <param name="item"></param>
			/// <exception cref="NotSupportedException">always</exception>
			public bool Remove(TKeyOrValue item)
			{
				throw new NotSupportedException("The method or operation is not implemented.");
			}

			#endregion

		} // class AbstractKeyValueColletion

		/// <summary>
		/// The collection of keys.
		/// </summary>
		private sealed class KeyCollection : AbstractKeyValueColletion<TKey>, ICollection<TKey>
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="KeyCollection"/> class.
			/// </summary>
			/// <param name="cache">The cache.</param>
			internal KeyCollection(LRUCache<TKey, TValue> cache)
				: base(cache)
			{
			}

			/// <summary>
			/// Determines whether the key is contained in the hashtable
			/// </summary>
			/// <param name="item">An item.</param>
			/// <returns>
			/// <c>true</c> if item is contained in the hashtable; otherwise, <c>false</c>.
			/// </returns>
			[DebuggerStepThrough]
			public bool Contains(TKey item)
			{
				// Looks the key up in the dictionary without moving the entry, so a membership
				// test does not change the eviction order.
				return Cache.ContainsKey(item);
			}

			/// <summary>
			/// Copies the elements to the specified array.
			/// </summary>
			/// <param name="array">The array that is the destination of the elements copied from the <see cref="Cache"/>. The <see cref="Array"/> must have zero-based indexing.</param>
			/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
			/// <exception cref="ArgumentNullException"><paramref name="array"/> is <c>null</c>.</exception> 
			/// <exception cref="ArgumentOutOfRangeException"><paramref name="arrayIndex"/> is less than 0.</exception> 
			/// <exception cref="ArgumentException">The number of elements in the source keyvalue collection is greater than the available space from <paramref name="arrayIndex"/> to the end of the destination array.</exception>
		    [DebuggerStepThrough]
			public void CopyTo(TKey[] array, int arrayIndex)
			{
				if (array == null) throw new ArgumentNullException("array");
				if (arrayIndex < 0) throw new ArgumentOutOfRangeException("arrayIndex");
				// The last condition rejects the call when fewer than Count slots remain from
				// arrayIndex. For example, with 3 entries and an array of length 5, arrayIndex 2
				// is accepted (slots 2 to 4) and arrayIndex 3 throws because 5 - 3 < 3.
				if (arrayIndex >= array.Length || array.Length - Count < arrayIndex) throw new ArgumentException("arrayIndex");

				// Keys are written in list order, most recently used first, and reading them does
				// not reorder the list.
				for (LRUCacheEntry entry = Cache._first; entry != null; entry = entry.Next)
				{
					array[arrayIndex] = entry.Key;
					++arrayIndex;
				}
			}

			#region IEnumerable<TKey> Members

			/// <summary>
			/// Returns an enumerator that iterates through a collection.
			/// </summary>
			/// <returns>An <see cref="IEnumerator"/> object that can be used to iterate through the collection.</returns>
			public IEnumerator<TKey> GetEnumerator()
			{
				// Delegates to the cache's own enumerator, which walks the linked list from
				// _first, so keys come out most recently used first.
				foreach (KeyValuePair<TKey, TValue> pair in Cache)
				{
					yield return pair.Key;
				}
			}

			#endregion

			#region IEnumerable Members

			IEnumerator IEnumerable.GetEnumerator()
			{
				foreach (KeyValuePair<TKey, TValue> pair in Cache)
				{
					yield return pair.Key;
				}
			}

			#endregion

		} // class KeyCollection

		/// <summary>
		/// The collection of values.
		/// </summary>
		private sealed class ValueCollection : AbstractKeyValueColletion<TValue>, ICollection<TValue>
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="ValueCollection"/> class.
			/// </summary>
			/// <param name="cache">The cache.</param>
			internal ValueCollection(LRUCache<TKey, TValue> cache)
				: base(cache)
			{
			}

			/// <summary>
			/// Determines whether the value is contained in the collection.
			/// </summary>
			/// <param name="item">The item.</param>
			/// <returns><c>true</c> if the collection contains <paramref name="item"/>; otherwise, <c>false</c>.</returns>
			public bool Contains(TValue item)
			{
				// Values are not indexed, so this walks every entry, an O(n) search. It compares
				// with the default equality comparer for TValue and leaves the order untouched.
				for (LRUCacheEntry entry = Cache._first; entry != null; entry = entry.Next)
				{
					if (EqualityComparer<TValue>.Default.Equals(entry.Value, item))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Copies the elements to the specified array.
			/// </summary>
			/// <param name="array">The array that is the destination of the elements copied from the <see cref="Cache"/>. The <see cref="Array"/> must have zero-based indexing.</param>
			/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
			/// <exception cref="ArgumentNullException"><paramref name="array"/> is <c>null</c>.</exception> 
			/// <exception cref="ArgumentOutOfRangeException"><paramref name="arrayIndex"/> is less than 0.</exception> 
			/// <exception cref="ArgumentException">The number of elements in the source keyvalue collection is greater than the available space from <paramref name="arrayIndex"/> to the end of the destination array.</exception>
		    [DebuggerStepThrough]
			public void CopyTo(TValue[] array, int arrayIndex)
			{
				if (array == null) throw new ArgumentNullException("array");
				if (arrayIndex < 0) throw new ArgumentOutOfRangeException("arrayIndex");
				// Same range rule as the key CopyTo: at least Count free slots must remain from
				// arrayIndex to the end of the array.
				if (arrayIndex >= array.Length || array.Length - Count < arrayIndex) throw new ArgumentException("arrayIndex");

				for (LRUCacheEntry entry = Cache._first; entry != null; entry = entry.Next)
				{
					array[arrayIndex] = entry.Value;
					++arrayIndex;
				}
			}

			#region IEnumerable<TValue> members

			/// <summary>
			/// Returns an enumerator that iterates through a collection.
			/// </summary>
			/// <returns>An <see cref="IEnumerator"/> object that can be used to iterate through the collection.</returns>
			public IEnumerator<TValue> GetEnumerator()
			{
				// Values follow the same most-recently-used-first order as the keys, so the nth
				// key and the nth value belong to the same entry as long as the cache is not
				// changed in between.
				foreach (KeyValuePair<TKey, TValue> pair in Cache)
				{
					yield return pair.Value;
				}
			}

			#endregion

			#region IEnumerable Members

			IEnumerator IEnumerable.GetEnumerator()
			{
				foreach (KeyValuePair<TKey, TValue> pair in Cache)
				{
					yield return pair.Value;
				}
			}

			#endregion

		} // class ValueCollection
		#region Fields and properties

		/// <summary>
		/// The limit.
		/// </summary>
		private readonly ulong _limit;

		/// <summary>
		/// The weight function.
		/// </summary>
		private readonly Fun2<TKey, TValue, int> _weightOf;
		
		/// <summary>
		/// The hashtable.
		/// </summary>
		private readonly Dictionary<TKey, LRUCacheEntry> _dict;

		/// <summary>
		/// The first entry in the double linked list.
		/// </summary>
		private LRUCacheEntry _first;
		
		/// <summary>
		/// The last entry in the double linked list.
		/// </summary>
		private LRUCacheEntry _last;
		
		/// <summary>
		/// The current weight of the Cache.
		/// </summary>
		private ulong _weight;

		#endregion

		#region Ctors

		/// <summary>
		/// Initializes a new instance of the <see cref="LRUCache&lt;TKey, TValue&gt;"/> class.
		/// </summary>
		/// <param name="capacity">The initial capacity.</param>
		/// <param name="limit">The limit.</param>
		/// <param name="weightOf">The per entry weight function.</param>
		/// <param name="comparer">The equality comparer.</param>
		/// <exception cref="ArgumentOutOfRangeException">if <paramref name="limit"/> is less than 0</exception>
		/// <exception cref="ArgumentNullException">if <paramref name="weightOf"/> is <c>null</c></exception>
		public LRUCache(int capacity, long limit, Fun2<TKey, TValue, int> weightOf, IEqualityComparer<TKey> comparer)
		{
			// check args
			if (limit < 0) throw new ArgumentOutOfRangeException("limit");
			// All arguments are checked before any field is set, so a rejected call builds no
			// cache. The comparer is required too, and a null one throws ArgumentNullException.
			if (weightOf == null) throw new ArgumentNullException("weightOf");
			if (comparer == null) throw new ArgumentNullException("comparer");

			// do init

			_limit = (ulong)limit;
			// The limit is stored as ulong after the negative check, so the comparison in Purge is
			// unsigned. With a limit of 0, every entry with a positive weight is evicted right
			// after it is added, while entries of weight 0 are never evicted.
			_weightOf = weightOf;
			
			// choose constructor depending on whether the capacity is specified or not.
			if (capacity >= 0)
			{
				// A non-negative capacity presizes the dictionary; the overloads without a
				// capacity pass -1 to reach the other branch.
				_dict = new Dictionary<TKey, LRUCacheEntry>(capacity, comparer);
			}
			else
			{
				_dict = new Dictionary<TKey, LRUCacheEntry>(comparer);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LRUCache&lt;TKey, TValue&gt;"/> class.
		/// </summary>
		/// <param name="capacity">The initial capacity.</param>
		/// <param name="limit">The limit.</param>
		/// <param name="weightOf">The per entry weight function.</param>
		/// <param name="comparer">The equality comparer.</param>
		/// <exception cref="ArgumentOutOfRangeException">if <paramref name="limit"/> is less than 0.</exception>
		/// <exception cref="ArgumentNullException">if <paramref name="weightOf"/> is <c>null</c>.</exception>
		public LRUCache(int capacity, int limit, Fun2<TKey, TValue, int> weightOf, IEqualityComparer<TKey> comparer)
			: this(capacity, (long)limit, weightOf, comparer)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LRUCache&lt;TKey, TValue&gt;"/> class.
		/// </summary>
		/// <param name="limit">The limit.</param>
		/// <param name="weightOf">The per entry weight function.</param>
		/// <param name="comparer">The equality comparer.</param>
		/// <exception cref="ArgumentOutOfRangeException">if <paramref name="limit"/> is less than 0.</exception>
		/// <exception cref="ArgumentNullException">if <paramref name="weightOf"/> is <c>null</c>.</exception>
		public LRUCache(long limit, Fun2<TKey, TValue, int> weightOf, IEqualityComparer<TKey> comparer)
			: this(-1, limit, weightOf, comparer)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LRUCache&lt;TKey, TValue&gt;"/> class.
		/// </summary>
		/// <param name="capacity">The initial capacity.</param>
		/// <param name="limit">The limit.</param>
		/// <param name="weightOf">The per entry weight function.</param>
		/// <exception cref="ArgumentOutOfRangeException">if <paramref name="limit"/> is less than 0.</exception>
		/// <exception cref="ArgumentNullException">if <paramref name="weightOf"/> is <c>null</c>.</exception>
		public LRUCache(int capacity, int limit, Fun2<TKey, TValue, int> weightOf)
			: this(capacity, (long)limit, weightOf, EqualityComparer<TKey>.Default)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LRUCache&lt;TKey, TValue&gt;"/> class.
		/// </summary>
		/// <param name="limit">The limit.</param>
		/// <param name="weightOf">The per entry weight function.</param>
		/// <exception cref="ArgumentOutOfRangeException">if <paramref name="limit"/> is less than 0.</exception>
		/// <exception cref="ArgumentNullException">if <paramref name="weightOf"/> is <c>null</c>.</exception>
		public LRUCache(int limit, Fun2<TKey, TValue, int> weightOf, IEqualityComparer<TKey> comparer)
			: this(-1, (long)limit, weightOf, comparer)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LRUCache&lt;TKey, TValue&gt;"/> class.
		/// </summary>
		/// <param name="limit">The limit.</param>
		/// <param name="weightOf">The per entry weight function.</param>
		/// <exception cref="ArgumentOutOfRangeException">if <paramref name="limit"/> is less than 0.</exception>
		/// <exception cref="ArgumentNullException">if <paramref name="weightOf"/> is <c>null</c>.</exception>
		public LRUCache(int limit, Fun2<TKey, TValue, int> weightOf)
			: this(-1, (long)limit, weightOf, EqualityComparer<TKey>.Default)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LRUCache&lt;TKey, TValue&gt;"/> class with a constant weight of <c>1</c>.
		/// </summary>
		/// <param name="limit">The limit.</param>
		/// <param name="comparer">The comparer.</param>
		/// <exception cref="ArgumentOutOfRangeException">if <paramref name="limit"/> is less than 0.</exception>
		/// <exception cref="ArgumentNullException">if <paramref name="comparer"/> is <c>null</c> .</exception>
		/// <remarks>Since the weight function is <c>1</c> for all items, the cache is bounded by the maximum number of items.</remarks>
		public LRUCache(int limit, IEqualityComparer<TKey> comparer)
			: this(limit, limit, ConstantWeight, comparer)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LRUCache&lt;TKey, TValue&gt;"/> class with a constant weight of <c>1</c> and the default comparer.
		/// </summary>
		/// <param name="limit">The limit.</param>
		/// <exception cref="ArgumentOutOfRangeException">if <paramref name="limit"/> is less than 0.</exception>
		/// <remarks>Since the weight function is <c>1</c> for all items, the cache is bounded by the maximum number of items.</remarks>
		public LRUCache(int limit)
			: this(limit, limit, ConstantWeight, EqualityComparer<TKey>.Default)
		{
		}

		#endregion

		#region helper methods

		/// <summary>
		/// The constant weight method.
		/// </summary>
		/// <param name="key">not used</param>
		/// <param name="value">not used.</param>
		/// <returns>always <c>1</c>.</returns>
		private static int ConstantWeight(TKey key, TValue value)
		{
			// With this weight each entry counts 1, so _weight equals Count and the limit is a
			// maximum number of entries. LRUCache(100) passes 100 as both capacity and limit, and
			// the 101st distinct key evicts the least recently used one.
			return 1;
		}

		/// <summary>
		/// Calls the weight function, checks the result and casts it into an <see cref="Int32"/>
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		/// <returns>the weight.</returns>
		/// <exception cref="InvalidOperationException">The result of calling the weight function was negative.</exception>
		/// <remarks>All the weight functions used are specified to return <see cref="Int32">Ints</see> but all the internal
		/// code below uses <see cref="UInt64">ulongs</see> so we have to check the bounds because the signature of our weight
		/// functions do not allow negative numbers.</remarks>
		private ulong WeightOf(TKey key, TValue value)
		{
			// The int result is widened to long so its sign can be tested before the cast to
			// ulong. Without the test, a weight of -1 would wrap to a huge unsigned value and
			// Purge would empty the cache.
			long weight = _weightOf(key, value);
			// The exception comes before the cache is touched, because every caller computes the
			// weight first.
			if (weight < 0) throw new InvalidOperationException(String.Format(Strings.WeightOfItemIsNegative, key, value, weight));
			return (ulong)weight;
		}

		/// <summary>
		/// Removes this entry from the linked list.
		/// </summary>
		/// <param name="entry">The entry to remove from the list.</param>
		/// <remarks>Sets the forward and backward link of the entry to <c>null</c>.</remarks>
		private void RemoveFromList(LRUCacheEntry entry)
		{
			// Unlinks the node in constant time by handling each end separately. For a single-node
			// list both end branches apply, so _first and _last both become null.
			if (_first == entry)
			{
				Debug.Assert(entry.Previous == null);
				_first = entry.Next;
			}
			else
			{
				// since entry != _first Previous must not be null. else _first == entry would be true.
				entry.Previous.Next = entry.Next;
			}

			if (_last == entry)
			{
				Debug.Assert(entry.Next == null);
				_last = entry.Previous;
			}
			else
			{
				// since entry != _last Next must not be null. else _last == entry would be true.
				entry.Next.Previous = entry.Previous;
			}

			// Clearing both links marks the node as outside the list, so AddToFront can relink it
			// without carrying stale neighbours.
			entry.Next = null;
			entry.Previous = null;
		}

		/// <summary>
		/// Adds the entry to the front of the list.
		/// </summary>
		/// <param name="entry">The entry to add to the front of the list.</param>
		private void AddToFront(LRUCacheEntry entry)
		{
			// Links the node before the current head. On an empty list _first is null, so the node
			// becomes the head here and the tail in the check below.
			entry.Next = _first;
			if(_first != null)
			{
				_first.Previous = entry;
			}
			_first = entry;
			entry.Previous = null;
			
			if(_last == null)
			{
				_last = entry;
			}
		}

		/// <summary>
		/// Moves the entry to the front of the list.
		/// </summary>
		/// <param name="entry">The entry to move.</param>
		private void MoveToFront(LRUCacheEntry entry)
		{
			// Removing and re-adding works for every position, including a node already at the
			// front, which simply becomes the head again.
			RemoveFromList(entry);
			AddToFront(entry);
		}

		/// <summary>
		/// Adds the weight of the newly added entry.
		/// </summary>
		/// <param name="newWeight">The weight of the newly added entry.</param>
		[Conditional("DEBUG")]
		private void AddWeight(ulong newWeight)
		{
			// newWeight is always less than int.MaxValue because WeightOf converts result of call the weight method
			// which is an int (it is guaranteed not to be negative at that point).
			Debug.Assert(newWeight <= long.MaxValue);

			// Count is an int, so at most int.MaxValue entries of at most int.MaxValue each sum to
			// less than 2^62, which keeps _weight within long.MaxValue as asserted here.
			Debug.Assert(_weight <= long.MaxValue);

			_weight += newWeight;
		}

		/// <summary>
		/// Removes the weight for a removed entry.
		/// </summary>
		/// <param name="oldWeight">The weight to remove.</param>
		[Conditional("DEBUG")]
		private void RemoveWeight(ulong oldWeight)
		{
			// cannot remove from empty cache
			Debug.Assert(_weight >= oldWeight);

			// Callers pass the weight stored in the node being removed, so the total returns
			// exactly to what it was before that node was added.
			_weight -= oldWeight;
		}

		/// <summary>
		/// Purge from back while to heigth is greater than limit.
		/// </summary>
		[DebuggerStepThrough]
		private void Purge()
		{
			// Evicts from the rear, the least recently used end, one node per pass until the total
			// fits. For example, with limit 10 and weights 4 (rear) and 5, adding 3 at the front
			// gives 12; the rear 4 is dropped and 8 remain. A new entry heavier than the limit
			// ends up evicting everything, itself included.
			while (_weight > _limit)
			{
				// if _weight is greater than _limit we must have at least one entry.
				Debug.Assert(_last != null);

				// All three steps read _last, and RemoveFromList moves _last to its predecessor,
				// so unlinking must stay the final step.
				RemoveWeight(_last.Weight);
				Debug.Assert(_dict.Remove(_last.Key));
				RemoveFromList(_last);
			}
		}

		#endregion

		#region IDictionary<TKey, TValue> Members

		/// <summary>
		/// Adds an element with the provided key and value.
		/// </summary>
		/// <param name="key">The object to use as the key of the element to add.</param>
		/// <param name="value">The object to use as the value of the element to add.</param>
		/// <exception cref="ArgumentNullException">if <paramref name="key"/> is <c>null</c>.</exception>
		/// <exception cref="InvalidOperationException">if the weight fucntion returns a negative result.</exception>
		public void Add(TKey key, TValue value)
		{
			// The weight is computed and the dictionary insert done before the list changes. A
			// negative weight, or a duplicate key that makes Dictionary.Add throw
			// ArgumentException, therefore leaves the cache as it was.
			ulong weight = WeightOf(key, value);
			LRUCacheEntry entry = new LRUCacheEntry(key, value, weight);
			_dict.Add(key, entry);
			
			AddToFront(entry);
			AddWeight(weight);
			// The new node is at the front, so older entries go first. The new entry itself is
			// evicted only when its own weight exceeds the limit.
			Purge();
		}

		/// <summary>
		/// Determines whether the hashtable contains the specific key.
		/// </summary>
		/// <param name="key">The key to locate in the hashtable.</param>
		/// <returns><c>true</c> if the hashtable contains an element with the specified key; otherwise, <c>false</c>.</returns>
		/// <exception cref="ArgumentNullException">if <paramref name="key"/> is <c>null</c>.</exception>
		[DebuggerStepThrough]
		public bool ContainsKey(TKey key)
		{
			// Unlike TryGetValue and the indexer, this lookup does not move the entry, so checking
			// a key does not protect it from eviction.
			return _dict.ContainsKey(key);
		}

		/// <summary>
		/// Gets an <see cref="ICollection&lt;TKey&gt;"/> containing the keys of the <see cref="Cache"/>.
		/// </summary>
		/// <value>the keys collection.</value>
		public ICollection<TKey> Keys
		{
			// NOTE: cached keys here seem pointless because LRUCache deliberately does not have an event to inform when items are changed.

			[DebuggerStepThrough]
			get { return new KeyCollection(this); }
		}

		/// <summary>
		/// Removes the element with the specified key from the <see cref="Cache"/>.
		/// </summary>
		/// <param name="key">The key of the element to remove.</param>
		/// <returns>
		/// <c>true</c> if the element is successfully removed; otherwise, <c>false</c>.
		/// </returns>
		/// <exception cref="ArgumentNullException">if <paramref name="key"/> is <c>null</c>.</exception>
		public bool Remove(TKey key)
		{
			LRUCacheEntry entry;
			// Removing an absent key returns false and changes nothing. A found entry leaves the
			// weight total, the dictionary and the list together, and no Purge is needed because
			// the total only shrinks.
			if(_dict.TryGetValue(key,out entry))
			{
				RemoveWeight(entry.Weight);
				_dict.Remove(key);
				RemoveFromList(entry);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the value associated with the specified key.
		/// </summary>
		/// <param name="key">The key whose value to get.</param>
		/// <param name="value">When this method returns, the value associated with the specified key, if the key is found;
		/// otherwise, the default value for the type of the <paramref name="value"/> parameter.</param>
		/// <returns><c>true</c> if the <see cref="Cache"/> contains an element with the specified key; otherwise, <c>false</c> .</returns>
		/// <exception cref="ArgumentNullException">if <paramref name="key"/> is <c>null</c>.</exception>
		public bool TryGetValue(TKey key, out TValue value)
		{
			LRUCacheEntry entry;
			if (_dict.TryGetValue(key, out entry))
			{
				// A successful lookup counts as a use: the entry moves to the front, so reading
				// through TryGetValue changes First, Last and the enumeration order.
				MoveToFront(entry);
				value = entry.Value;
				return true;
			}

			// A missed key leaves the order unchanged.
			value = default(TValue);
			return false;
		}

		/// <summary>
		/// Gets an <see cref="ICollection&lt;TValue&gt;" /> containing the values in the <see cref="Cache"/> .
		/// </summary>
		/// <value>the values collection.</value>
		public ICollection<TValue> Values
		{
			// NOTE: caching the _values does not seem sensible because LRUCache does not have an event to inform if items are changed.
			
			[DebuggerStepThrough]
			get
			{
				return new ValueCollection(this);
			}
		}

		/// <summary>
		/// Gets or sets the element with the specified key.
		/// </summary>
		/// <exception cref="InvalidOperationException">if the weight fucntion returns a negative result.</exception>
		public TValue this[TKey key]
		{
			// The dictionary indexer throws KeyNotFoundException for a missing key before
			// MoveToFront runs, so a failed read leaves the list unchanged. A successful read
			// moves the entry to the front, as TryGetValue does.
			get
			{
				// get entry from hashtable
				LRUCacheEntry entry = _dict[key];

				// move entry to first position in list
				MoveToFront(entry);

				// return value
				return entry.Value;
			}
			// Setting adds or replaces, unlike Add, which throws on an existing key. The weight is
			// computed first, so a negative weight throws before anything changes.
			set
			{
				// calculate weight
				ulong newWeight = WeightOf(key, value);

				// add/set entry
				LRUCacheEntry currentEntry;
				// An existing node is updated in place and moved to the front. For example, with
				// limit 10, A weighing 2 at the rear and B weighing 3, setting A to a value of
				// weight 9 gives 12; A is now at the front, so Purge drops B and 9 remain.
				if(_dict.TryGetValue(key,out currentEntry))
				{
					// an entry exists

					// fix total weight by removing old weight
					RemoveWeight(currentEntry.Weight);

					// set new value and weight
					currentEntry.SetValueAndWeight(value, newWeight);

					// fix total weight by adding new weight
					AddWeight(newWeight);

					// move to first position in list
					MoveToFront(currentEntry);
				}
				else
				{
					// no entry exists

				    currentEntry = new LRUCacheEntry(key, value, newWeight);

					_dict.Add(key, currentEntry);
					AddToFront(currentEntry);
					AddWeight(currentEntry.Weight);
				}
				
				// purge if necessary
				Purge();
			}
		}

		#endregion

		#region ICollection<KeyValuePair<TKey,TValue>> Members

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <param name="item">The item to add.</param>
		/// <exception cref="InvalidOperationException">if the weight fucntion returns a negative result.</exception>
		[DebuggerStepThrough]
		public void Add(KeyValuePair<TKey, TValue> item)
		{
			// Goes through Add, so a duplicate key throws and Purge runs as for any single insert.
			this.Add(item.Key, item.Value);
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		[DebuggerStepThrough]
		public void Clear()
		{
			// Resets the dictionary, both list ends and the weight together; the old nodes are
			// dropped as a whole rather than unlinked one by one.
			_dict.Clear();
			_first = null;
			_last = null;
			_weight = 0;
		}

		/// <summary>
		/// Determines whether the collection contains the specific KeyValuePair.
		/// </summary>
		/// <param name="item">The item to locate in the collection.</param>
		/// <returns><c>true</c> if item is contained in the collection; otherwise, <c>false</c>.</returns>
		public bool Contains(KeyValuePair<TKey, TValue> item)
		{
			LRUCacheEntry entry;
			// The key is looked up without moving the entry, and the values are compared with
			// Object.Equals, so two null values count as equal.
			if(_dict.TryGetValue(item.Key, out entry) && Object.Equals(item.Value, entry.Value))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Copies the elements to the specified array.
		/// </summary>
		/// <param name="array">The array that is the destination of the elements copied from the <see cref="Cache"/>. The <see cref="Array"/> must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is <c>null</c>.</exception> 
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="arrayIndex"/> is less than 0.</exception> 
		/// <exception cref="ArgumentException">The number of elements in the source keyvalue collection is greater than the available space from <paramref name="arrayIndex"/> to the end of the destination array.</exception>
        [DebuggerStepThrough]
		public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			if (array == null) throw new ArgumentNullException("array");
			if (arrayIndex < 0) throw new ArgumentOutOfRangeException("arrayIndex");
			if (arrayIndex >= array.Length || array.Length - Count < arrayIndex) throw new ArgumentException("arrayIndex");

			// Pairs are written most recently used first, the same order as enumeration.
			for (LRUCacheEntry entry = _first; entry != null; entry = entry.Next)
			{
				array[arrayIndex] = (KeyValuePair<TKey, TValue>)entry;
				++arrayIndex;
			}
		}

		/// <summary>
		/// Gets the number of elements.
		/// </summary>
		/// <value>The number of elements.</value>
		/// <remarks>Not to be confused with the weight!</remarks>
		public int Count
		{
			[DebuggerStepThrough]
			get { return _dict.Count; }
		}

		/// <summary>
		/// Determines whether the collection is read only.
		/// </summary>
		/// <value><c>true</c> if the collection is read only; otherwise, <c>false</c>.</value>
		public bool IsReadOnly
		{
			[DebuggerStepThrough]
			get { return false; }
		}

		/// <summary>
		/// Removes the specified KeyValuePair from the collection.
		/// </summary>
		/// <param name="item">The item.</param>
		[DebuggerStepThrough]
		public bool Remove(KeyValuePair<TKey, TValue> item)
		{
			// The entry under that key is removed only when its value matches the pair's value,
			// compared as in Contains.
			return Contains(item) && this.Remove(item.Key);
		}

		#endregion

		#region IEnumerable<KeyValuePair<TKey,TValue>> Members

		/// <summary>
		/// Returns an enumerator that iterates through the entires in the cache.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> object that can be used to iterate through the entries in the cache.</returns>
		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			// Walks the list from _first by following Next without reordering anything, so
			// iterating does not count as a use.
			for (LRUCacheEntry entry = _first; entry != null; entry = entry.Next)
			{
				yield return (KeyValuePair<TKey, TValue>)entry;
			}
		}

		#endregion

		#region IEnumerable Members

		[DebuggerStepThrough]
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		#region Bulk methods

		/// <summary>
		/// Adds all entries in keyvalue pair.
		/// </summary>
		/// <param name="values">The values.</param>
		/// <exception cref="InvalidOperationException">if the weight fucntion returns a negative result.</exception>
		[DebuggerStepThrough]
		public void AddRange(IEnumerable<KeyValuePair<TKey, TValue>> values)
		{
			// Each pair goes through Add, so Purge runs after every item. With a limit smaller
			// than the batch, later items of the same batch can evict earlier ones, and a
			// duplicate key throws partway, keeping the items added before it.
			foreach (KeyValuePair<TKey, TValue> item in values)
			{
				this.Add(item.Key, item.Value);
			}
		}

		/// <summary>
		/// Gets the first item in the cache.
		/// </summary>
		/// <value>The first.</value>
		public KeyValuePair<TKey, TValue> First
		{
			[DebuggerStepThrough]
			get
			{
				// First is the most recently used entry. It reads _first directly, so it does not
				// reorder the list, and on an empty cache, where _first is null, the conversion
				// throws.
				return (KeyValuePair<TKey, TValue>)_first;
			}
		}

		/// <summary>
		/// Gets the last item in the cache.
		/// </summary>
		/// <value>The last.</value>
		public KeyValuePair<TKey, TValue> Last
		{
			[DebuggerStepThrough]
			get
			{
				// Last is the entry Purge would evict next; like First, it needs a non-empty
				// cache.
				return (KeyValuePair<TKey, TValue>)_last;
			}
		}

		/// <summary>
		/// Removes all entries where the filter function returns <c>true</c>.
		/// </summary>
		/// <param name="filter">The filter.</param>
		/// <returns>The number of removed entries.</returns>
		public int RemoveAll(Predicate<KeyValuePair<TKey, TValue>> filter)
		{
			int removed = 0;
			// Starts at the most recently used end and tests every node once with the filter.
			LRUCacheEntry entry = _first;
			while (entry != null)
			{
				// The successor is read before the node may be removed, because RemoveFromList
				// sets Next to null and the walk would otherwise stop at the first match.
				LRUCacheEntry next = entry;
				entry = next.Next;
				if (filter((KeyValuePair<TKey, TValue>)next))
				{
					++removed;
					// Each match leaves the dictionary, the list and the weight total together.
					// The result counts the matches, for example 2 when the filter accepts two of
					// five entries.
					_dict.Remove(next.Key);
					RemoveFromList(next);
					RemoveWeight(next.Weight);
				}
			}
			return removed;
		}

		/// <summary>
		/// Removes all entries whose key the filter function returns <c>true</c>.
		/// </summary>
		/// <param name="filter">A filter function.</param>
		/// <returns>The number of removed entries.</returns>
		/// <remarks>This function may invalidate cache entries because the invariance of <see cref="LRUCache{TKey,TValue}"/> requires
		/// that items may not change (certainly not their hashcodes).</remarks>
		public int RemoveAll(Predicate<TKey> filter)
		{
			return RemoveAll(delegate(KeyValuePair<TKey, TValue> item)
			{
				// Wraps the key filter into a pair filter so all overloads share the same walk and
				// removal steps.
				return filter(item.Key);
			});
		}

		/// <summary>
		/// Removes all entries whose value the filter function returns <c>true</c>.
		/// </summary>
		/// <param name="filter">A filter function.</param>
		/// <returns>The number of removed entries.</returns>
		/// <remarks>This function may invalidate cache entries because the invariance of <see cref="LRUCache{TKey,TValue}"/> requires
		/// that items may not change (certainly not their hashcodes).</remarks>
		public int RemoveAll(Predicate<TValue> filter)
		{
			return RemoveAll(delegate(KeyValuePair<TKey, TValue> item)
			{
				return filter(item.Value);
			});
		}

		#endregion

	} // End of LRUCache
}
