/*
 * Shows a key collection in the debugger as a plain array: the constructor rejects null, and each
 * read of Items copies the keys into a new array sized from the current Count.
 */
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Utilities
{
	internal sealed class LDictionaryKeyCollectionDebugView<TKey, TValue>
	{
        private ICollection<TKey> _collection;
		public LDictionaryKeyCollectionDebugView(ICollection<TKey> collection)
		{
			if (collection == null)
			{
				throw new ArgumentNullException("collection");
			}
            _collection = collection;
		}
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		public TKey[] Items
		{
			get
			{
				TKey[] keys = new TKey[_collection.Count];
				_collection.CopyTo(keys, 0);
				return keys;
			}
		}
	}
}
