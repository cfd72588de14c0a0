/*
 * Builds a value key from an object type plus an ordered list of embedded types, meant for use as
 * a dictionary key without a separate comparer. The constructor makes null and empty embedded
 * lists the same shared array and computes the hash once. Equals and GetHashCode use that cached
 * hash. CompareTo gives a fixed order by first comparing the object type, then the number of
 * embedded types, then each embedded type in turn. CompareableType supplies that order by
 * comparing assembly-qualified names ordinally.
 */
namespace _3S.ElreVia.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// Pure value object which has value semantic. 
    /// Object can be directly used in Dictionaries as Key without the need for a seperate comparer.
    /// </summary>
    public struct ElreviaObjectComparerKey : IEquatable<ElreviaObjectComparerKey>, IComparable<ElreviaObjectComparerKey>
    {
        /// <summary>
        /// Null and empty embedded lists both become this one instance, so the reference shortcuts
        /// in Equals and CompareTo catch the common no-embedded case.
        /// </summary>
        private static readonly Type[] NOEMBEDDEDOBJECTS = new Type[0];

        /// <summary>
        /// Stored as CompareableType so that CompareTo gets its deterministic name-based order.
        /// </summary>
        private readonly CompareableType _objectType;
        private readonly Type[] _embeddedObjectTypes;

        /// <summary>
        /// HashCode stored, because calculating takes quite a while.
        /// </summary>
        private readonly int _nCachedHash;

        /// <summary>
        /// Seeds the hash with 0, so the hash depends only on the types.
        /// </summary>
        public ElreviaObjectComparerKey(Type objectType, params Type[] embeddedObjectTypes)
            : this(objectType, embeddedObjectTypes, 0)
        {
        }

        /// <summary>
        /// nHashCode is a seed that lets callers, such as the generic key, fold their own data into
        /// the cached hash. objectType must not be null, because its hash is read unconditionally.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0")]
        internal ElreviaObjectComparerKey(Type objectType, Type[] embeddedObjectTypes, int nHashCode)
        {
            _objectType = objectType;

            if (embeddedObjectTypes == null || embeddedObjectTypes.Length == 0)
            {
                _embeddedObjectTypes = NOEMBEDDEDOBJECTS;
            }
            else
            {
                // The caller's array is kept by reference, not copied. Changing it afterwards
                // would leave the cached hash and the stored types out of step.
                _embeddedObjectTypes = embeddedObjectTypes;
            }

            // Each step multiplies by 13 and adds the next hash, so order matters. With seed 0, an
            // object type hash of 5 and one embedded type hash of 7, the result is 0*13+5=5, then
            // 5*13+7=72.
            nHashCode = nHashCode * 13 + objectType.GetHashCode();
            foreach (Type type in _embeddedObjectTypes)
                nHashCode = nHashCode * 13 + type.GetHashCode();

            _nCachedHash = nHashCode;
        }

        public Type ObjectType
        {
            get { return _objectType; }
        }

        public IEnumerable<Type> EmbeddedObjectTypes
        {
            get { return _embeddedObjectTypes; }
        }

        #region Equals, GetHashCode
        public bool Equals(ElreviaObjectComparerKey other)
        {
            // Different cached hashes mean different keys, so most unequal keys are rejected
            // before any type is compared.
            if (_nCachedHash != other._nCachedHash)
                return false;

            if (!_objectType.Equals(other._objectType))
                return false;

            // True when both hold the shared empty array, or the same caller array.
            if (_embeddedObjectTypes == other._embeddedObjectTypes)
                return true;

            // The constructor never stores null, so a null array here can only come from a
            // default-initialized struct.
            if (_embeddedObjectTypes == null || other._embeddedObjectTypes == null)
                return false;

            if (_embeddedObjectTypes.Length != other._embeddedObjectTypes.Length)
                return false;

            // Compares the embedded types element by element, in order. The same types in a
            // different order are not equal.
            return _embeddedObjectTypes.SequenceEqual(other._embeddedObjectTypes);
        }

        public override bool Equals(object obj)
        {
            return obj is ElreviaObjectComparerKey && Equals((ElreviaObjectComparerKey)obj);
        }

        public override int GetHashCode()
        {
            return _nCachedHash;
        }
        #endregion

        #region IComparable Members
        [
        #region FxCop Suppress
        SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0")
        #endregion
        ]
        public int CompareTo(ElreviaObjectComparerKey other)
        {
            int cmp;
            // other.ObjectType is a Type and is turned into a CompareableType by the implicit
            // conversion, so this is an ordinal comparison of assembly-qualified names.
            cmp = _objectType.CompareTo(other.ObjectType);
            if (cmp != 0)
                return cmp;

            if (_embeddedObjectTypes == other._embeddedObjectTypes)
                return 0;

            // Array (index) sizes
            int sizeLeft = _embeddedObjectTypes == null ? 0 : _embeddedObjectTypes.Length;
            // A key with fewer embedded types sorts first, whatever the names are. For example,
            // one embedded type comes before two.
            int sizeRight = other._embeddedObjectTypes == null ? 0 : other._embeddedObjectTypes.Length;
            cmp = sizeLeft.CompareTo(sizeRight);
            if (cmp != 0)
                return cmp;

            // Compare embedded objects
            System.Diagnostics.Debug.Assert(_embeddedObjectTypes != null);
            System.Diagnostics.Debug.Assert(other._embeddedObjectTypes != null);
            System.Diagnostics.Debug.Assert(_embeddedObjectTypes.Length == other._embeddedObjectTypes.Length);

            // The lengths are equal at this point. The first pair of types that differ decides the
            // order.
            for (int i = 0; i < sizeLeft; i++)
            {
                cmp = new CompareableType(_embeddedObjectTypes[i]).CompareTo(new CompareableType(other._embeddedObjectTypes[i]));
                if (cmp != 0)
                    return cmp;
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// Gives, for example, "List`1 (Int32, String)" for a key with two embedded types.
        /// </summary>
        public override string ToString()
        {
            LStringBuilder stb = new LStringBuilder();

            if (_objectType.Type != null)
                stb.Append(_objectType.Type.Name);

            if (_embeddedObjectTypes != null && _embeddedObjectTypes.Length != 0)
            {
                stb.Append(" (");
                foreach (Type type in _embeddedObjectTypes)
                {
                    stb.Append(type.Name);
                    stb.Append(", ");
                }
                // Each name is followed by ", ", so the last two characters are cut before the
                // closing parenthesis.
                stb.Remove(stb.Length - 2, 2); // Remove last ", "
                stb.Append(")");
            }

            // A default-initialized key has no type name and no embedded types, so it prints as
            // "<null>".
            if (stb.Length > 0)
                return stb.ToString();
            else
                return "<null>";
        } // ToString
    } // ElreviaObjectComparerKey

    /// <summary>
    /// Just a simple wall between System.Type and String
    /// IComparer is not available for Type which prevents deterministic sorting.
    /// </summary>
    public struct CompareableType : IEquatable<CompareableType>, IComparable<CompareableType>
    {
        /// <summary>
        /// May be null. Equality, ordering, hashing and ToString all handle null.
        /// </summary>
        private readonly Type _type;

        public CompareableType(Type type)
            : this()
        {
            _type = type;
        }

        /// <summary>
        /// The conversions in both directions let a CompareableType and a Type be used in place of
        /// each other.
        /// </summary>
        public static implicit operator Type(CompareableType cmp)
        {
            return cmp._type;
        }

        public static implicit operator CompareableType(Type type)
        {
            return new CompareableType(type);
        }

        public Type Type
        {
            get { return _type; }
        }

        #region Equals, GetHashCode
        public bool Equals(CompareableType other)
        {
            // Two null wrappers are equal to each other. A null wrapper never equals one that
            // holds a type.
            if (_type == null)
                return other._type == null;
            return _type.Equals(other._type);
        }

        public int CompareTo(CompareableType other)
        {
            // A null type compares as the empty string, so it sorts before every real type.
            string thisString = _type == null ? "" : _type.AssemblyQualifiedName;
            string otherString = other._type == null ? "" : other._type.AssemblyQualifiedName;
            // An ordinal comparison does not depend on the current culture, so the sort order is
            // the same on every machine.
            return StringComparer.Ordinal.Compare(thisString, otherString);
        }

        /// <summary>
        /// Takes either a CompareableType or a raw Type. A null obj equals only a wrapper that
        /// holds null.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return _type == null;
            }

            if (_type == null)
            {
                return obj is CompareableType && ((CompareableType)obj)._type == null;
            }

            if (obj is CompareableType)
            {
                return Equals((CompareableType)obj);
            }
            else
            {
                // obj is not a wrapper here, so it is compared directly with the wrapped Type.
                return _type.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            // Returns 0 for null, so two null wrappers, which are equal, share a hash.
            if (_type != null)
                return _type.GetHashCode();
            else
                return 0;
        }
        #endregion

        public override string ToString()
        {
            if (_type != null)
                return _type.ToString();
            else
                return "<null>";
        }
    }
}
