/*
 * Adapts delegates to IEqualityComparer: Equals calls CompareMethod, and GetHashCode calls
 * HashCodeMethod when one is set and the object's own GetHashCode otherwise. Both delegates are
 * settable, so swapping them while a hash set uses this comparer changes its results.
 */
using System;
using System.Collections.Generic;

namespace Zallevia.Robotics.FTLFileSystem.Comparer
{
    public class GenericComparer<T> : IEqualityComparer<T>
    {
        public GenericComparer(Func<T, T, bool> compareMethod, Func<T, int> hashCodeMethod = null)
        {
            CompareMethod = compareMethod;
            HashCodeMethod = hashCodeMethod;
        }

        public Func<T, T, bool> CompareMethod { get; set; }

        public Func<T, int> HashCodeMethod { get; set; }

        public bool Equals(T x, T y)
        {
            return CompareMethod.Invoke(x, y);
        }

        public int GetHashCode(T obj)
        {
            if(HashCodeMethod != null) { return HashCodeMethod.Invoke(obj); }

            return obj.GetHashCode();
        }
    }
}
