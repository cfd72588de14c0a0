/*
 * Implements the range kinds: empty, a single value, a closed interval and a union of intervals.
 * Overlap uses double dispatch. An interval asks the other range to test itself against an
 * interval through OverlapsInternal, a single value asks the other range whether it contains that
 * value, and a multi-interval range tries each of its intervals. All comparisons go through
 * CompareTo, and interval ends are inclusive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace _3S.ElreVia.Utilities.RangeMatch
{
    public sealed class EmptyRange<T> : AbstractRange<T> where T : IComparable<T>
    {
        /// <summary>
        /// Contains nothing and overlaps nothing, whatever the other range is.
        /// </summary>
        public override bool Contains(T value)
        {
            return false;
        }

        public override bool Overlaps(AbstractRange<T> otherRange)
        {
            return false;
        }

        internal override bool OverlapsInternal(IntervalRange<T> otherInterval)
        {
            return false;
        }

        public override string ToString()
        {
            return "[]";
        }
    }

    public sealed class SingleValueRange<T> : AbstractRange<T> where T : IComparable<T>
    {
        public T Value { get; private set; }
        public SingleValueRange(T value)
        {
            Value = value;
        }

        public override bool Contains(T value)
        {
            return value.CompareTo(Value) == 0;
        }

        public override bool Overlaps(AbstractRange<T> otherRange)
        {
            // Overlap with one value reduces to containment, whatever kind the other range is.
            return otherRange.Contains(Value);
        }

        internal override bool OverlapsInternal(IntervalRange<T> otherInterval)
        {
            return otherInterval.Contains(Value);
        }

        public override string ToString()
        {
            // Invariant culture keeps the text independent of locale, so 1.5 always prints as
            // [1.5].
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}]", Value);
        }
    }

    public sealed class IntervalRange<T> : AbstractRange<T> where T : IComparable<T>
    {
        public T Lower { get; private set; }
        public T Upper { get; private set; }
        public IntervalRange(T lower, T upper)
        {
            // Equal bounds are allowed and make a one-value interval; only a lower bound greater
            // than the upper throws.
            if (lower.CompareTo(upper) > 0)
                throw new ArgumentOutOfRangeException("lower", lower, "Must be smaller or equal than " + upper);

            Lower = lower;
            Upper = upper;
        }

        public override bool Contains(T value)
        {
            // Both ends are inclusive: [2,5] contains 2 and 5.
            return (value.CompareTo(Lower) >= 0) && (value.CompareTo(Upper) <= 0);
        }

        public override bool Overlaps(AbstractRange<T> otherRange)
        {
            return otherRange.OverlapsInternal(this);
        }

        internal override bool OverlapsInternal(IntervalRange<T> otherInterval)
        {
            // Two intervals meet when either holds an end of the other: [1,5] and [4,9] share 4,
            // while [1,3] and [5,9] hold no end of each other and give false.
            return Contains(otherInterval.Upper) || Contains(otherInterval.Lower) ||
                otherInterval.Contains(Upper) || otherInterval.Contains(Lower);
        }

        public override string ToString()
        {
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0},{1}]", Lower, Upper);
        }
    }

    /// <summary>
    /// Represents ranges made of several intervals, possibly with gaps between them
    /// </summary>
    public sealed class MultiIntervalRange<T> : AbstractRange<T>, IEnumerable<IntervalRange<T>> where T : IComparable<T>
    {
        readonly IntervalRange<T>[] _intervals;
        public MultiIntervalRange(params IntervalRange<T>[] intervals)
        {
            // Stores the given array as is; an empty one makes Contains and both overlap tests
            // return false.
            _intervals = intervals;
        }

        public override bool Contains(T value)
        {
            return _intervals.Any(i => i.Contains(value));
        }

        public IEnumerator<IntervalRange<T>> GetEnumerator()
        {
            return ((IEnumerable<IntervalRange<T>>)_intervals).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _intervals.GetEnumerator();
        }

        public int Count
        {
            get { return _intervals.Length; }
        }

        public override bool Overlaps(AbstractRange<T> otherRange)
        {
            return _intervals.Any(i => i.Overlaps(otherRange));
        }

        internal override bool OverlapsInternal(IntervalRange<T> otherInterval)
        {
            return _intervals.Any(i => i.OverlapsInternal(otherInterval));
        }

        public override string ToString()
        {
            // Each interval is followed by a comma and the last comma becomes the closing brace,
            // so two intervals give {[1,2],[4,6]} and none give {}.
            LStringBuilder result = new LStringBuilder();
            result.Append('{');
            foreach (var i in _intervals)
            {
                result.Append(i.ToString());
                result.Append(',');
            }
            if (_intervals.Length > 0)
                result[result.Length - 1] = '}';
            else
                result.Append('}');
            return result.ToString();
        }
    }

}
