/*
 * Extends ElreviaObjectComparerKey with an extra struct value, so keys can differ by more than
 * their types. The extra value's hash is used as the seed for the base key's cached hash. Equality
 * needs both the base key and the extra value to match. Ordering compares the base key first and
 * the extra value only on a tie.
 */
namespace _3S.ElreVia.Utilities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Pure value object which has value semantic
    /// </summary>
    public struct ElreviaObjectComparerKey<TAdditional> : IEquatable<ElreviaObjectComparerKey<TAdditional>>, 
        IComparable<ElreviaObjectComparerKey<TAdditional>>
        where TAdditional : struct, IEquatable<TAdditional>, IComparable<TAdditional>
    {
        private readonly ElreviaObjectComparerKey _baseKey;
        private readonly TAdditional _additional;

        #region Constructors and destructor
        public ElreviaObjectComparerKey(TAdditional additional, Type objectType, Type[] embeddedObjectTypes)
        {
            // Seeding with additional.GetHashCode() puts the extra value into the base key's
            // cached hash. Keys whose extra values hash differently already fail the hash check
            // inside the base key's Equals.
            _baseKey = new ElreviaObjectComparerKey(objectType, embeddedObjectTypes, additional.GetHashCode());
            _additional = additional;
        }
        #endregion

        #region Properties, indexers
        public Type ObjectType
        {
            get { return _baseKey.ObjectType; }
        }

        public IEnumerable<Type> EmbeddedObjectTypes
        {
            get { return _baseKey.EmbeddedObjectTypes; }
        }

        public TAdditional Additional
        {
            get { return _additional; }
        }
        #endregion

        #region Methods
        public bool Equals(ElreviaObjectComparerKey<TAdditional> other)
        {
            // _additional is still compared, because two different extra values can have equal
            // hashes.
            return _baseKey.Equals(other._baseKey) && _additional.Equals(other._additional);
        }

        public override bool Equals(object obj)
        {
            return obj is ElreviaObjectComparerKey<TAdditional> && Equals((ElreviaObjectComparerKey<TAdditional>)obj);
        }

        public override int GetHashCode()
        {
            // The base hash already includes the extra value through the seed, so nothing more is
            // mixed in here.
            return _baseKey.GetHashCode();
        }

        public int CompareTo(ElreviaObjectComparerKey<TAdditional> other)
        {
            int cmp = _baseKey.CompareTo(other._baseKey);
            if (cmp != 0)
                return cmp;

            cmp = _additional.CompareTo(other._additional);
            return cmp;
        }

        public override string ToString()
        {
            // The two parts are joined with no separator between them.
            return _baseKey.ToString() + _additional.ToString();
        }
        #endregion
    }
}
