/*
 * An IComparer<T> over a Comparison<T>, used where LList sorts with a comparison delegate.
 */
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Utilities
{
    internal sealed class FunctorComparer<T> : IComparer<T>
    {
        private readonly Comparison<T> _comparison;

        public FunctorComparer(Comparison<T> comparison)
        {
            _comparison = comparison;
        }

        public int Compare(T x, T y)
        {
            return _comparison(x, y);
        }
    }
}
