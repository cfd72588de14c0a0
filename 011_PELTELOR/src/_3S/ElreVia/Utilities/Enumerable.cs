namespace _3S.ElreVia.Utilities
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    public static class Enumerable
    {
        public static LList<T> ToLList<T>(this IEnumerable<T> source)
        {
            return new LList<T>(source);
        }

        #region Read-Only List Wrappers
        /// <summary>
        /// Exposes an IList for read-only access 
        /// </summary>
        /// <typeparam name="T">Type of the list elements</typeparam>
        /// <param name="list">List to expose</param>
        /// <returns>Readonly wrapper of source collection</returns>
        public static ReadOnlyList<T, T> ToReadonlyList<T>(this IList<T> list)
        {
            return new ReadOnlyList<T, T>(list);
        }

        public static ReadOnlyList<Tpub, Tinner> ToReadonlyList<Tpub, Tinner>(this IList<Tinner> list)
            where Tinner : Tpub
        {
            return new ReadOnlyList<Tpub, Tinner>(list);
        }

        public static ReadOnlyCollectionWrapper<Tpub, Tinner> ToReadOnlyCollectionWrapper<Tpub, Tinner>(this ICollection<Tinner> list)
            where Tinner : Tpub
        {
            return new ReadOnlyCollectionWrapper<Tpub, Tinner>(list);
        }

        public static ReadOnlyCollectionWrapper<T> ToReadOnlyCollectionWrapper<T>(this ICollection<T> collection)
        {
            return new ReadOnlyCollectionWrapper<T>(collection);
        }
        #endregion

        #region ToHashSet
        public static LHashSet<T> ToLHashSet<T>(this IEnumerable<T> collection, IEqualityComparer<T> comparer = null)
        {
            return new LHashSet<T>(collection, comparer);
        }

        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> collection, IEqualityComparer<T> comparer = null)
        {
            return new HashSet<T>(collection, comparer);
        }
        #endregion

        #region ToLDictionary
        public static LDictionary<TKey, TSource> ToLDictionary<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector,
            IEqualityComparer<TKey> comparer = null)
        {
            return ToLDictionary<TSource, TKey, TSource>(source, keySelector, IdentitySelector<TSource>.INSTANCE, comparer);
        }

        [
#region FxCop Suppress
        SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames")]
#endregion

        public static LDictionary<TKey, TValue> ToLDictionary<TSource, TKey, TValue>(this IEnumerable<TSource> source,
            Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector, IEqualityComparer<TKey> comparer = null)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            if (keySelector == null)
                throw new ArgumentNullException("keySelector");

            if (valueSelector == null)
                throw new ArgumentNullException("elementSelector");

            int initialCapacity = 0;
            if (source is ICollection)
                initialCapacity = ((ICollection)source).Count;

            LDictionary<TKey, TValue> d = new LDictionary<TKey, TValue>(initialCapacity, comparer);
            foreach (TSource element in source)
                d.Add(keySelector(element), valueSelector(element));

            return d;
        }
        #endregion

        #region Concat Extensions
        /// <summary>
        /// ConcatNullable is a concatenation helper method to concatenate two enumerations where one or both enumerations may be null.
        /// Normal Concat casues a Null Exception if one of the entries is null; ConcatNullable doesn't.
        /// </summary>
        /// <typeparam name="T">Type of the enumeration members</typeparam>
        /// <param name="first">First enumeration</param>
        /// <param name="second">Second enumeration</param>
        /// <returns>Concatenated enumeration of both sources. Empty if both arguments are null</returns>
        public static IEnumerable<T> ConcatNullable<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            if (first == null && second == null)
            {
                return new T[] { };
            }
            // if first is an empty collection return second	(same if first is NULL)
            if (first == null || first is ICollection<T> && ((ICollection<T>)first).Count == 0)
            {
                return second;
            }
            // if second is an empty collection 				(same if second is NULL)
            if (second == null || second is ICollection<T> && ((ICollection<T>)second).Count == 0)
            {
                return first;
            }
            // normal concatenation of not-null collections.
            return first.Concat(second);
        }

        /// <summary>
        /// ConcatNullable is a concatenation helper method to concatenate a number of enumerations where one or more of them may be null.
        /// Normal Concat would cause a Null Exception if one of the entries is null; ConcatNullable doesn't.
        /// </summary>
        /// <typeparam name="T">Type of the enumeration members</typeparam>
        /// <param name="first">First section of enumeration</param>
        /// <param name="others">Other sections of enumeration. May contain null-entries.</param>
        /// <returns>Concatenated enumeration of all non-null sources.</returns>
        public static IEnumerable<T> ConcatNullable<T>(this IEnumerable<T> first, params IEnumerable<T>[] others)
        {
            IEnumerable<T> result = first;
            if (others != null)
            {
                foreach (var other in others)
                {
                    if (other != null)
                    {
                        result = result == null ? other : result.Concat(other);
                    }
                }
            }
            return result ?? new T[] { };
        }
        #endregion

        #region AddRange
        /// <summary>
        /// Adds any number of elements
        /// </summary>
        /// <typeparam name="T">type of the collections</typeparam>
        /// <param name="destination">destination</param>
        /// <param name="range">elements that should be added</param>
        public static void AddRange<T>(this ICollection<T> destination, IEnumerable<T> range)
        {
            if (destination == null)
                throw new ArgumentNullException("destination");
            if (range == null)
                throw new ArgumentNullException("range");

            foreach (T element in range)
            {
                destination.Add(element);
            }
        }

        /// <summary>
        /// Adds any number of elements, that may be null
        /// </summary>
        /// <typeparam name="T">type of the collections</typeparam>
        /// <param name="destination">destination</param>
        /// <param name="range">elements that should be added. May be null.</param>
        public static void AddRangeNullable<T>(this ICollection<T> destination, IEnumerable<T> range)
        {
            if (range != null)
                destination.AddRange(range);
        }
        #endregion

        #region private types
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "1#")]
        private static class IdentitySelector<T>
        {
            internal static readonly Func<T, T> INSTANCE = delegate (T item) { return item; };
        }
        #endregion
    }
}
