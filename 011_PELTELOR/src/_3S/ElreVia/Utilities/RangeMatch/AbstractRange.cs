/*
 * Base for ranges of comparable values; interval overlap goes through OverlapsInternal so each
 * subclass decides how it meets an interval.
 */
using System;

namespace _3S.ElreVia.Utilities.RangeMatch
{
    public abstract class AbstractRange<T> where T : IComparable<T>
    {
        public abstract bool Contains(T value);

        public abstract bool Overlaps(AbstractRange<T> otherRange);
        internal abstract bool OverlapsInternal(IntervalRange<T> otherInterval);

        public abstract override string ToString();
    }
}
