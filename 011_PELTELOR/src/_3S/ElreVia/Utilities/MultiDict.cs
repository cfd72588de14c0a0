/*
 * Stores several values per key by keeping one List of values for each key. Add and both AddRange
 * overloads create a key's list on first use, and skip equal values when AllowDuplicates is false.
 * Remove drops a key once its list is empty. AddRange with no values can still leave an empty
 * list, which Contains, TryGetValue and the indexer treat as a missing key, while GetValues and
 * GetValueCount return it as is.
 */
namespace _3S.ElreVia.Utilities
{
	using System;
	using System.Collections.Generic;

	public class MultiDict<TKey, TValue>
	{
		private readonly LDictionary<TKey, List<TValue>> _dictionary;
		private readonly bool _allowDuplicates;

		public MultiDict(int size, bool allowDuplicates = true)
		{
			_dictionary = new LDictionary<TKey, List<TValue>>(size);
			_allowDuplicates = allowDuplicates;
		}

		public bool AllowDuplicates
		{
			get { return _allowDuplicates; }
		}

		public static MultiDict<TKey, TValue> Create(bool allowDuplicates = true)
		{
			return new MultiDict<TKey, TValue>(0, allowDuplicates);
		}

		public bool Contains(TKey key)
		{
			List<TValue> values;
			if (_dictionary.TryGetValue(key, out values) && values.Count > 0)
				return true;
			return false;
		}

		public IList<TValue> this[TKey key]
		{
			get
			{
				List<TValue> values = _dictionary[key];
				// An empty list counts as absent, so the indexer throws KeyNotFoundException
				// instead of returning nothing.
				if (values.Count > 0)
					return values.ToReadonlyList();
				throw new KeyNotFoundException();
			}
		}

		private static readonly TValue[] EMPTY = new TValue[0]; // Empty array does not create a new instance each call.

		public void Add(TKey key, TValue value)
		{
			List<TValue> values;
			if (!_dictionary.TryGetValue(key, out values))
			{
				values = new List<TValue>();
				_dictionary[key] = values;
			}
			// Without duplicates, the value is ignored if an equal one is already stored under
			// this key.
			if (_allowDuplicates || !values.Contains(value))
				values.Add(value);
		}

		public bool TryGetValue(TKey key, out IList<TValue> found)
		{
			List<TValue> values;
			if (_dictionary.TryGetValue(key, out values) && values.Count > 0)
			{
				found = values.ToReadonlyList();
				return true;
			}
			found = null;
			return false;
		}

		public IEnumerable<TValue> GetValues(TKey key)
		{
			List<TValue> values;
			// The stored list itself is returned, not a copy; a missing key gets the shared empty
			// array.
			if (_dictionary.TryGetValue(key, out values))
				return values;
			return EMPTY;
		}

		public int GetValueCount(TKey key)
		{
			List<TValue> values;
			if (_dictionary.TryGetValue(key, out values))
				return values.Count;
			return 0;
		}

		public bool Remove(TKey key, TValue candidate)
		{
			List<TValue> values;
			if (_dictionary.TryGetValue(key, out values))
			{
				try
				{
					return values.Remove(candidate);
				}
				finally
				{
					// Runs after the removal, so removing a key's only value also removes the key.
					if (values.Count == 0)
					{
						_dictionary.Remove(key);
					}
				}
			}
			return false;
		}

		public void AddRange(IEnumerable<KeyValuePair<TKey, TValue>> values)
		{
			foreach (var kv in values)
				this.Add(kv.Key, kv.Value);
		}

		public void AddRange(TKey key, IEnumerable<TValue> newValues)
		{
			List<TValue> values;
			if (!_dictionary.TryGetValue(key, out values))
			{
				values = new List<TValue>();
				// The list is stored even if newValues turns out empty.
				_dictionary[key] = values;
			}
			if (_allowDuplicates)
			{
				values.AddRange(newValues);
			}
			else
			{
				foreach (var nv in newValues)
					if (!values.Contains(nv))
						values.Add(nv);
			}
		}
	}
}
