/*
 * Shows a value collection in the debugger as a plain array: the constructor rejects null, and
 * each read of Items copies the values into a new array sized from the current Count.
 */
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Utilities
{
	internal sealed class LDictionaryValueCollectionDebugView<TKey, TValue>
	{
        private ICollection<TValue> _collection;
		public LDictionaryValueCollectionDebugView(ICollection<TValue> collection)
		{
			if (collection == null)
			{
				throw new ArgumentNullException("collection");
			}
            _collection = collection;
		}
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		public TValue[] Items
		{
			get
			{
				TValue[] values = new TValue[_collection.Count];
				_collection.CopyTo(values, 0);
				return values;
			}
		}
	}
}
