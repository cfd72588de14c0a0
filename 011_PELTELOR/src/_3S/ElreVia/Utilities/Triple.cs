/*
 * A mutable value type that holds three values of independent types. A helper class builds a
 * triple with inferred type arguments and reads each member back as a function.
 */
using System.Diagnostics;

namespace _3S.ElreVia.Utilities
{
    /// <summary>
    /// The debugger shows a triple as its three fields in parentheses.
    /// </summary>
    [DebuggerDisplay("({first}, {second}, {third})")]
    public struct Triple<T1, T2, T3>
    {
        public T1 first;
        public T2 second;
        public T3 third;

        public Triple(T1 f, T2 s, T3 t)
        {
            first = f;
            second = s;
            third = t;
        }
    }

    public static class TripleH
    {
        public static Triple<T1, T2, T3> Create<T1, T2, T3>(T1 t1, T2 t2, T3 t3)
        {
            return new Triple<T1, T2, T3>(t1, t2, t3);
        }

        public static T1 First<T1, T2, T3>(Triple<T1, T2, T3> t)
        {
            return t.first;
        }

        public static T2 Second<T1, T2, T3>(Triple<T1, T2, T3> t)
        {
            return t.second;
        }

        public static T3 Third<T1, T2, T3>(Triple<T1, T2, T3> t)
        {
            return t.third;
        }

    }
}
