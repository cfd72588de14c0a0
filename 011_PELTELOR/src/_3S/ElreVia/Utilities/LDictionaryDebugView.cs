/*
 * Shows a dictionary in the debugger as an array of key/value pairs: the constructor rejects null
 * and keeps the reference, and every read of Items copies the current entries into a new array.
 */
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Utilities
{
	internal sealed class LDictionaryDebugView<TKey, TValue>
    {
        private IDictionary<TKey, TValue> _dictionary;
        public LDictionaryDebugView(IDictionary<TKey, TValue> dictionary)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }
            _dictionary = dictionary;
        }
        /// <summary>
        /// RootHidden makes the debugger list the array's elements directly rather than under an
        /// Items node.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        public KeyValuePair<TKey, TValue>[] Items
        {
            get
            {
                KeyValuePair<TKey, TValue>[] keyValuePairs = new KeyValuePair<TKey, TValue>[_dictionary.Count];
                _dictionary.CopyTo(keyValuePairs, 0);
                return keyValuePairs;
            }
        }
    }
}
