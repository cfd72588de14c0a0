/*
 * Keys and values are kept in a hash table that chains colliding keys. Its bucket and entry arrays
 * are either single arrays or, once their length passes 2048, arrays of 2048-element chunks, so no
 * single allocation grows with the data. Each operation first checks which pair is active:
 * _buckets1/_entries1 or _buckets2/_entries2. Before the first Insert both pairs are null;
 * afterwards exactly one pair is set. Insert finds or allocates an entry slot, reuses slots freed
 * by Remove through a free list, and calls Resize when every slot is used; Resize may switch from
 * the single to the chunked layout. The nested key and value views and the enumerators read the
 * dictionary's arrays directly and use _version to detect changes made while they run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime;
using System.Threading;

namespace _3S.ElreVia.Utilities
{
    /// <summary>
    /// ~ wie Dictionary. Daten werden in zwei dimensionalen Arrays (chunks) gehalten werden.
    /// Dadurch wird kein LOH verwendet, sobald die Anzahl der Einträge die Chunk-Größe (2048) überschreitet.
    /// Der Grund besteht im Falle von Insert(...): Im Falle, dass sehr viele Daten vorhanden sind (z.B. 1 GB),
    /// wird kurzzeitig eine Menge (doppelt soviele, wie es Daten gibt) von der selben Byte-Anzahl allokiert.
    /// Dieser Memory-Spike kann damit entscheidend sein, ob ein 32 Bit Prozess in einen Speichermangel läuft
    /// oder nicht (max. 2 GB - 2 MB).
    /// </summary>
    [DebuggerTypeProxy(typeof(LDictionaryDebugView<,>))]
    [DebuggerDisplay("Count = {Count}")]
    public class LDictionary<TKey, TValue>: IDictionary<TKey, TValue>, IDictionary
    {
        // Entries, used while all entries fit into a single chunk:
        private Entry[] _entries1;
        // Buckets, used while all buckets fit into a single chunk:
        private int[] _buckets1;
        // Entries in chunks of 2048, used when the array length exceeds the chunk size.
        // The last chunk may be incomplete:
        private Entry[][] _entries2;
        // Buckets for situaltion that the array length exceeds chunk size:
        private int[][] _buckets2;
        // Prime, used for entries and buckets (internal):
        private int _arrayLength;
        /// <summary>
        /// Cached key and value views, created on first access to Keys or Values and reused
        /// afterwards. They hold only a reference to this dictionary, so they always show its
        /// current contents rather than a copy.
        /// </summary>
        private KeyCollection _keys;
        private ValueCollection _values;
        /// <summary>
        /// _count is the number of entry slots handed out since the last Clear, i.e. the high-water
        /// mark of used indices. Slots below it may be free, so every scan runs from 0 to _count
        /// and skips slots whose HashCode is negative.
        /// </summary>
        private int _count;
        /// <summary>
        /// Number of removed slots waiting in the free list, so the live count is _count -
        /// _freeCount. Example: 10 inserts followed by 3 removes give _count 10, _freeCount 3 and
        /// Count 7.
        /// </summary>
        private int _freeCount;
        /// <summary>
        /// Index of the first free slot, or -1 when there is none. Free slots are chained through
        /// their Next field; Remove pushes onto the head and Insert pops from it.
        /// </summary>
        private int _freeList;
        /// <summary>
        /// Incremented by every Insert (including overwriting a value), every Remove and every
        /// non-empty Clear. Enumerators copy it when created and throw from MoveNext or Reset once
        /// it differs.
        /// </summary>
        private int _version;
        /// <summary>
        /// Used both for hashing and for key equality, so two keys this comparer calls equal occupy
        /// one slot.
        /// </summary>
        private IEqualityComparer<TKey> _comparer;
        /// <summary>
        /// Created on first use by ICollection.SyncRoot; the key and value views hand out this same
        /// object.
        /// </summary>
        private object _syncRoot;
        /// <summary>
        /// An index i lives in chunk i &gt;&gt; 11 at offset i &amp; 2047.
        /// Example: index 5000 is in chunk 2 (5000 / 2048) at offset
        /// 904 (5000 - 4096).
        /// </summary>
        private const int CHUNK_SHIFT = 11;
        private const int CHUNK_MASK = 2047;
        /// <summary>
        /// Clearing the sign bit makes every stored hash non-negative. That lets -1 mark a free
        /// entry, and the remainder by the array length is always a valid bucket index. Example: a
        /// hash of -5 masked becomes 2147483643.
        /// </summary>
        private const int HASH_MASK = 2147483647;
        public LDictionary()
            : this(0, null)
        {
        }

        public LDictionary(int capacity)
            : this(capacity, null)
        {
        }

        public LDictionary(IEqualityComparer<TKey> comparer)
            : this(0, comparer)
        {
        }

        /// <summary>
        /// A capacity of zero leaves all arrays null: the table is created by Initialize(0) on the
        /// first Insert, and until then FindEntry and Remove find nothing. A null comparer falls
        /// back to the default equality of TKey.
        /// </summary>
        public LDictionary(int capacity, IEqualityComparer<TKey> comparer)
        {
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException("capacity");
            }
            if (capacity > 0) 
                Initialize(capacity);
            this._comparer = comparer ?? EqualityComparer<TKey>.Default;
        }

        public LDictionary(IDictionary<TKey, TValue> dictionary)
            : this(dictionary, null)
        {
        }

        /// <summary>
        /// The chained constructor runs before this body, so the null test in its argument avoids
        /// dereferencing a null dictionary there and lets the body throw ArgumentNullException
        /// instead. The table is sized from the source count before copying, and Add throws if this
        /// comparer treats two source keys as equal.
        /// </summary>
        public LDictionary(IDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer)
            : this((dictionary != null ? dictionary.Count : 0), comparer)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }
            foreach (KeyValuePair<TKey, TValue> current in dictionary)
            {
                this.Add(current.Key, current.Value);
            }
        }

        /// <summary>
        /// Throws ArgumentException when the key is already present; the indexer setter goes
        /// through the same Insert with add false and overwrites instead.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            this.Insert(key, value, true);
        }

        /// <summary>
        /// A null key throws ArgumentNullException from FindEntry, even on an empty dictionary.
        /// </summary>
        public bool ContainsKey(TKey key)
        {
            return this.FindEntry(key) >= 0;
        }

        /// <summary>
        /// Created on first use and cached in _keys, so this property and the interface version
        /// below return one shared view. Keys added later appear in it without reading the property
        /// again.
        /// </summary>
        public LDictionary<TKey, TValue>.KeyCollection Keys
        {
            get
            {
                if (this._keys == null)
                {
                    this._keys = new KeyCollection(this);
                }
                return this._keys;
            }
        }
        ICollection<TKey> IDictionary<TKey, TValue>.Keys
        {
            get
            {
                if (this._keys == null)
                {
                    this._keys = new KeyCollection(this);
                }
                return this._keys;
            }
        }

        /// <summary>
        /// The matching entry is unlinked from its bucket chain, cleared, and its slot pushed onto
        /// the free list. Entries are never moved, so other indices stay valid. Only one of the two
        /// blocks can find anything, because Initialize and Resize always leave one layout null;
        /// with no table yet both are skipped and false is returned.
        /// </summary>
        public bool Remove(TKey key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (this._buckets1 != null)
            {
                // The hash is masked exactly as in Insert, so the search starts at the bucket
                // where the key was stored.
                int hashCode = this._comparer.GetHashCode(key) & HASH_MASK;
                int bucket = hashCode % this._arrayLength;     // Modulo Prim-Zahl
                // previous trails the current entry in the chain. While it is -1 the match is the
                // bucket head, so the bucket itself must be repointed instead of a predecessor's
                // Next.
                int previous = -1;
                int entry = this._buckets1[bucket];
                while (entry >= 0)
                {
                    if (this._entries1[entry].HashCode == hashCode && this._comparer.Equals(this._entries1[entry].Key, key))
                    {
                        if (previous < 0)
                        {
                            this._buckets1[bucket] = this._entries1[entry].Next;
                        }
                        else
                        {
                            this._entries1[previous].Next = this._entries1[entry].Next;
                        }
                        // HashCode -1 marks the slot as free for enumerators, CopyTo and
                        // ContainsValue. Key and Value are reset so the slot no longer keeps the
                        // removed objects reachable, and Next now links into the free list instead
                        // of the bucket chain.
                        this._entries1[entry].HashCode = -1;
                        this._entries1[entry].Next = this._freeList;
                        this._entries1[entry].Key = default(TKey);
                        this._entries1[entry].Value = default(TValue);
                        // The slot becomes the new head of the free list. _count is not lowered,
                        // so Count drops through _freeCount instead.
                        this._freeList = entry;
                        this._freeCount++;
                        this._version++;
                        return true;
                    }
                    previous = entry;
                    entry = this._entries1[entry].Next;
                }
            }
            if (this._buckets2 != null)
            {
                int hashCode = this._comparer.GetHashCode(key) & HASH_MASK;
                int bucket = hashCode % this._arrayLength;     // Modulo Prim-Zahl
                int previous = -1;
                // The bucket index is split into chunk and offset the same way as entry indices.
                // Example: bucket 3000 is chunk 1, offset 952.
                int entry = this._buckets2[bucket >> CHUNK_SHIFT][bucket & CHUNK_MASK];
                while (entry >= 0)
                {
                    int prim1 = entry >> CHUNK_SHIFT;     // Division von entry mit 2^11 = 2048, CHUNK_SHIFT
                    int prim2 = entry & CHUNK_MASK;    // entry modulo 2048, CHUNK_MASK
                    if (this._entries2[prim1][prim2].HashCode == hashCode && this._comparer.Equals(this._entries2[prim1][prim2].Key, key))
                    {
                        if (previous < 0)
                        {
                            this._buckets2[bucket >> CHUNK_SHIFT][bucket & CHUNK_MASK] = this._entries2[prim1][prim2].Next;
                        }
                        else
                        {
                            int prim3 = previous >> CHUNK_SHIFT;     // Division von previous mit 2^11 = 2048, CHUNK_SHIFT
                            int prim4 = previous & CHUNK_MASK;    // previous modulo 2048, CHUNK_MASK
                            this._entries2[prim3][prim4].Next = this._entries2[prim1][prim2].Next;
                        }
                        // Same release steps as in the single-array case, addressed through chunk
                        // and offset.
                        this._entries2[prim1][prim2].HashCode = -1;
                        this._entries2[prim1][prim2].Next = this._freeList;
                        this._entries2[prim1][prim2].Key = default(TKey);
                        this._entries2[prim1][prim2].Value = default(TValue);
                        // The free list stores flat indices, so entry is pushed rather than the
                        // chunk and offset pair.
                        this._freeList = entry;
                        this._freeCount++;
                        this._version++;
                        return true;
                    }
                    previous = entry;
                    entry = this._entries2[prim1][prim2].Next;
                }
            }
            return false;
        }

        /// <summary>
        /// _entries1 is always set together with _buckets1, so it decides the layout. The found
        /// index is flat and is split with &gt;&gt; 11 and &amp; 2047 for the chunked arrays. A
        /// missing key yields default(TValue) and false.
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value)
        {
            int entry = this.FindEntry(key);
            if (entry >= 0)
            {
                if (this._entries1 != null)
                {
                    value = this._entries1[entry].Value;
                }
                else
                {
                    value = this._entries2[entry >> CHUNK_SHIFT][entry & CHUNK_MASK].Value;
                }
                return true;
            }
            value = default(TValue);
            return false;
        }

        /// <summary>
        /// Created once and cached like Keys, so both Values properties return the same live view.
        /// </summary>
        public LDictionary<TKey, TValue>.ValueCollection Values
        {
            get
            {
                if (this._values == null)
                {
                    this._values = new ValueCollection(this);
                }
                return this._values;
            }
        }
        ICollection<TValue> IDictionary<TKey, TValue>.Values
        {
            get
            {
                if (this._values == null)
                {
                    this._values = new ValueCollection(this);
                }
                return this._values;
            }
        }
        /// <summary>
        /// The getter throws KeyNotFoundException for a missing key; the setter inserts a new key
        /// or overwrites the value of an existing one without throwing.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                int entry = this.FindEntry(key);
                if (entry >= 0)
                {
                    if (this._entries1 != null)
                    {
                        return this._entries1[entry].Value;
                    }
                    return this._entries2[entry >> CHUNK_SHIFT][entry & CHUNK_MASK].Value;
                }
                throw new KeyNotFoundException();
            }
            set
            {
                this.Insert(key, value, false);
            }
        }

        void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item)
        {
            this.Add(item.Key, item.Value);
        }

        /// <summary>
        /// Only slots below _count have ever been written, so the entries are cleared only up to
        /// there, while every bucket is reset to -1. The arrays keep their size, so the capacity is
        /// not released. The free list is discarded because all slots become unused again. An empty
        /// dictionary is left untouched, including _version.
        /// </summary>
        public void Clear()
        {
            if (this._count > 0)
            {
                if (this._buckets1 != null)
                {
                    for (int i = 0; i < this._arrayLength; i++)
                    {
                        this._buckets1[i] = -1;
                    }
                    // Zeroing the used entries drops their key and value references and leaves
                    // HashCode and Next at zero, which no scan reads because _count becomes 0.
                    Array.Clear (this._entries1, 0, this._count);
                }
                else
                {
                    for (int i = 0; i < this._arrayLength; i++)
                    {
                        this._buckets2[i >> CHUNK_SHIFT][i & CHUNK_MASK] = -1;
                    }
                    // JaggedArray.Clear receives the chunk shift and mask so it can address the
                    // flat range 0 to _count across chunks.
                    JaggedArray.Clear<Entry>(this._entries2, 0, this._count, CHUNK_SHIFT, CHUNK_MASK);
                }
                this._freeList = -1;
                this._count = 0;
                this._freeCount = 0;
                this._version++;
            }
        }

        /// <summary>
        /// The key is matched with the dictionary's comparer and the value with the default
        /// equality of TValue; both must match.
        /// </summary>
        bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
        {
            int entry = this.FindEntry(item.Key);
            if (entry < 0)
            {
                return false;
            }
            if (this._entries1 != null)
            {
                return EqualityComparer<TValue>.Default.Equals(this._entries1[entry].Value, item.Value);
            }
            return EqualityComparer<TValue>.Default.Equals(this._entries2[entry >> CHUNK_SHIFT][entry & CHUNK_MASK].Value, item.Value);
        }

        void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            this.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Free slots are subtracted because _count also covers removed entries.
        /// </summary>
        public int Count
        {
            get
            {
                return this._count - this._freeCount;
            }
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The pair is removed only if the key exists and its stored value equals item.Value by the
        /// default TValue equality; Remove(key) then searches the chain a second time. A key with a
        /// different value returns false and leaves the dictionary unchanged.
        /// </summary>
        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
        {
            int entry = this.FindEntry(item.Key);
            if (entry < 0)
            {
                return false;
            }
            if (this._entries1 != null && EqualityComparer<TValue>.Default.Equals(this._entries1[entry].Value, item.Value))
            {
                this.Remove(item.Key);
                return true;
            }
            if (this._entries2 != null && EqualityComparer<TValue>.Default.Equals(this._entries2[entry >> CHUNK_SHIFT][entry & CHUNK_MASK].Value, item.Value))
            {
                this.Remove(item.Key);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the struct enumerator in KeyValuePair mode, so the non-generic Current boxes a
        /// KeyValuePair.
        /// </summary>
        public LDictionary<TKey, TValue>.Enumerator GetEnumerator()
        {
            return new Enumerator(this, LDictionary<TKey, TValue>.Enumerator.ReturnType.KeyValuePair);
        }

        IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
        {
            return new Enumerator(this, LDictionary<TKey, TValue>.Enumerator.ReturnType.KeyValuePair);
        }

        public IEqualityComparer<TKey> Comparer
        {
            get
            {
                return this._comparer;
            }
        }

        /// <summary>
        /// Scans every slot below _count in index order and skips free slots (HashCode -1), so the
        /// cost grows with the slots ever used, not with Count. A null value is matched with ==
        /// null instead of the comparer; for a non-nullable TValue that branch is never entered.
        /// </summary>
        public bool ContainsValue(TValue value)
        {
            if (value == null)
            {
                if (this._entries1 != null)
                {
                    for (int i = 0; i < this._count; i++)
                    {
                        if (this._entries1[i].HashCode >= 0 && this._entries1[i].Value == null)
                            return true;
                    }
                }
                else
                {
                    for (int i = 0; i < this._count; i++)
                    {
                        if (this._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].HashCode >= 0 && this._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].Value == null)
                            return true;
                    }
                }
            }
            else
            {
                // The default comparer is fetched once, outside the loop.
                EqualityComparer<TValue> equalityComparer = EqualityComparer<TValue>.Default;
                if (this._entries1 != null)
                {
                    for (int i = 0; i < this._count; i++)
                    {
                        if (this._entries1[i].HashCode >= 0 && equalityComparer.Equals(this._entries1[i].Value, value))
                            return true;
                    }
                }
                else
                {
                    for (int i = 0; i < this._count; i++)
                    {
                        if (this._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].HashCode >= 0 && equalityComparer.Equals(this._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].Value, value))
                            return true;
                    }
                }
            }
            return false;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new Enumerator(this, LDictionary<TKey, TValue>.Enumerator.ReturnType.KeyValuePair);
        }

        /// <summary>
        /// A null value is accepted only when TValue can hold null, which default(TValue) being
        /// null detects. The inner try reports a failed value cast and the outer one a failed key
        /// cast. The duplicate-key ArgumentException from Add is not an InvalidCastException, so it
        /// passes through both handlers unchanged.
        /// </summary>
        void IDictionary.Add(object key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (value == null && default(TValue) != null)
            {
                throw new ArgumentNullException("value");
            }
            try
            {
                TKey local = (TKey)key;
                try
                {
                    this.Add(local, (TValue)value);
                }
                catch (InvalidCastException)
                {
                    throw new ArgumentException(ExceptionMessages.Arg_WrongType, "value");
                }
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException(ExceptionMessages.Arg_WrongType, "key");
            }
        }

        /// <summary>
        /// IsCompatibleKey throws for a null key and returns false for a key of another type, so a
        /// wrong type gives false instead of a cast error.
        /// </summary>
        bool IDictionary.Contains(object key)
        {
            return LDictionary<TKey, TValue>.IsCompatibleKey(key) && this.ContainsKey((TKey)key);
        }

        /// <summary>
        /// DictionaryEntry mode makes the non-generic Current box a DictionaryEntry, as
        /// IDictionaryEnumerator users expect.
        /// </summary>
        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            return new Enumerator(this, LDictionary<TKey, TValue>.Enumerator.ReturnType.DictionaryEntry);
        }

        bool IDictionary.IsFixedSize
        {
            get
            {
                return false;
            }
        }

        bool IDictionary.IsReadOnly
        {
            get
            {
                return false;
            }
        }

        ICollection IDictionary.Keys
        {
            get
            {
                return this.Keys;
            }
        }

        /// <summary>
        /// A key of another type is ignored silently, but a null key throws from IsCompatibleKey.
        /// </summary>
        void IDictionary.Remove(object key)
        {
            if (LDictionary<TKey, TValue>.IsCompatibleKey(key))
            {
                this.Remove((TKey)key);
            }
        }

        ICollection IDictionary.Values
        {
            get
            {
                return this.Values;
            }
        }

        /// <summary>
        /// The getter returns null both for a missing key and for a key of the wrong type, unlike
        /// the generic indexer, which throws for a missing key.
        /// </summary>
        object IDictionary.this[object key]
        {
            get
            {
                if (LDictionary<TKey, TValue>.IsCompatibleKey(key))
                {
                    int entry = this.FindEntry((TKey)key);
                    if (entry >= 0)
                    {
                        if (this._entries1 != null)
                        {
                            return this._entries1[entry].Value;
                        }
                        else
                        {
                            return this._entries2[entry >> CHUNK_SHIFT][entry & CHUNK_MASK].Value;
                        }
                    }
                }
                return null;
            }
            // Same null and cast checks as IDictionary.Add, but stores through the indexer, so an
            // existing key is overwritten instead of rejected.
            set
            {
                if (key == null)
                {
                    throw new ArgumentNullException("key");
                }
                if (value == null && default(TValue) != null)
                {
                    throw new ArgumentNullException("value");
                }
                try
                {
                    TKey local = (TKey)key;
                    try
                    {
                        this[local] = (TValue)value;
                    }
                    catch (InvalidCastException)
                    {
                        throw new ArgumentException(ExceptionMessages.Arg_WrongType, "value");
                    }
                }
                catch (InvalidCastException)
                {
                    throw new ArgumentException(ExceptionMessages.Arg_WrongType, "key");
                }
            }
        }

        /// <summary>
        /// After the shared checks, the array's element type chooses the path. KeyValuePair arrays
        /// use the typed CopyTo, DictionaryEntry arrays get boxed key/value pairs, and any other
        /// object[] receives boxed KeyValuePair values. Entries are written in slot order with free
        /// slots skipped.
        /// </summary>
        void ICollection.CopyTo(Array array, int index)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            if (array.Rank != 1)
            {
                throw new ArgumentException(ExceptionMessages.Arg_RankMultiDimNotSupported);
            }
            if (array.GetLowerBound(0) != 0)
            {
                throw new ArgumentException(ExceptionMessages.Arg_NonZeroLowerBound);
            }
            // index equal to array.Length is allowed, which is enough when nothing needs copying.
            if (index < 0 || index > array.Length)
            {
                throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
            }
            // Only live entries need room. Example: index 2 and Count 3 need an array of at least
            // length 5.
            if (array.Length - index < this.Count)
            {
                throw new ArgumentException(ExceptionMessages.Arg_ArrayPlusOffTooSmall);
            }

            KeyValuePair<TKey, TValue>[] arrayInternal = array as KeyValuePair<TKey, TValue>[];
            if (arrayInternal != null)
            {
                this.CopyTo(arrayInternal, index);
                return;
            }
            DictionaryEntry[] dictionaryEntries = array as DictionaryEntry[];
            if (dictionaryEntries != null)
            {
                if (this._entries1 != null)
                {
                    for (int i = 0; i < this._count; i++)
                    {
                        if (this._entries1[i].HashCode >= 0)
                            dictionaryEntries[index++] = new DictionaryEntry(this._entries1[i].Key, this._entries1[i].Value);
                    }
                }
                else
                {
                    for (int i = 0; i < this._count; i++)
                    {
                        if (this._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].HashCode >= 0)
                            dictionaryEntries[index++] = new DictionaryEntry(this._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].Key, this._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].Value);
                    }
                }
                return;
            }
            object[] objects = array as object[];
            if (objects == null)
            {
                throw new ArgumentException(ExceptionMessages.Argument_InvalidArrayType);
            }

            // If the object[]'s actual element type cannot hold a KeyValuePair, the store fails.
            // Any exception from the loop is reported as an ArgumentException about the array
            // type.
            try
            {
                if (this._entries1 != null)
                {
                    for (int i = 0; i < this._count; i++)
                    {
                        if (this._entries1[i].HashCode >= 0)
                            objects[index++] = new KeyValuePair<TKey, TValue>(this._entries1[i].Key, this._entries1[i].Value);
                    }
                }
                else
                {
                    for (int i = 0; i < this._count; i++)
                    {
                        if (this._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].HashCode >= 0)
                            objects[index++] = new KeyValuePair<TKey, TValue>(this._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].Key, this._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].Value);
                    }
                }
            }
            catch
            {
                throw new ArgumentException(ExceptionMessages.Argument_InvalidArrayType);
            }
        }

        /// <summary>
        /// The dictionary does no locking of its own; callers synchronize through SyncRoot.
        /// </summary>
        bool ICollection.IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// CompareExchange stores the new object only while the field is still null, so threads
        /// racing on the first access all receive the same object.
        /// </summary>
        object ICollection.SyncRoot
        {
            get
            {
                if (this._syncRoot == null)
                {
                    Interlocked.CompareExchange(ref this._syncRoot, new object(), null);
                }
                return this._syncRoot;
            }
        }

        /// <summary>
        /// Returns the flat entry index of the key or -1, which callers then split by layout. It
        /// follows the bucket chain through Next and compares the stored hash before calling the
        /// comparer's Equals, so most non-matching keys are rejected by an int comparison. With no
        /// table yet it returns -1, but a null key always throws.
        /// </summary>
        private int FindEntry(TKey key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (this._buckets1 != null)
            {
                int hashCode = this._comparer.GetHashCode(key) & HASH_MASK;
                for (int entry = this._buckets1[hashCode % this._arrayLength] ; entry >= 0; entry = this._entries1[entry].Next)
                {
                    if ((this._entries1[entry].HashCode == hashCode) && this._comparer.Equals(this._entries1[entry].Key, key))
                    {
                        return entry;
                    }
                }
            }
            else if (this._buckets2 != null)
            {
                int hashCode = this._comparer.GetHashCode(key) & HASH_MASK;
                // Example with an array length of 5003 and a masked hash of 12000: bucket 12000 %
                // 5003 = 1994, which is chunk 0, offset 1994.
                int bucket = hashCode % this._arrayLength;
                for (int entry = this._buckets2[bucket >> CHUNK_SHIFT][bucket & CHUNK_MASK]; entry >= 0; entry = this._entries2[entry >> CHUNK_SHIFT][entry & CHUNK_MASK].Next)
                {
                    int prim1 = entry >> CHUNK_SHIFT;
                    int prim2 = entry & CHUNK_MASK;
                    if ((this._entries2[prim1][prim2].HashCode == hashCode) && this._comparer.Equals(this._entries2[prim1][prim2].Key, key))
                    {
                        return entry;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// The steps run in a fixed order. The chain is searched first, so an existing key is
        /// updated or rejected before any slot is taken. A freed slot is reused before the table
        /// grows. Resize runs only when no freed slot exists and all _arrayLength slots are in use.
        /// The new entry is pushed at the head of its bucket chain.
        /// </summary>
        private void Insert(TKey key, TValue value, bool add)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            // The table is created lazily, so a dictionary built with capacity 0 allocates nothing
            // until its first insert.
            if (this._buckets1 == null && _buckets2 == null)
                this.Initialize(0);

            if (this._buckets1 != null)
            {
                int hashCode = this._comparer.GetHashCode(key) & HASH_MASK;
                int bucket = hashCode % this._arrayLength;
                for (int entry = this._buckets1 [bucket]; entry >= 0; entry = this._entries1[entry].Next)
                {
                    if ((this._entries1[entry].HashCode == hashCode) && this._comparer.Equals(this._entries1[entry].Key, key))
                    {
                        // With add true (from Add) a duplicate throws. With add false (from the
                        // indexer) only the value is replaced and the stored key object is kept;
                        // _version still changes, so running enumerators fail.
                        if (add)
                        {
                            throw new ArgumentException(ExceptionMessages.Argument_AddingDuplicate);
                        }
                        this._entries1[entry].Value = value;
                        this._version++;
                        return;
                    }
                }
                int index;
                // Reusing a freed slot needs no growth; the slot's Next holds the next free index,
                // which becomes the new head.
                if (this._freeCount > 0)
                {
                    index = this._freeList;
                    this._freeList = this._entries1[index].Next;
                    this._freeCount--;
                }
                else
                {
                    // _count equal to _arrayLength means every slot has been handed out. Because
                    // the free list is empty here, all entries Resize copies are live.
                    if (this._count == this._arrayLength)
                    {
                        this.Resize();
                        // The modulus changed, so the bucket index must be recomputed. With the
                        // old bucket the entry would sit in a chain that FindEntry never searches
                        // for this hash.
                        bucket = hashCode % this._arrayLength;
                    }
                    index = this._count;
                    this._count++;
                }
                // Resize switches to the chunked layout when the new length passes 2048, so the
                // layout is tested again instead of assuming the single-array case still holds.
                if (this._buckets1 != null)
                {
                    this._entries1[index].HashCode = hashCode;
                    this._entries1[index].Next = this._buckets1[bucket];
                    this._entries1[index].Key = key;
                    this._entries1[index].Value = value;
                    this._buckets1[bucket] = index;
                }
                else
                {
                    this._entries2[index >> CHUNK_SHIFT][index & CHUNK_MASK].HashCode = hashCode;
                    this._entries2[index >> CHUNK_SHIFT][index & CHUNK_MASK].Next = this._buckets2[bucket >> CHUNK_SHIFT][bucket & CHUNK_MASK];
                    this._entries2[index >> CHUNK_SHIFT][index & CHUNK_MASK].Key = key;
                    this._entries2[index >> CHUNK_SHIFT][index & CHUNK_MASK].Value = value;
                    this._buckets2[bucket >> CHUNK_SHIFT][bucket & CHUNK_MASK] = index;
                }
                this._version++;
            }
            else
            {
                // Same steps as the single-array case on the chunked arrays; each flat index is
                // split with >> 11 and & 2047 when accessed.
                int hashCode = this._comparer.GetHashCode(key) & HASH_MASK;
                int bucket = hashCode % this._arrayLength;
                for (int entry = this._buckets2[bucket >> CHUNK_SHIFT][bucket & CHUNK_MASK]; entry >= 0; entry = this._entries2[entry >> CHUNK_SHIFT][entry & CHUNK_MASK].Next)
                {
                    int prim1 = entry >> CHUNK_SHIFT;
                    int prim2 = entry & CHUNK_MASK;
                    if ((this._entries2[prim1][prim2].HashCode == hashCode) && this._comparer.Equals(this._entries2[prim1][prim2].Key, key))
                    {
                        if (add)
                        {
                            throw new ArgumentException(ExceptionMessages.Argument_AddingDuplicate);
                        }
                        this._entries2[prim1][prim2].Value = value;
                        this._version++;
                        return;
                    }
                }
                int index;
                if (this._freeCount > 0)
                {
                    index = this._freeList;
                    this._freeList = this._entries2[index >> CHUNK_SHIFT][index & CHUNK_MASK].Next;
                    this._freeCount--;
                }
                else
                {
                    if (this._count == this._arrayLength)
                    {
                        this.Resize();
                        bucket = hashCode % this._arrayLength;
                    }
                    index = this._count;
                    this._count++;
                }
                this._entries2[index >> CHUNK_SHIFT][index & CHUNK_MASK].HashCode = hashCode;
                this._entries2[index >> CHUNK_SHIFT][index & CHUNK_MASK].Next = this._buckets2[bucket >> CHUNK_SHIFT][bucket & CHUNK_MASK];
                this._entries2[index >> CHUNK_SHIFT][index & CHUNK_MASK].Key = key;
                this._entries2[index >> CHUNK_SHIFT][index & CHUNK_MASK].Value = value;
                this._buckets2[bucket >> CHUNK_SHIFT][bucket & CHUNK_MASK] = index;
                this._version++;
            }
        }

        /// <summary>
        /// Allocates empty bucket and entry arrays of the length HashHelpers.GetPrime returns for
        /// the capacity: one array each when that length fits in a single 2048 chunk, chunk arrays
        /// otherwise. Buckets start at -1 (empty chain). Entries need no setup because only slots
        /// below _count are ever read. Any previous arrays are dropped.
        /// </summary>
        private void Initialize(int capacity)
        {
            int prim = HashHelpers.GetPrime(capacity);

            // >> 11 entspricht einer Division durch 2048
            int n = ( prim - 1) >> CHUNK_SHIFT; 
            // Example: a length of 2048 gives (2047 >> 11) + 1 = 1 chunk, the single-array layout;
            // 2049 gives 2 chunks; 5003 gives (5002 >> 11) + 1 = 3 chunks.
            int chunkArraySize = n + 1;
            this._buckets1 = null;
            this._buckets2 = null;
            this._entries1 = null;
            this._entries2 = null;
            if (chunkArraySize <= 1)
            {
                this._buckets1 = new int[prim];
                for (int index = 0; index < this._buckets1.Length; index++)
                {
                    this._buckets1[index] = -1;
                }
                this._entries1 = new Entry[prim];
            }
            else
            {
                // All chunks but the last have the full 2048 elements; the last holds only the
                // remainder of the length.
                this._buckets2 = new int[chunkArraySize][];
                for (int i = 0; (i < chunkArraySize - 1); i++)
                {
                    this._buckets2[i] = new int[2048];
                }
                if (chunkArraySize > 0)
                    this._buckets2[chunkArraySize - 1] = new int[((prim - 1) & CHUNK_MASK) + 1];

                for (int i = 0; i < this._buckets2.Length; i++)
                {
                    for (int j = 0; j < this._buckets2[i].Length; j++)
                        this._buckets2[i][j] = -1;
                }
                this._entries2 = new Entry[chunkArraySize][];
                for (int i = 0; (i < chunkArraySize - 1); i++)
                {
                    this._entries2[i] = new Entry[2048];
                }
                if (chunkArraySize > 0)
                    this._entries2[chunkArraySize - 1] = new Entry[((prim - 1) & CHUNK_MASK) + 1];
            }
            // _arrayLength is both the modulus for bucket indices and the total number of entry
            // slots; Insert compares _count against it to decide when to grow.
            this._arrayLength = prim;

            this._freeList = -1;
        }

        /// <summary>
        /// Grows by doubling while the doubled count fits in one chunk and by 30 percent after
        /// that, then passes the request to HashHelpers.GetPrime. Entries keep their indices; only
        /// the chains are rebuilt, because each bucket depends on HashCode % length. Example: 1000
        /// entries request 2000, 1024 request 2048, 2000 request 2600.
        /// </summary>
        private void Resize()
        {
            int newSize;
            if (((double)_count) * 2 <= 2048)
            {
                newSize = _count * 2;
            }
            else
            {
                // The long multiplication keeps _count * 130 from overflowing int once _count
                // exceeds about 16.5 million.
                newSize = (int)(((long)_count) * 130 / 100);
            }
            // Only _count 0 needs this, since 0 * 2 = 0 would not grow; the request becomes 1.
            if (newSize <= _count)
            {
                newSize++;
            }
            int prim = HashHelpers.GetPrime(newSize);
            int n = (prim - 1) >> CHUNK_SHIFT;
            int chunkArraySize = n + 1;

            if (chunkArraySize <= 1)
            {
                // The new buckets are filled completely before being assigned, so the old table
                // stays intact if an allocation throws.
                int[] buckets = new int[prim];
                for (int i = 0; i < buckets.Length; i++)
                {
                    buckets[i] = -1;
                }
                Entry[] entryArray = new Entry[prim];
                // Array.Copy keeps every entry at its index; the copied Next values are stale and
                // are overwritten by the rebuild below.
                Array.Copy(this._entries1, 0, entryArray, 0, this._count);
                // Every copied entry is live because Insert only calls Resize with an empty free
                // list, so HashCode is non-negative and the remainder is a valid bucket. Entries
                // are pushed onto chain heads in index order, so each rebuilt chain lists higher
                // indices first.
                for (int j = 0; j < this._count; j++)
                {
                    int bucket = entryArray[j].HashCode % prim;
                    entryArray[j].Next = buckets[bucket];
                    buckets[bucket] = j;
                }
                // The other layout is nulled so every later layout test sees exactly one active
                // pair.
                this._buckets1 = buckets;
                this._entries1 = entryArray;
                this._buckets2 = null;
                this._entries2 = null;
            }
            else
            {
                int[][] chunkedBuckets = new int[chunkArraySize][];
                for (int k = 0; k < chunkArraySize - 1; k++)
                {
                    chunkedBuckets[k] = new int[2048];
                }
                if (chunkArraySize > 0)
                    chunkedBuckets[chunkArraySize - 1] = new int[((prim - 1) & CHUNK_MASK) + 1];
                for (int index = 0; index < chunkedBuckets.Length; index++)
                {
                    for (int j = 0; j < chunkedBuckets[index].Length; j++)
                        chunkedBuckets[index][j] = -1;
                }
                Entry[][] chunkedEntries = new Entry[chunkArraySize][];
                for (int k = 0; k < chunkArraySize - 1; k++)
                {
                    chunkedEntries[k] = new Entry[2048];
                }
                if (chunkArraySize > 0)
                    chunkedEntries[chunkArraySize - 1] = new Entry[((prim - 1) & CHUNK_MASK) + 1];
                // The source is either the single array (on the first growth past 2048) or an
                // earlier chunked table. Either way each entry keeps its flat index in the new
                // chunks.
                if (this._entries1 != null)
                {
                    for (int k = 0; k < this._count; k++)
                    {
                        chunkedEntries[k >> CHUNK_SHIFT][k & CHUNK_MASK] = this._entries1[k];
                    }
                }
                else if (this._entries2 != null)
                {
                    // JaggedArray.Copy receives the chunk shift and mask to copy the flat range 0
                    // to _count between chunk arrays of different sizes.
                    JaggedArray.Copy<Entry>(this._entries2, 0, chunkedEntries, 0, this._count, CHUNK_SHIFT, CHUNK_MASK);
                }
                // Rebuilds every chain for the new modulus, splitting both the entry index j and
                // the bucket into chunk and offset.
                for (int j = 0; j < this._count; j++)
                {
                    int bucket = chunkedEntries[j >> CHUNK_SHIFT][j & CHUNK_MASK].HashCode % prim;
                    chunkedEntries[j >> CHUNK_SHIFT][j & CHUNK_MASK].Next = chunkedBuckets[bucket >> CHUNK_SHIFT][bucket & CHUNK_MASK];
                    chunkedBuckets[bucket>>CHUNK_SHIFT][bucket & CHUNK_MASK] = j;
                }
                this._buckets1 = null;
                this._entries1 = null;
                this._buckets2 = chunkedBuckets;
                this._entries2 = chunkedEntries;
            }
            // Set only after the new arrays are in place, so the modulus always matches the active
            // buckets.
            _arrayLength = prim;
        }

        /// <summary>
        /// Copies live entries as KeyValuePair values in slot order, skipping free slots. index
        /// equal to array.Length is accepted, which is enough when nothing needs copying.
        /// </summary>
        private void CopyTo(KeyValuePair<TKey, TValue>[] array, int index)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            if (index < 0 || index > array.Length)
            {
                throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
            }
            if (array.Length - index < this.Count)
            {
                throw new ArgumentException(ExceptionMessages.Arg_ArrayPlusOffTooSmall);
            }

            if (this._entries1 != null)
            {
                for (int i = 0; i < this._count; i++)
                {
                    if (this._entries1[i].HashCode >= 0)
                    {
                        array[index++] = new KeyValuePair<TKey, TValue>(this._entries1[i].Key, this._entries1[i].Value);
                    }
                }
                return;
            }
            for (int j = 0; j < this._count; j++)
            {
                if (this._entries2[j >> CHUNK_SHIFT][j & CHUNK_MASK].HashCode >= 0)
                {
                    array[index++] = new KeyValuePair<TKey, TValue>(this._entries2[j >> CHUNK_SHIFT][j & CHUNK_MASK].Key, this._entries2[j >> CHUNK_SHIFT][j & CHUNK_MASK].Value);
                }
            }
        }

        /// <summary>
        /// Throws for null rather than returning false, so the non-generic Contains, Remove and
        /// indexer getter all reject a null key with ArgumentNullException.
        /// </summary>
        private static bool IsCompatibleKey(object key)
        {
            if (key==null)
                throw new ArgumentNullException("key");
            return key is TKey;
        }

        /// <summary>
        /// A read-only view of the keys that holds only a reference to the dictionary and reads its
        /// arrays on every call, so its Count and contents follow later changes. Add, Clear and
        /// Remove throw NotSupportedException.
        /// </summary>
        [DebuggerTypeProxy(typeof(LDictionaryKeyCollectionDebugView<,>))]
        [DebuggerDisplay("Count = {Count}")]
        public sealed class KeyCollection : ICollection<TKey>, IEnumerable<TKey>, IEnumerable, ICollection
        {
            private LDictionary<TKey, TValue> _dictionary;
            public KeyCollection(LDictionary<TKey, TValue> dictionary)
            {
              if (dictionary == null)
              {
                throw new ArgumentNullException("dictionary");
              }
              this._dictionary = dictionary;
            }

            void ICollection<TKey>.Add(TKey item)
            {
                throw new NotSupportedException(ExceptionMessages.NotSupported_KeyCollectionSet);
            }

            void ICollection<TKey>.Clear()
            {
                throw new NotSupportedException(ExceptionMessages.NotSupported_KeyCollectionSet);
            }

            /// <summary>
            /// Looks the key up by hash through the dictionary's comparer, not by scanning the
            /// view.
            /// </summary>
            bool ICollection<TKey>.Contains(TKey item)
            {
                return this._dictionary.ContainsKey(item);
            }

            /// <summary>
            /// Keys are written in slot order, skipping free slots, which is the same order the
            /// enumerator produces.
            /// </summary>
            public void CopyTo(TKey[] array, int index)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array");
                }
                if (index < 0 || index > array.Length)
                {
                    throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
                }
                if (array.Length - index < this._dictionary.Count)
                {
                    throw new ArgumentException(ExceptionMessages.Arg_ArrayPlusOffTooSmall);
                }

                if (this._dictionary._entries1 != null)
                {
                    for (int i = 0; i < this._dictionary._count; i++)
                    {
                        if (this._dictionary._entries1[i].HashCode >= 0)
                            array[index++] = this._dictionary._entries1[i].Key;
                    }
                    return;
                }

                for (int i = 0; i < this._dictionary._count; i++)
                {
                    if (this._dictionary._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].HashCode >= 0)
                        array[index++] = this._dictionary._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].Key;
                }
            }

            public int Count
            {
                get
                {
                    return this._dictionary.Count;
                }
            }

            bool ICollection<TKey>.IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            bool ICollection<TKey>.Remove(TKey item)
            {
                throw new NotSupportedException(ExceptionMessages.NotSupported_KeyCollectionSet);
            }

            public KeyCollection.Enumerator GetEnumerator()
            {
                return new KeyCollection.Enumerator(this._dictionary);
            }

            IEnumerator<TKey> IEnumerable<TKey>.GetEnumerator()
            {
                return new KeyCollection.Enumerator(this._dictionary);
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return new KeyCollection.Enumerator(this._dictionary);
            }

            /// <summary>
            /// TKey[] arrays use the typed CopyTo. Any other object[] receives boxed keys, and a
            /// store into an incompatible element type is reported as ArgumentException.
            /// </summary>
            void ICollection.CopyTo(Array array, int index)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array");
                }
                if (array.Rank != 1)
                {
                    throw new ArgumentException(ExceptionMessages.Arg_RankMultiDimNotSupported);
                }
                if (array.GetLowerBound(0) != 0)
                {
                    throw new ArgumentException(ExceptionMessages.Arg_NonZeroLowerBound);
                }
                if (index < 0 || index > array.Length)
                {
                    throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
                }
                if (array.Length - index < this._dictionary.Count)
                {
                    throw new ArgumentException(ExceptionMessages.Arg_ArrayPlusOffTooSmall);
                }
                TKey[] arrayInternal = array as TKey[];
                if (arrayInternal != null)
                {
                    this.CopyTo(arrayInternal, index);
                    return;
                }
                object[] objects = array as object[];
                if (objects == null)
                {
                    throw new ArgumentException(ExceptionMessages.Argument_InvalidArrayType);
                }
                try
                {
                    if (this._dictionary._entries1 != null)
                    {
                        for (int i = 0; i < this._dictionary._count; i++)
                        {
                            if (this._dictionary._entries1[i].HashCode >= 0)
                                objects[index++] = this._dictionary._entries1[i].Key;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < this._dictionary._count; i++)
                        {
                            if (this._dictionary._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].HashCode >= 0)
                                objects[index++] = this._dictionary._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].Key;
                        }

                    }
                }
                catch (ArrayTypeMismatchException)
                {
                    throw new ArgumentException(ExceptionMessages.Argument_InvalidArrayType);
                }
            }

            bool ICollection.IsSynchronized
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// Returns the dictionary's own SyncRoot, so one lock covers the dictionary and its
            /// views.
            /// </summary>
            object ICollection.SyncRoot
            {
                get
                {
                    return ((ICollection)this._dictionary).SyncRoot;
                }
            }

            /// <summary>
            /// Keys are produced in slot order from 0 to _count, skipping free slots. _index is the
            /// next slot to inspect: 0 means not started and _count + 1 means finished, the two
            /// states in which the non-generic Current throws.
            /// </summary>
            public struct Enumerator: IEnumerator<TKey>, IDisposable, IEnumerator
            {
                private LDictionary<TKey, TValue> _dictionary;
                private TKey _currentKey;
                private int _index;
                private int _version;

                internal Enumerator(LDictionary<TKey, TValue> dictionay)
                {
                    this._dictionary = dictionay;
                    this._currentKey = default(TKey);
                    this._index = 0;
                    // Snapshot of the dictionary's version; any insert, remove or clear afterwards
                    // makes MoveNext and Reset throw.
                    this._version = this._dictionary._version;
                }

                /// <summary>
                /// The typed Current does no state check and returns default(TKey) before the first
                /// MoveNext and after the end.
                /// </summary>
                public TKey Current
                {
                    get
                    {
                        return this._currentKey;
                    }
                }

                public void Dispose() { }

                object IEnumerator.Current
                {
                    get
                    {
                        if ((this._index == 0) || (this._index == (this._dictionary._count + 1)))
                        {
                            throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumOpCantHappen);
                        }
                        return this._currentKey;
                    }
                }

                /// <summary>
                /// The version is checked before any slot is read. _index is moved past the
                /// returned slot, so the next call continues after it.
                /// </summary>
                public bool MoveNext()
                {
                    if (this._version != this._dictionary._version)
                    {
                        throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumFailedVersion);
                    }
                    if (this._dictionary._entries1 != null)
                    {
                        while (this._index < this._dictionary._count)
                        {
                            if (this._dictionary._entries1[this._index].HashCode >= 0)
                            {
                                this._currentKey = this._dictionary._entries1[this._index].Key;
                                this._index++;
                                return true;
                            }
                            this._index++;
                        }
                    }
                    else
                    {
                        while (this._index < this._dictionary._count)
                        {
                            if (this._dictionary._entries2[this._index >> CHUNK_SHIFT][this._index & CHUNK_MASK].HashCode >= 0)
                            {
                                this._currentKey = this._dictionary._entries2[this._index >> CHUNK_SHIFT][this._index & CHUNK_MASK].Key;
                                this._index++;
                                return true;
                            }
                            this._index++;
                        }
                    }

                    // _count + 1 marks the end: later calls keep returning false, and the
                    // non-generic Current throws.
                    this._index = this._dictionary._count + 1;
                    this._currentKey = default(TKey);
                    return false;
                }

                /// <summary>
                /// Reset also fails after a modification, then restarts the scan at slot 0.
                /// </summary>
                void IEnumerator.Reset()
                {
                    if (this._version != this._dictionary._version)
                    {
                        throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumFailedVersion);
                    }
                    this._index = 0;
                    this._currentKey = default(TKey);
                }
            }
        }

        /// <summary>
        /// A read-only view of the values that works like KeyCollection: it reads the dictionary's
        /// arrays on every call, and Add, Clear and Remove throw NotSupportedException.
        /// </summary>
        [DebuggerTypeProxy(typeof(LDictionaryValueCollectionDebugView<,>))]
        [DebuggerDisplay("Count = {Count}")]
        public sealed class ValueCollection : ICollection<TValue>, IEnumerable<TValue>, IEnumerable, ICollection
        {
            private LDictionary<TKey, TValue> _dictionary;
            public ValueCollection(LDictionary<TKey, TValue> dictionary)
            {
                if (dictionary == null)
                {
                    throw new ArgumentNullException("dictionary");
                }
                this._dictionary = dictionary;
            }

            void ICollection<TValue>.Add(TValue item)
            {
                throw new NotSupportedException(ExceptionMessages.NotSupported_ValueCollectionSet);
            }

            void ICollection<TValue>.Clear()
            {
                throw new NotSupportedException(ExceptionMessages.NotSupported_ValueCollectionSet);
            }

            /// <summary>
            /// Delegates to ContainsValue, so this is a linear scan over all used slots with the
            /// default TValue equality.
            /// </summary>
            bool ICollection<TValue>.Contains(TValue item)
            {
                return this._dictionary.ContainsValue(item);
            }

            /// <summary>
            /// Values are written in slot order, skipping free slots; the bounds checks match the
            /// key view.
            /// </summary>
            public void CopyTo(TValue[] array, int index)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array");
                }
                if (index < 0 || index > array.Length)
                {
                    throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
                }
                if (array.Length - index < this._dictionary.Count)
                {
                    throw new ArgumentException(ExceptionMessages.Arg_ArrayPlusOffTooSmall);
                }

                if (this._dictionary._entries1 != null)
                {
                    for (int i = 0; i < this._dictionary._count; i++)
                    {
                        if (this._dictionary._entries1[i].HashCode >= 0)
                            array[index++] = this._dictionary._entries1[i].Value;
                    }
                    return;
                }

                for (int i = 0; i < this._dictionary._count; i++)
                {
                    if (this._dictionary._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].HashCode >= 0)
                        array[index++] = this._dictionary._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].Value;
                }
            }

            public int Count
            {
                get
                {
                    return this._dictionary.Count;
                }
            }

            bool ICollection<TValue>.IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            bool ICollection<TValue>.Remove(TValue item)
            {
                throw new NotSupportedException(ExceptionMessages.NotSupported_ValueCollectionSet);
            }

            public ValueCollection.Enumerator GetEnumerator()
            {
                return new ValueCollection.Enumerator(this._dictionary);
            }

            IEnumerator<TValue> IEnumerable<TValue>.GetEnumerator()
            {
                return new ValueCollection.Enumerator(this._dictionary);
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return new ValueCollection.Enumerator(this._dictionary);
            }

            /// <summary>
            /// TValue[] arrays use the typed CopyTo. Any other object[] receives boxed values, and
            /// a store into an incompatible element type is reported as ArgumentException.
            /// </summary>
            void ICollection.CopyTo(Array array, int index)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array");
                }
                if (array.Rank != 1)
                {
                    throw new ArgumentException(ExceptionMessages.Arg_RankMultiDimNotSupported);
                }
                if (array.GetLowerBound(0) != 0)
                {
                    throw new ArgumentException(ExceptionMessages.Arg_NonZeroLowerBound);
                }
                if (index < 0 || index > array.Length)
                {
                    throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
                }
                if (array.Length - index < this._dictionary.Count)
                {
                    throw new ArgumentException(ExceptionMessages.Arg_ArrayPlusOffTooSmall);
                }
                TValue[] arrayInternal = array as TValue[];
                if (arrayInternal != null)
                {
                    this.CopyTo(arrayInternal, index);
                    return;
                }
                object[] objects = array as object[];
                if (objects == null)
                {
                    throw new ArgumentException(ExceptionMessages.Argument_InvalidArrayType);
                }
                try
                {
                    if (this._dictionary._entries1 != null)
                    {
                        for (int i = 0; i < this._dictionary._count; i++)
                        {
                            if (this._dictionary._entries1[i].HashCode >= 0)
                                objects[index++] = this._dictionary._entries1[i].Value;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < this._dictionary._count; i++)
                        {
                            if (this._dictionary._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].HashCode >= 0)
                                objects[index++] = this._dictionary._entries2[i >> CHUNK_SHIFT][i & CHUNK_MASK].Value;
                        }
                    }
                }
                catch (ArrayTypeMismatchException)
                {
                    throw new ArgumentException(ExceptionMessages.Argument_InvalidArrayType);
                }
            }

            bool ICollection.IsSynchronized
            {
                get
                {
                    return false;
                }
            }

            object ICollection.SyncRoot
            {
                get
                {
                    return ((ICollection)this._dictionary).SyncRoot;
                }
            }

            /// <summary>
            /// Same scan and state rules as the key enumerator: _index 0 means not started and
            /// _count + 1 means finished, and a changed dictionary version makes MoveNext and Reset
            /// throw.
            /// </summary>
            public struct Enumerator: IEnumerator<TValue>, IDisposable, IEnumerator
            {
                private LDictionary<TKey, TValue> _dictionary;
                private TValue _currentValue;
                private int _index;
                private int _version;

                internal Enumerator(LDictionary<TKey, TValue> dictionay)
                {
                    this._dictionary = dictionay;
                    this._currentValue = default(TValue);
                    this._index = 0;
                    this._version = this._dictionary._version;
                }

                public TValue Current
                {
                    get
                    {
                        return this._currentValue;
                    }
                }

                public void Dispose() { }

                object IEnumerator.Current
                {
                    get
                    {
                        if ((this._index == 0) || (this._index == (this._dictionary._count + 1)))
                        {
                            throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumOpCantHappen);
                        }
                        return this._currentValue;
                    }
                }

                /// <summary>
                /// Skips free slots (HashCode -1) and returns the next live value in slot order.
                /// </summary>
                public bool MoveNext()
                {
                    if (this._version != this._dictionary._version)
                    {
                        throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumFailedVersion);
                    }
                    if (this._dictionary._entries1 != null)
                    {
                        while (this._index < this._dictionary._count)
                        {
                            if (this._dictionary._entries1[this._index].HashCode >= 0)
                            {
                                this._currentValue = this._dictionary._entries1[this._index].Value;
                                this._index++;
                                return true;
                            }
                            this._index++;
                        }
                    }
                    else
                    {
                        while (this._index < this._dictionary._count)
                        {
                            if (this._dictionary._entries2[this._index >> CHUNK_SHIFT][this._index & CHUNK_MASK].HashCode >= 0)
                            {
                                this._currentValue = this._dictionary._entries2[this._index >> CHUNK_SHIFT][this._index & CHUNK_MASK].Value;
                                this._index++;
                                return true;
                            }
                            this._index++;
                        }
                    }

                    this._index = this._dictionary._count + 1;
                    this._currentValue = default(TValue);
                    return false;
                }

                void IEnumerator.Reset()
                {
                    if (this._version != this._dictionary._version)
                    {
                        throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumFailedVersion);
                    }
                    this._index = 0;
                    this._currentValue = default(TValue);
                }
            }
        }

        /// <summary>
        /// One struct serves generic, non-generic and IDictionaryEnumerator enumeration;
        /// _returnType only decides what the non-generic Current boxes. Entries come in slot order
        /// from 0 to _count, with the same not-started (0) and finished (_count + 1) states as the
        /// view enumerators.
        /// </summary>
        public struct Enumerator: IEnumerator<KeyValuePair<TKey, TValue>>, IDisposable, IEnumerator, IDictionaryEnumerator
        {
            private LDictionary<TKey, TValue> _dictionary;
            private KeyValuePair<TKey, TValue> _current;
            private int _index;
            private LDictionary<TKey, TValue>.Enumerator.ReturnType _returnType;
            private int _version;

            internal Enumerator(LDictionary<TKey, TValue> dictionary, LDictionary<TKey, TValue>.Enumerator.ReturnType returnType)
            {
                this._dictionary = dictionary;
                this._current = new KeyValuePair<TKey, TValue>();
                this._index = 0;
                this._returnType = returnType;
                this._version = this._dictionary._version;
            }

            public KeyValuePair<TKey, TValue> Current
            {
                get
                {
                    return this._current;
                }
            }

            public void Dispose() { }

            /// <summary>
            /// Throws before the first MoveNext and after the end; otherwise boxes either a
            /// DictionaryEntry or a KeyValuePair, depending on the mode chosen at creation.
            /// </summary>
            object IEnumerator.Current
            {
                get
                {
                    if ((this._index == 0) || (this._index == (this._dictionary._count + 1)))
                    {
                        throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumOpCantHappen);
                    }
                    if (this._returnType == LDictionary<TKey, TValue>.Enumerator.ReturnType.DictionaryEntry)
                    {
                        return new DictionaryEntry(this._current.Key, this._current.Value);
                    }
                    return new KeyValuePair<TKey, TValue>(this._current.Key, this._current.Value);
                }
            }

            /// <summary>
            /// The version is checked first. Free slots are skipped, and _current is copied from
            /// the slot, so a later overwrite of the value does not change a pair already returned.
            /// </summary>
            public bool MoveNext()
            {
                if (this._version != this._dictionary._version)
                {
                    throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumFailedVersion);
                }
                if (this._dictionary._entries1 != null)
                {
                    while (this._index < this._dictionary._count)
                    {
                        if (this._dictionary._entries1[this._index].HashCode >= 0)
                        {
                            this._current = new KeyValuePair<TKey, TValue>(this._dictionary._entries1[this._index].Key, this._dictionary._entries1[this._index].Value);
                            this._index++;
                            return true;
                        }
                        this._index++;
                    }
                }
                else
                {

                    while (this._index < this._dictionary._count)
                    {
                        if (this._dictionary._entries2[this._index >> CHUNK_SHIFT][this._index & CHUNK_MASK].HashCode >= 0)
                        {
                            this._current = new KeyValuePair<TKey, TValue>(this._dictionary._entries2[this._index >> CHUNK_SHIFT][this._index & CHUNK_MASK].Key,
                                                                           this._dictionary._entries2[this._index >> CHUNK_SHIFT][this._index & CHUNK_MASK].Value);
                            this._index++;
                            return true;
                        }
                        this._index++;
                    }
                }

                // Reaching _count sets the finished state and resets _current to an empty pair.
                this._index = this._dictionary._count + 1;
                this._current = new KeyValuePair<TKey, TValue>();
                return false;
            }

            void IEnumerator.Reset()
            {
                if (this._version != this._dictionary._version)
                {
                    throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumFailedVersion);
                }
                this._index = 0;
                this._current = new KeyValuePair<TKey, TValue>();
            }

            /// <summary>
            /// The IDictionaryEnumerator members share the same state check and read from the pair
            /// stored by the last MoveNext.
            /// </summary>
            DictionaryEntry IDictionaryEnumerator.Entry
            {
                get
                {
                    if ((this._index == 0) || (this._index == (this._dictionary._count + 1)))
                    {
                        throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumOpCantHappen);
                    }
                    return new DictionaryEntry(this._current.Key, this._current.Value);
                }
            }

            object IDictionaryEnumerator.Key
            {
                get
                {
                    if ((this._index == 0) || (this._index == (this._dictionary._count + 1)))
                    {
                        throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumOpCantHappen);
                    }
                    return this._current.Key;
                }
            }

            object IDictionaryEnumerator.Value
            {
                get
                {
                    if ((this._index == 0) || (this._index == (this._dictionary._count + 1)))
                    {
                        throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumOpCantHappen);
                    }
                    return this._current.Value;
                }
            }

            /// <summary>
            /// DictionaryEntry is used for IDictionary.GetEnumerator, KeyValuePair for every other
            /// GetEnumerator.
            /// </summary>
            internal enum ReturnType
            {
                DictionaryEntry = 1,
                KeyValuePair = 2,
            }
        }

        /// <summary>
        /// One slot of the table. HashCode holds the masked hash of a live key, or -1 when the slot
        /// is free. Next is the flat index of the following entry in the same bucket chain or, for
        /// a free slot, of the following free slot; -1 ends either chain.
        /// </summary>
        private struct Entry
        {
            public int HashCode;
            public int Next;
            public TKey Key;
            public TValue Value;
        }


    }





}
