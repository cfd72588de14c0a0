/*
 * A dictionary-backed cache that creates missing entries on demand through a factory supplied by
 * the caller. It also lets callers set, remove and clear entries directly.
 */
using System;
using System.Collections.Generic;

namespace Zallevia.FunctionTool.ElreViaWPF
{
    public class ObjectCache<TKey, TObject>
    {
        private readonly Dictionary<TKey, TObject> _lookupDictionary = new();

        /// <summary>
        /// returns the corresponding object. 
        /// if it doesn't exist, it will be created and inserted into the list
        /// </summary>
        /// <param name="key"></param>
        /// <param name="getObjectFunc"></param>
        /// <returns></returns>
        public TObject GetObject(TKey key, Func<TKey, TObject> getObjectFunc)
        {
            if (_lookupDictionary.TryGetValue(key, out TObject obj))
            {
                return obj;
            }
            else
            {
                obj = getObjectFunc(key);
                // A factory result equal to default (null for reference types, zero for numbers)
                // is returned but not cached, so the next lookup of that key calls the factory
                // again.
                if (!Equals(obj,default(TObject)))
                {
                    _lookupDictionary.Add(key, obj);
                }
               
                return obj;
            }
        }

        public IEnumerable<TKey> Keys => _lookupDictionary.Keys;
        public IEnumerable<TObject> Objects => _lookupDictionary.Values;

        public void SetObject(TKey key, TObject obj)
        {
            // Unlike GetObject, this stores any value, including default, and overwrites an
            // existing entry for the key.
            _lookupDictionary[key] = obj;
        }

        public bool RemoveObject(TKey key)
        {
           return _lookupDictionary.Remove(key);
        }

        public void Clear()
        {
            _lookupDictionary.Clear();
        }
    }
}
