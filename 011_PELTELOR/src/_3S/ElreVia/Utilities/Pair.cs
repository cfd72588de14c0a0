/*
 * A mutable value type that holds two values of independent types; Fun builds and reads pairs.
 */
using System.Diagnostics;

namespace _3S.ElreVia.Utilities
{
    /// <summary>
    /// The debugger shows a pair as its two fields in parentheses.
    /// </summary>
    [DebuggerDisplay("({first}, {second})")]
    public struct Pair<T1, T2>
    {
        public T1 first;
        public T2 second;

        public Pair(T1 f, T2 s)
        {
            first = f;
            second = s;
        }
    }
}
