/*
 * Generic functional helpers over sequences: filtering, mapping, joining, folding, searching,
 * sorting, partitioning, tree traversal and keyed set difference, built on the Fun0, Fun1 and Fun2
 * delegate types. Many operations check the input's runtime type and return a lazy view in the
 * strongest shape they can prove. A list gives an indexed view built through ListFromFun, a known
 * length gives a fixed-count collection through CollFromEnum, and anything else gives a plain
 * iterator. IMayBeInfinite lets generators such as IterateInf tell Map2, TakeN and SeqEq that a
 * sequence never ends, so a finite partner's count can be used. These views read their source on
 * every access instead of copying it, so later changes to the source show through and mapped
 * functions run again on each read. Sorting goes through an explicit-stack stable merge sort that
 * Sorted, PartitionTP and Diff rely on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace _3S.ElreVia.Utilities
{
    // Higher order functions and basic functional programming functions
    public static class Fun
    {
        // Filter
        // ------

        public static IEnumerable<T> Filter<T>(Fun1<T, bool> pred, IEnumerable<T> ts)
        {
            // The method is an iterator, so these checks run only when enumeration starts, not
            // when Filter is called.
            if (pred == null || ts == null)
            {
                throw new ArgumentNullException("Filter");
            }

            foreach (T t in ts)
            {
                if (pred(t))
                {
                    yield return t;
                }
            }
        }


        // Map
        // ---

        // NOTE: There is a fast and space efficient way to apply Map to a list (see Map with IList specialization
        //   below). If you apply Map to an enumerable which is sufficiently lazy you can avoid the space cost if you
        //   are lucky.
        // NOTE: The return object of map may support the ICollection interface only if ts is an ICollection.

        private class MapE<T, R> : IEnumerable<R>, IEnumerable, IMayBeInfinite
        {
            /// <summary>
            /// Wraps a source sequence and applies m_f lazily on each enumeration, so every
            /// element's result is computed again on every pass.
            /// </summary>
            public MapE(IEnumerable<T> ts, Fun1<T, R> f)
            {
                Trace.Assert(ts != null);

                m_ts = ts;
                m_f = f;
            }

            public IEnumerator<R> GetEnumerator()
            {
                foreach (T t in m_ts)
                {
                    yield return m_f(t);
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public bool IsInfinite
            {
                // Mapping neither ends nor lengthens a sequence, so infinity is inherited from the
                // source.
                get { return Fun.IsInfinite(m_ts); }
            }

            IEnumerable<T> m_ts;
            Fun1<T, R> m_f;
        }

        private class MapC<T, R> : ICollection<R>, IEnumerable<R>, IEnumerable
        {
            /// <summary>
            /// Read-only collection view whose Count is the source's count and whose elements are
            /// m_f applied during enumeration; every mutator throws NotSupportedException.
            /// </summary>
            public MapC(ICollection<T> ts, Fun1<T, R> f)
            {
                Trace.Assert(ts != null);

                m_ts = ts;
                m_f = f;
            }

            public IEnumerator<R> GetEnumerator()
            {
                foreach (T t in m_ts)
                {
                    yield return m_f(t);
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void Add(R item) { throw new NotSupportedException("Collection is read-only"); }
            public void Clear() { throw new NotSupportedException("Collection is read-only"); }

            /// <summary>
            /// Enumerates the mapped values and compares them with Object.Equals, so it calls m_f
            /// once per element up to the first match.
            /// </summary>
            public bool Contains(R item)
            {
                using (IEnumerator<R> it = GetEnumerator())
                {
                    while (it.MoveNext())
                    {
                        if (Object.Equals(it.Current, item))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// Writes Count mapped elements from arrayIndex on, relying on the array indexer to
            /// reject a target that is too short.
            /// </summary>
            public void CopyTo(R[] array, int arrayIndex)
            {
                int j = arrayIndex;
                foreach (R r in this)
                {
                    array[j] = r;
                    j++;
                }
            }

            public int Count { get { return m_ts.Count; } }
            public bool IsReadOnly { get { return true; } }

            public bool Remove(R item)
            {
                throw new NotSupportedException("Collection is read-only");
            }

            ICollection<T> m_ts;
            Fun1<T, R> m_f;
        }

        /// <summary>
        /// Picks the result shape from the input's type. An IList gives an indexed view of the same
        /// length that calls f on each index access, an ICollection gives a counted read-only
        /// collection over a MapE, and anything else gives a bare MapE. For example, mapping x
        /// =&gt; x * 2 over a List [1, 2, 3] returns a view whose [1] computes f(l[1]) = 4 at the
        /// moment it is read.
        /// </summary>
        public static IEnumerable<R> Map<T, R>(Fun1<T, R> f, IEnumerable<T> e)
        {
            System.Collections.Generic.IList<T> l = e as System.Collections.Generic.IList<T>;
            if (l != null)
            {
                return ListFromFun(delegate(int idx) { return f(l[idx]); }, 0, l.Count);
            }

            ICollection<T> c = e as ICollection<T>;
            if (c != null)
            {
                return CollFromEnum(c.Count, new MapE<T, R>(e, f));
            }
            else
            {
                return new MapE<T, R>(e, f);
            }
        }

        /// <summary>
        /// The dummy argument only lets callers name R through type inference; its value is
        /// ignored.
        /// </summary>
        public static IEnumerable<R> Map<T, R>(Fun1<T, R> f, R dummy, IEnumerable<T> l)
        {
            return Map(f, l);
        }

        private class Map2E<T1, T2, R> : IEnumerable<R>, IEnumerable, IMayBeInfinite
        {
            /// <summary>
            /// Pairs elements of two sequences in lockstep and applies m_f; enumeration stops as
            /// soon as either side runs out, so the result is as long as the shorter input.
            /// </summary>
            public Map2E(IEnumerable<T1> xs, IEnumerable<T2> ys, Fun2<T1, T2, R> f)
            {
                Trace.Assert(xs != null && ys != null);

                m_xs = xs;
                m_ys = ys;
                m_f = f;
            }

            public IEnumerator<R> GetEnumerator()
            {
                IEnumerator<T1> e1 = m_xs.GetEnumerator();
                IEnumerator<T2> e2 = m_ys.GetEnumerator();

                // Both enumerators advance on every step, and the loop needs both to have a
                // current element before it calls m_f.
                bool b1 = e1.MoveNext();
                bool b2 = e2.MoveNext();
                while (b1 && b2)
                {
                    yield return m_f(e1.Current, e2.Current);

                    b1 = e1.MoveNext();
                    b2 = e2.MoveNext();
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public bool IsInfinite
            {
                // The pairing is infinite only when both inputs are, because one finite side ends
                // it.
                get { return Fun.IsInfinite(m_xs) && Fun.IsInfinite(m_ys); }
            }

            IEnumerable<T1> m_xs;
            IEnumerable<T2> m_ys;
            Fun2<T1, T2, R> m_f;
        }

        /// <summary>
        /// Like Map, this chooses the richest shape it can prove. Two lists give an indexed view of
        /// length min(lx.Count, ly.Count), and two collections give a counted collection of the
        /// smaller count. A collection paired with an infinite sequence takes the collection's
        /// count, since the infinite side never ends first: a 3-element array with IterateInf(0, x
        /// =&gt; x + 1) yields Count 3. Otherwise the lazy Map2E is returned without a count.
        /// </summary>
        public static IEnumerable<R> Map2<T1, T2, R>(Fun2<T1, T2, R> f, IEnumerable<T1> xs, IEnumerable<T2> ys)
        {
            System.Collections.Generic.IList<T1> lx = xs as System.Collections.Generic.IList<T1>;
            System.Collections.Generic.IList<T2> ly = ys as System.Collections.Generic.IList<T2>;

            if (lx != null && ly != null)
            {
                return ListFromFun(delegate(int idx) { return f(lx[idx], ly[idx]); }, 0, Math.Min(lx.Count, ly.Count));
            }

            IEnumerable<R> map2E = new Map2E<T1, T2, R>(xs, ys, f);
            ICollection<T1> cx = xs as ICollection<T1>;
            ICollection<T2> cy = ys as ICollection<T2>;

            if (cx != null && cy != null)
            {
                return CollFromEnum(Math.Min(cx.Count, cy.Count), map2E);
            }

            if (cx != null && IsInfinite(ys))
            {
                return CollFromEnum(cx.Count, map2E);
            }

            if (IsInfinite(xs) && cy != null)
            {
                return CollFromEnum(cy.Count, map2E);
            }

            return map2E;
        }

        /// <summary>
        /// The dummy argument only helps type inference for R; its value is ignored.
        /// </summary>
        public static IEnumerable<R> Map2<T1, T2, R>(Fun2<T1, T2, R> f, R dummy, IEnumerable<T1> xs, IEnumerable<T2> ys)
        {
            return Map2(f, xs, ys);
        }

        // Join
        // ----

        private class JoinC<T> : ICollection<T>, IEnumerable<T>, IEnumerable
        {
            /// <summary>
            /// Copies the outer sequence into a list, casting each inner sequence to
            /// ICollection&lt;T&gt;; the inner collections are held by reference, so their later
            /// changes show through Count, Contains and enumeration.
            /// </summary>
            public JoinC(IEnumerable<IEnumerable<T>> es)
            {
                Trace.Assert(es != null);

                m_cs = new List<ICollection<T>>(Map(el => (ICollection<T>)el, es));
            }

            public IEnumerator<T> GetEnumerator()
            {
                foreach (ICollection<T> c in m_cs)
                {
                    foreach (T el in c)
                    {
                        yield return el;
                    }
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void Add(T item) { throw new NotSupportedException("The collection is read-only."); }
            public void Clear() { throw new NotSupportedException("The collection is read-only."); }

            /// <summary>
            /// Delegates to each part's own Contains, so each part's equality rules apply.
            /// </summary>
            public bool Contains(T item)
            {
                foreach (ICollection<T> c in m_cs)
                {
                    if (c.Contains(item))
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Each part copies itself at offset j, which then moves past that part's Count, so the
            /// parts land back to back in join order.
            /// </summary>
            public void CopyTo(T[] array, int arrayIndex)
            {
                int j = arrayIndex;
                foreach (ICollection<T> c in m_cs)
                {
                    c.CopyTo(array, j);
                    j += c.Count;
                }
            }

            /// <summary>
            /// Count is summed over all parts on every read rather than cached, so it follows
            /// changes in the parts.
            /// </summary>
            public int Count
            {
                get
                {
                    int nCount = 0;
                    foreach (ICollection<T> c in m_cs)
                    {
                        nCount += c.Count;
                    }

                    return nCount;
                }
            }

            public bool IsReadOnly { get { return true; } }

            public bool Remove(T item)
            {
                throw new NotSupportedException("The collection is read-only.");
            }

            List<ICollection<T>> m_cs;
        }

        private class JoinL<T> : IList<T>, ICollection<T>, IEnumerable<T>, IEnumerable
        {
            /// <summary>
            /// Materializes the outer sequence, casting each inner sequence to IList&lt;T&gt;; the
            /// inner lists are held by reference, not copied.
            /// </summary>
            public JoinL(IEnumerable<IEnumerable<T>> es)
            {
                Trace.Assert(es != null);

                m_ls = new List<IList<T>>(Map(el => (IList<T>)el, es));
            }

            public IEnumerator<T> GetEnumerator()
            {
                foreach (IList<T> l in m_ls)
                {
                    foreach (T el in l)
                    {
                        yield return el;
                    }
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void Add(T item) { throw new NotSupportedException("The list is read-only."); }
            public void Clear() { throw new NotSupportedException("The list is read-only."); }

            public bool Contains(T item)
            {
                return (IndexOf(item) != -1);
            }

            public void CopyTo(T[] array, int arrayIndex)
            {
                int j = arrayIndex;
                foreach (IList<T> l in m_ls)
                {
                    l.CopyTo(array, j);
                    j += l.Count;
                }
            }

            public int Count
            {
                get
                {
                    int nCount = 0;
                    foreach (IList<T> l in m_ls)
                    {
                        nCount += l.Count;
                    }

                    return nCount;
                }
            }

            public bool IsReadOnly { get { return true; } }

            public bool Remove(T item)
            {
                throw new NotSupportedException("The list is read-only.");
            }

            /// <summary>
            /// Searches the parts in order and turns the first hit into a joined index by adding
            /// the lengths of the earlier parts: for parts of lengths 2 and 3 with the item at
            /// position 1 of the second part, the result is 2 + 1 = 3.
            /// </summary>
            public int IndexOf(T item)
            {
                int nStart = 0;
                foreach (IList<T> l in m_ls)
                {
                    int nIdx = l.IndexOf(item);
                    if (nIdx != -1)
                    {
                        return nStart + nIdx;
                    }

                    nStart += l.Count;
                }

                return -1;
            }

            public void Insert(int index, T item)
            {
                throw new NotSupportedException("The list is read-only.");
            }

            public void RemoveAt(int index)
            {
                throw new NotSupportedException("The list is read-only.");
            }

            public T this[int index]
            {
                get
                {
                    // Negative indexes are rejected here because the loop below only checks the
                    // upper end of each part's range.
                    if (index < 0)
                    {
                        throw new ArgumentOutOfRangeException();
                    }

                    // Walks the parts keeping [nStart, nEnd) as the joined index range of the
                    // current part. With part lengths 2 and 3, index 3 skips the first part's
                    // range [0, 2), falls in [2, 5) and reads element 3 - 2 = 1 of the second
                    // part. An index past the total length leaves the loop and throws.
                    int nStart = 0;
                    foreach (IList<T> l in m_ls)
                    {
                        int nEnd = nStart + l.Count;
                        if (index < nEnd)
                        {
                            Debug.Assert(nStart <= index);
                            return l[index - nStart];
                        }

                        nStart = nEnd;
                    }

                    throw new ArgumentOutOfRangeException();
                }

                set { throw new NotSupportedException("The list is read-only."); }
            }

            List<IList<T>> m_ls;
        }

        private class JoinE<T> : IEnumerable<T>, IEnumerable, IMayBeInfinite
        {
            /// <summary>
            /// Fallback join that keeps the outer sequence as given and reaches each inner sequence
            /// only when enumeration gets to it, so lazy inner sequences are not read ahead of
            /// time.
            /// </summary>
            public JoinE(IEnumerable<IEnumerable<T>> es)
            {
                Trace.Assert(es != null);

                m_es = es;
            }

            public IEnumerator<T> GetEnumerator()
            {
                foreach (IEnumerable<T> es in m_es)
                {
                    foreach (T t in es)
                    {
                        yield return t;
                    }
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public bool IsInfinite
            {
                // Reports infinite only when every inner sequence reports it.
                get { return ForAll(m_es, Fun.IsInfinite<T>); }
            }

            IEnumerable<IEnumerable<T>> m_es;
        }

        // NOTE: There is a fast and space efficient way to join some enumerables. If you apply Join to enumerables
        //   which are sufficiently lazy you can avoid the space cost if you are lucky.
        // NOTE: Enumerators are "lazy": they are moved after they are asked for the next element!

        public static IEnumerable<T> Join<T>(IEnumerable<IEnumerable<T>> es)
        {
            // Chooses the implementation by checking every inner sequence: all lists give JoinL
            // with indexing, all collections give JoinC with Count and CopyTo, and anything else
            // gives the lazy JoinE. The outer sequence may be enumerated up to three times (two
            // type checks plus the constructor's copy), so it must yield the same inner sequences
            // on each pass.
            if (ForAll(es, HasType<IEnumerable<T>, IList<T>>))
            {
                return new JoinL<T>(es);
            }
            else if (ForAll(es, HasType<IEnumerable<T>, ICollection<T>>))
            {
                return new JoinC<T>(es);
            }
            else
            {
                return new JoinE<T>(es);
            }
        }

        public static IEnumerable<T> Join<T>(params IEnumerable<T>[] es)
        {
            // The params array itself serves as the outer sequence; the cast selects the overload
            // above instead of resolving back to this params overload.
            return Join((IEnumerable<IEnumerable<T>>)es);
        }

        // ForAll
        // ------

        private static bool HasType<T1, T2>(T1 t)
        {
            // Type test used as a predicate by Join; the T1 parameter only lets it be passed as a
            // Fun1<T1, bool>.
            return (t is T2);
        }

        /// <summary>
        /// Stops at the first element that fails pred; an empty sequence gives true.
        /// </summary>
        public static bool ForAll<T>(IEnumerable<T> ts, Fun1<T, bool> pred)
        {
            foreach (T t in ts)
            {
                if (!pred(t))
                {
                    return false;
                }
            }

            return true;
        }

        // Exists
        // ------

        public static bool Exists<T>(IEnumerable<T> ts, Fun1<T, bool> pred)
        {
            // ForAll over the negated predicate stops at the first element that satisfies pred, so
            // Exists also stops early; an empty sequence gives false.
            return !ForAll(ts, Fun.Not(pred));
        }

        // logical operations for predicates
        // ---------------------------------

        public static bool AndP(bool b1, bool b2) { return (b1 && b2); }
        public static bool OrP(bool b1, bool b2) { return (b1 || b2); }
        public static bool XorP(bool b1, bool b2) { return (b1 ^ b2); }
        /// <summary>
        /// Material implication: a false premise gives true, so only (true, false) yields false.
        /// </summary>
        public static bool ImpliesP(bool b1, bool b2) { return (b1 ? b2 : true); }
        public static bool EquivalentP(bool b1, bool b2) { return (b1 == b2); }


        /// <summary>
        /// These combinators return new delegates that call the captured predicates on every use
        /// instead of evaluating them now.
        /// </summary>
        public static Fun1<T, bool> Not<T>(Fun1<T, bool> pred) { return delegate(T t) { return !pred(t); }; }

        /// <summary>
        /// And and Or short-circuit like &amp;&amp; and ||, so pred2 does not run when pred1
        /// already decides the result.
        /// </summary>
        public static Fun1<T, bool> And<T>(Fun1<T, bool> pred1, Fun1<T, bool> pred2)
        { return delegate(T t) { return pred1(t) && pred2(t); }; }

        public static Fun1<T, bool> Or<T>(Fun1<T, bool> pred1, Fun1<T, bool> pred2)
        { return delegate(T t) { return pred1(t) || pred2(t); }; }

        public static Fun1<T, bool> Xor<T>(Fun1<T, bool> pred1, Fun1<T, bool> pred2)
        { return delegate(T t) { return (pred1(t) ^ pred2(t)); }; }

        public static Fun1<T, bool> Implies<T>(Fun1<T, bool> pred1, Fun1<T, bool> pred2)
        { return delegate(T t) { return (pred1(t) ? pred2(t) : true); }; }

        public static Fun1<T, bool> Equivalent<T>(Fun1<T, bool> pred1, Fun1<T, bool> pred2)
        { return delegate(T t) { return (pred1(t) == pred2(t)); }; }

        // Foldl
        // -----

        private static R FoldlE<T, R>(IEnumerator<T> e, Fun2<R, T, R> f, R initial)
        {
            // Folds from the enumerator's current position, so a caller that has already moved
            // past elements (as Foldl1 does) folds only the rest. For [1, 2, 3] with (acc, x) =>
            // acc - x and initial 0, the steps are 0 - 1 = -1, -1 - 2 = -3 and -3 - 3 = -6.
            R acc = initial;
            while (e.MoveNext())
            {
                acc = f(acc, e.Current);
            }

            return acc;
        }

        public static R Foldl<T, R>(IEnumerable<T> enu, Fun2<R, T, R> f, R initial)
        {
            // An empty sequence returns initial unchanged.
            return FoldlE(enu.GetEnumerator(), f, initial);
        }

        public static T Foldl1<T>(IEnumerable<T> enu, Fun2<T, T, T> f)
        {
            // The first element seeds the accumulator and the fold continues on the same
            // enumerator, so that element is not used twice; an empty sequence throws
            // ArgumentException.
            IEnumerator<T> e = enu.GetEnumerator();
            if (!e.MoveNext())
            {
                throw new ArgumentException("FoldR1: empty enumeration");
            }

            return FoldlE<T, T>(e, f, e.Current);
        }

        // Foldr
        // -----

        // NOTE: Foldr is actually "foldl f z (reversed enu)".

        public static R Foldr<T, R>(IEnumerable<T> enu, Fun2<T, R, R> f, R initial)
        {
            // Folds the reversed sequence with the argument order swapped, which gives f(x1, f(x2,
            // ... f(xn, initial))). For [1, 2, 3] the accumulator goes f(3, z), then f(2, f(3,
            // z)), then f(1, f(2, f(3, z))).
            return Foldl(Reversed(enu), Fun.SwapArgs(f), initial);
        }

        public static T Foldr1<T>(IEnumerable<T> enu, Fun2<T, T, T> f)
        {
            // The last element seeds the accumulator, and an empty sequence throws through Foldl1.
            return Foldl1(Reversed(enu), Fun.SwapArgs(f));
        }

        // Reversed
        // --------

        private class ConsCell<T> : IEnumerable<T>, IEnumerable
        {
            /// <summary>
            /// Singly linked node; enumeration walks from this cell along m_cdr until null, so a
            /// chain built by prepending yields its elements in reverse insertion order.
            /// </summary>
            public ConsCell(T car, ConsCell<T> cdr)
            {
                m_car = car;
                m_cdr = cdr;
            }

            public T Car { get { return m_car; } }
            public ConsCell<T> Cdr { get { return m_cdr; } }

            public IEnumerator<T> GetEnumerator()
            {
                ConsCell<T> c = this;
                while (c != null)
                {
                    yield return c.m_car;
                    c = c.m_cdr;
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            T m_car;
            ConsCell<T> m_cdr; // is null for the end of the list.
        }

        public static IEnumerable<T> Reversed<T>(IEnumerable<T> ts)
        {
            System.Collections.Generic.IList<T> l = ts as System.Collections.Generic.IList<T>;
            if (l != null)
            {
                // A list is not copied: the result is an index view that reads l[n - 1 - idx] at
                // access time with n fixed now, so for [a, b, c] index 0 reads l[2] = c. Later
                // element changes in l show through, but the view's length stays n.
                int n = l.Count;
                return ListFromFun(idx => l[n - 1 - idx], 0, n);
            }

            // Other sequences are read once and prepended onto a cons chain, which leaves the last
            // element at the head; the count gathered on the way lets the result report Count.
            ConsCell<T> c = null;
            int nElems = 0;
            foreach (T t in ts)
            {
                c = new ConsCell<T>(t, c);
                ++nElems;
            }

            // An empty input yields an empty array, since there is no cell to enumerate from.
            return (nElems == 0) ? Tuple<T>() : CollFromEnum(nElems, c);
        }

        // Bind functions
        // --------------

        public static Fun1<T2, R> Bind1st<T1, T2, R>(Fun2<T1, T2, R> f2, T1 t1)
        {
            // The returned delegate keeps t1 and supplies it as the first argument on each call.
            return delegate(T2 t2) { return f2(t1, t2); };
        }

        public static Fun1<T1, R> Bind2nd<T1, T2, R>(Fun2<T1, T2, R> f2, T2 t2)
        {
            // The returned delegate keeps t2 and supplies it as the second argument on each call.
            return delegate(T1 t1) { return f2(t1, t2); };
        }

        // Flip
        public static Fun2<T2, T1, R> SwapArgs<T1, T2, R>(Fun2<T1, T2, R> f)
        { return delegate(T2 t2, T1 t1) { return f(t1, t2); }; }

        /// <summary>
        /// Defers f(t) until the returned Fun0 is invoked; f runs again on each invocation.
        /// </summary>
        public static Fun0<R> Bind<T, R>(Fun1<T, R> f, T t) { return delegate() { return f(t); }; }

        // Pair utilities
        // --------------

        // Transform a Fun2 into an analogous Fun1 whose argument is a pair and vice versa.
        public static Fun1<Pair<T1, T2>, R> PairFun<T1, T2, R>(Fun2<T1, T2, R> f)
        {
            // The pair's first and second fields become the two arguments of f.
            return delegate(Pair<T1, T2> p) { return f(p.first, p.second); };
        }

        public static Fun2<T1, T2, R> UnpairFun<T1, T2, R>(Fun1<Pair<T1, T2>, R> f)
        {
            // Builds a new Pair on each call before passing it to f.
            return delegate(T1 t1, T2 t2) { return f(Pair(t1, t2)); };
        }

        // Mathematical functions
        // ----------------------

        public static T Id<T>(T t) { return t; }

        // Traversal
        // ---------

        public static IEnumerable<T> DFS<T>(T t, Fun1<T, IEnumerable<T>> fc, DFSOrder order)
        {
            // Dispatches to the pre-order or post-order walk; any other DFSOrder value fails the
            // trace assertion and returns null.
            switch (order)
            {
                case DFSOrder.Pre: return DFSPre(t, fc);
                case DFSOrder.Post: return DFSPost(t, fc);
                default: Trace.Fail("Internal error"); return null;
            }
        }

        private static IEnumerable<T> DFSPre<T>(T t, Fun1<T, IEnumerable<T>> fc)
        {
            // The walks are iterators, so this check runs at the first MoveNext rather than at the
            // DFS call; for a value-type T the null test on t is always false.
            if (t == null || fc == null)
            {
                throw new ArgumentNullException("DFSE");
            }

            // Holds one child enumerator per level of the current path; the root is wrapped in a
            // one-element list so it goes through the same loop as every child.
            Stack<System.Collections.Generic.IEnumerator<T>> stack = new Stack<System.Collections.Generic.IEnumerator<T>>();
            stack.Push(Rep(t, 1).GetEnumerator());

            while (stack.Count > 0)
            {
                IEnumerator<T> top = stack.Peek();

                // Each node is yielded before its children's enumerator is pushed on top, so its
                // whole subtree is walked before the parent's enumerator moves on to the next
                // sibling, which is pre-order. For a root a with children b and c, where b has the
                // child d, the order is a, b, d, c. fc is called once per node, right after it is
                // yielded.
                if (top.MoveNext())
                {
                    yield return top.Current;
                    stack.Push(fc(top.Current).GetEnumerator());
                }
                else
                {
                    stack.Pop();
                }
            }
        }

        /// <summary>
        /// Stack entry for the post-order walk; bChildrenProcessed marks the second visit of a
        /// node, after its children have been pushed above it.
        /// </summary>
        private struct W<T>
        {
            public W(T t_, bool bChildrenProcessed_) { t = t_; bChildrenProcessed = bChildrenProcessed_; }
            
            public T t;
            public bool bChildrenProcessed;
        }

        private static IEnumerable<T> DFSPost<T>(T t, Fun1<T, IEnumerable<T>> fc)
        {
            if (t == null || fc == null)
            {
                throw new ArgumentNullException("DFSEPost");
            }

            // On a node's first visit it is pushed back marked as processed, and its children are
            // then pushed in reverse, so the first child ends up on top and is handled first. The
            // node is popped again and yielded only after every entry above it, that is, its whole
            // subtree. For a with leaf children b and c, the output is b, c, a.
            Stack<W<T>> m_stack = new Stack<W<T>>();
            m_stack.Push(new W<T>(t, false));

            while (m_stack.Count > 0)
            {
                W<T> w = m_stack.Pop();
                if (w.bChildrenProcessed)
                {
                    yield return w.t;
                }
                else
                {
                    m_stack.Push(new W<T>(w.t, true));
                    // Reversing the child list puts the first child on top of the stack; all
                    // children of a node are pushed in this one step.
                    foreach (T tChild in Reversed(fc(w.t)))
                    {
                        m_stack.Push(new W<T>(tChild, false));
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a queue of child enumerators and drains the front one an element at a time; each
        /// yielded node appends its children's enumerator at the back, so nodes come out level by
        /// level. For a with children b and c, where b has the child d, the order is a, b, c, d.
        /// The null check runs only at the first MoveNext.
        /// </summary>
        public static IEnumerable<T> BFS<T>(T t, Fun1<T, IEnumerable<T>> fc)
        {
            if (t == null || fc == null)
            {
                throw new ArgumentNullException("BFSE");
            }

            System.Collections.Generic.Queue<IEnumerator<T>> q = new System.Collections.Generic.Queue<IEnumerator<T>>();
            q.Enqueue(Rep(t, 1).GetEnumerator());

            while (q.Count > 0)
            {
                IEnumerator<T> top = q.Peek();
                if (top.MoveNext())
                {
                    yield return top.Current;
                    q.Enqueue(fc(top.Current).GetEnumerator());
                }
                else
                {
                    q.Dequeue();
                }
            }
        }

        // Partition
        // ---------

        public static IList<IList<T>> Partition<T>(Fun2<T, T, bool> equiv, IEnumerable<T> ts)
        {
            // Groups elements by comparing each new element with the first member of every
            // existing group, in group order; the first group whose representative matches
            // receives it, and otherwise a new group starts. Groups appear in the order of their
            // first members and keep input order inside. Because only the representative is
            // tested, equiv should be an equivalence relation. For [1, 4, 2, 5] with equiv = same
            // parity, the result is [[1, 5], [4, 2]].
            List<IList<T>> partitions = new List<IList<T>>();
            using (System.Collections.Generic.IEnumerator<T> it = ts.GetEnumerator())
            {
                while (it.MoveNext())
                {
                    T t = it.Current;
                    // Find returns default(T), which is null here because the element type
                    // IList<T> is a reference type, when no group matches; that is how a new group
                    // is detected below.
                    IList<T> tsPartition = Find(tsCur => {
                            // Every stored group is created with one element, so tsCur[0] always
                            // exists.
                            Debug.Assert(tsCur.Count != 0);
                            return equiv(tsCur[0], t);
                        }, partitions);
                    
                    if (tsPartition != null)
                    {
                        tsPartition.Add(t);
                    }
                    else
                    {
                        System.Collections.Generic.List<T> p = new System.Collections.Generic.List<T>();
                        p.Add(t);
                        partitions.Add(p);
                    }

                }
            }

            return partitions;
        }

        /// <summary>
        /// Groups elements that compare equal under tpre: a stable sort brings equal elements
        /// together, then a new group starts whenever an element differs from the last one in the
        /// current group. For [3, 1, 3, 2] with ordinary integer order, the sorted list is [1, 2,
        /// 3, 3] and the groups are [[1], [2], [3, 3]]. ts is enumerated twice (by IsEmpty and by
        /// Sorted), so it must give the same elements both times.
        /// </summary>
        public static IList<IList<T>> PartitionTP<T>(Comparison<T> tpre, IEnumerable<T> ts)
        {
            List<IList<T>> partitions = new List<IList<T>>();

            // An empty input returns an empty list of groups without sorting.
            if (IsEmpty(ts))
            {
                return partitions;
            }

            IList<T> tsSorted = Sorted(tpre, ts);
            IList<T> tsNewP = new List<T>();
            foreach (T t in tsSorted)
            {
                if (tsNewP.Count != 0 && tpre(t, tsNewP[tsNewP.Count - 1]) != 0)
                {
                    partitions.Add(tsNewP);
                    tsNewP = new System.Collections.Generic.List<T>();
                }
                tsNewP.Add(t);
            }
            // The loop never closes the last group, so it is added here.
            if (tsNewP.Count != 0)
            {
                partitions.Add(tsNewP);
            }

            return partitions;
        }

        // Sorted
        // ------

        public static IList<T> Sorted<T>(Comparison<T> cmp, IEnumerable<T> ts)
        {
            // Copies ts into a new list and sorts the copy with the stable merge sort, so the
            // input is left untouched and equal elements keep their input order.
            List<T> tsSorted = new List<T>(ts);
            StableSort(cmp, tsSorted);

            return tsSorted;
        }

        public static IList<T> Sorted<T>(IEnumerable<T> ts)
        {
            // Comparer<T>.Default orders by the elements' IComparable<T> or IComparable
            // implementation.
            return Sorted(System.Collections.Generic.Comparer<T>.Default.Compare, ts);
        }

        // Unique
        // ------

        public static ICollection<T> Unique<T>(IEnumerable<T> e)
        {
            // Keeps one entry per distinct element under the dictionary's default equality; the
            // dictionary's key collection itself is returned, not a copy.
            System.Collections.Generic.Dictionary<T, bool> map = new System.Collections.Generic.Dictionary<T, bool>();
            foreach (T t in e)
            {
                if (!map.ContainsKey(t))
                {
                    map.Add(t, true);
                }
            }

            return map.Keys;
        }

        // ToArr, ToColl and ToList
        // ------

        public static T[] ToArr<T>(IEnumerable<T> ts)
        {
            // An array input is returned itself, not copied, so writes to the result change the
            // input.
            if (ts is T[])
            {
                return ts as T[];
            }

            ICollection<T> coll = null;
            ICollection collNon = null;
            int nCount = -1;

            // Count comes from whichever collection interface is available; any other sequence is
            // first read into a List so its count is known before the array is allocated. After
            // this block exactly one of coll and collNon is set.
            if (ts is ICollection<T>)
            {
                coll = ts as ICollection<T>;
                nCount = coll.Count;
            }
            else if (ts is ICollection)
            {
                collNon = ts as ICollection;
                nCount = collNon.Count;
            }
            else
            {
                coll = new List<T>(ts);
                nCount = coll.Count;
            }
            Debug.Assert(collNon != null || coll != null);
            Debug.Assert(collNon == null || coll == null);

            T[] arr = new T[nCount];
            if (coll != null)
            {
                coll.CopyTo(arr, 0);
            }
            else
            {
                // The non-generic CopyTo takes an Array, so it fills the typed array directly from
                // the untyped collection.
                collNon.CopyTo(arr, 0);
            }
            
            return arr;
        }

        /// <summary>
        /// Returns the input itself when it already is an ICollection&lt;T&gt;, so the result may
        /// be shared with the input's owner; otherwise it builds a new List.
        /// </summary>
        public static ICollection<T> ToColl<T>(IEnumerable<T> ts)
        {
            if (ts is ICollection<T>)
            {
                return ts as ICollection<T>;
            }

            return new System.Collections.Generic.List<T>(ts);
        }

        /// <summary>
        /// Returns the input itself when it already is an IList&lt;T&gt;; otherwise it builds a new
        /// List.
        /// </summary>
        public static IList<T> ToList<T>(IEnumerable<T> ts)
        {
            if (ts is IList<T>)
            {
                return ts as IList<T>;
            }

            return new System.Collections.Generic.List<T>(ts);
        }

        // DictFromPairs
        // -------------

        public static System.Collections.Generic.Dictionary<T1, T2> DictFromPairs<T1, T2>(IEnumerable<Pair<T1, T2>> ps)
        {
            // Uses first as the key and second as the value; a repeated key throws
            // ArgumentException instead of overwriting, and the partly filled dictionary is not
            // returned.
            System.Collections.Generic.Dictionary<T1, T2> dict = new System.Collections.Generic.Dictionary<T1, T2>();
            foreach (Pair<T1, T2> p in ps)
            {
                if (dict.ContainsKey(p.first))
                {
                    throw new ArgumentException("DictFromPairs: Duplicate key");
                }
                else
                {
                    dict.Add(p.first, p.second);
                }
            }

            return dict;
        }

        // CollFromEnum
        // ------------

        private class CollE<T> : ICollection<T>, IEnumerable<T>, IEnumerable
        {
            /// <summary>
            /// Read-only collection that gets a fresh enumerator from m_fe on each GetEnumerator
            /// call and reports the Count given at construction; the count is not checked against
            /// what the enumerator yields, so callers must pass the true length.
            /// </summary>
            public CollE(Fun0<IEnumerator<T>> fe, int nCount)
            {
                Debug.Assert(fe != null && nCount >= 0);

                m_fe = fe;
                m_nCount = nCount;
            }

            public void Add(T item) { throw new NotSupportedException("Collection is read-only"); }
            public void Clear() { throw new NotSupportedException("Collection is read-only"); }

            public bool Contains(T item)
            {
                using (IEnumerator<T> it = GetEnumerator())
                {
                    while (it.MoveNext())
                    {
                        if (Object.Equals(it.Current, item))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// Copies by enumerating, writing one element per index from arrayIndex on.
            /// </summary>
            public void CopyTo(T[] array, int arrayIndex)
            {
                int j = arrayIndex;
                foreach (T el in this)
                {
                    array[j] = el;
                    j++;
                }
            }

            public int Count { get { return m_nCount; } }
            public bool IsReadOnly { get { return true; } }

            public bool Remove(T item)
            {
                throw new NotSupportedException("Collection is read-only");
            }

            public IEnumerator<T> GetEnumerator()
            {
                return m_fe();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            Fun0<IEnumerator<T>> m_fe;
            int m_nCount;
        }

        public static ICollection<T> CollFromEnum<T>(int nCount, IEnumerable<T> e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("CollFromEnum");
            }

            // Passing the method group e.GetEnumerator means every enumeration of the result
            // starts a new enumeration of e, so e must be re-enumerable.
            return CollFromEnum(nCount, e.GetEnumerator);
        }

        public static ICollection<T> CollFromEnum<T>(int nCount, Fun0<IEnumerator<T>> fe)
        {
            // Negative counts are rejected; zero is allowed.
            if (nCount < 0)
            {
                throw new ArgumentOutOfRangeException("CollFromEnum");
            }

            return new CollE<T>(fe, nCount);
        }

        // ListFromFun
        // -----------

        private class ListFun<T> : System.Collections.Generic.IList<T>, System.Collections.Generic.ICollection<T>, System.Collections.Generic.IEnumerable<T>, IEnumerable
        {
            /// <summary>
            /// Read-only list whose element at index i is m_f(m_nBegin + i); nothing is stored, so
            /// each read calls m_f again. For nBegin 2 and nEnd 5 the list has Count 3, and [0] is
            /// m_f(2).
            /// </summary>
            public ListFun(Fun1<int, T> f, int nBegin, int nEnd)
            {
                Trace.Assert(nBegin <= nEnd && f != null);

                m_f = f;
                m_nBegin = nBegin;
                m_nEnd = nEnd;
            }
            
            public int IndexOf(T item)
            {
                // The loops end on != rather than <, relying on m_nBegin <= m_nEnd from the
                // constructor; a hit is converted back to a list-relative index.
                for (int i = m_nBegin; i != m_nEnd; i++)
                {
                    if (Object.Equals(m_f(i), item))
                    {
                        return (i - m_nBegin);
                    }
                }

                return -1;
            }

            public void Insert(int index, T item)
            {
                throw new NotSupportedException("The list is read-only.");
            }

            public void RemoveAt(int index)
            {
                throw new NotSupportedException("The list is read-only.");
            }

            public T this[int index]
            {
                get
                {
                    // Bounds are checked against the relative range, then shifted by m_nBegin to
                    // get the argument of m_f.
                    if (index < 0 || index >= m_nEnd - m_nBegin)
                    {
                        throw new ArgumentOutOfRangeException();
                    }

                    return m_f(index + m_nBegin);
                }

                set { throw new NotSupportedException("The list is read-only."); }
            }

            public void Add(T item) { throw new NotSupportedException("The list is read-only."); }
            public void Clear() { throw new NotSupportedException("The list is read-only."); }

            public bool Contains(T item)
            {
                return (IndexOf(item) != -1);
            }

            public void CopyTo(T[] array, int arrayIndex)
            {
                int j = arrayIndex;
                for (int i = m_nBegin; i != m_nEnd; i++)
                {
                    array[j] = m_f(i);
                    j++;
                }
            }

            public int Count { get { return m_nEnd - m_nBegin; } }
            public bool IsReadOnly { get { return true; } }

            public bool Remove(T item)
            {
                throw new NotSupportedException("The list is read-only.");
            }

            public System.Collections.Generic.IEnumerator<T> GetEnumerator()
            {
                for (int i = m_nBegin; i != m_nEnd; i++)
                {
                    yield return m_f(i);
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            Fun1<int, T> m_f;
            int m_nBegin;
            int m_nEnd;
        }

        /// <summary>
        /// ListFromFun(i =&gt; i * i, 0, 4) reads as 0, 1, 4, 9, and nBegin == nEnd gives an empty
        /// list.
        /// </summary>
        public static IList<T> ListFromFun<T>(Fun1<int, T> f, int nBegin, int nEnd)
        {
            if (nBegin > nEnd)
            {
                throw new ArgumentOutOfRangeException();
            }

            return new ListFun<T>(f, nBegin, nEnd);
        }

        // GLB and LUB on sorted lists
        // ---------------------------

        // Index of the last element which is less than or equal to t, -1 if there is none.
        public static int GLB<T>(T t, Comparison<T> cmp, IList<T> ts)
        {
            // Binary search that keeps this invariant: every index <= nLow holds an element <= t
            // and every index > nHigh holds an element > t, with -1 standing for none. ts must be
            // sorted ascending under cmp. The midpoint rounds up, so it is always above nLow and
            // the range shrinks each round.
            int nLow = -1;
            int nHigh = ts.Count - 1;
            while (nLow != nHigh)
            {
                // For ts = [1, 3, 5] and t = 4: nLow = -1 and nHigh = 2 give nMid = 1, and ts[1] =
                // 3 <= 4 so nLow = 1; then nMid = 2, and ts[2] = 5 > 4 so nHigh = 1, giving the
                // result 1. An empty list starts with nLow = nHigh = -1 and returns at once.
                int nMid = CeilSumDiv2(nLow, nHigh);
                if (cmp(ts[nMid], t) <= 0)
                {
                    nLow = nMid;
                }
                else
                {
                    nHigh = nMid - 1;
                }
            }

            return nLow;
        }

        // Index of the first element which is greater than or equal to t, ts.Count if there is none.
        public static int LUB<T>(T t, Comparison<T> cmp, IList<T> ts)
        {
            // Mirror of GLB over [nLow, nHigh): indexes below nLow hold elements < t, indexes at
            // or above nHigh hold elements >= t, and ts.Count means none. The midpoint rounds
            // down, so it stays below nHigh.
            int nLow = 0;
            int nHigh = ts.Count;
            while (nLow != nHigh)
            {
                // For ts = [1, 3, 5] and t = 4: nLow = 0 and nHigh = 3 give nMid = 1, and ts[1] =
                // 3 < 4 so nLow = 2; then nMid = 2, and ts[2] = 5 >= 4 so nHigh = 2, giving the
                // result 2.
                int nMid = FloorSumDiv2(nLow, nHigh);
                if (cmp(ts[nMid], t) >= 0)
                {
                    nHigh = nMid;
                }
                else
                {
                    nLow = nMid + 1;
                }
            }

            return nLow;
        }

        public static Comparison<T> InvCmp<T>(Comparison<T> cmp)
        {
            // Negating each result reverses the ordering that cmp defines.
            return (lhs, rhs) => -cmp(lhs, rhs);
        }

        /// <summary>
        /// Halves each operand separately instead of adding them first, so a + b is never formed
        /// and cannot overflow. ceil(a/2) + ceil(b/2) is one too large only when both are odd, and
        /// nCorr removes that: a = 1, b = 3 gives 1 + 2 - 1 = 2, and a = -1, b = 2 gives 0 + 1 = 1.
        /// </summary>
        private static int CeilSumDiv2(int a, int b)
        {
            int nCorr = (IsOdd(a) && IsOdd(b)) ? 1 : 0;
            return CeilDiv2(a) - nCorr + CeilDiv2(b);
        }

        /// <summary>
        /// Same split halving for LUB's midpoint, with its correction applied when both operands
        /// are even. a = 0, b = 3 gives 0 + 1 = 1, and a = 2, b = 4 gives 1 - 1 + 2 = 2. LUB calls
        /// it only with 0 &lt;= a &lt; b, where the result lands in [a, b).
        /// </summary>
        private static int FloorSumDiv2(int a, int b)
        {
            int nCorr = (IsEven(a) && IsEven(b)) ? 1 : 0;
            return FloorDiv2(a) - nCorr + FloorDiv2(b);
        }

        /// <summary>
        /// C# integer division truncates toward zero, which is already the ceiling for a &lt;= 0
        /// (-3 / 2 = -1) but the floor for positive a, hence (a + 1) / 2 there: 3 gives 2.
        /// </summary>
        private static int CeilDiv2(int a)
        {
            return (a <= 0) ? a / 2 : (a + 1) / 2;
        }

        private static int FloorDiv2(int a)
        {
            // Truncation is already the floor for positive a; for a <= 0 the - 1 corrects it: -3
            // gives -4 / 2 = -2, and 0 gives -1 / 2 = 0.
            return (a <= 0) ? (a - 1) / 2 : a / 2;
        }

        /// <summary>
        /// The bit test also holds for negatives in two's complement: -1 &amp; 1 is 1, so -1 counts
        /// as odd.
        /// </summary>
        private static bool IsOdd(int a) { return (a & 1) == 1; }
        private static bool IsEven(int a) { return (a & 1) == 0; }

        // IterateEInf
        // -----------

        private class IterateEInf<T> : System.Collections.Generic.IEnumerable<T>, IEnumerable, IMayBeInfinite
        {
            /// <summary>
            /// Endless generator of init, f(init), f(f(init)) and so on; each enumeration restarts
            /// from m_init. Unlike an iterator method, this constructor checks f at once.
            /// </summary>
            public IterateEInf(T init, Fun1<T, T> f)
            {
                if (f == null)
                {
                    throw new ArgumentNullException("IterateE");
                }

                m_init = init;
                m_f = f;
            }

            public System.Collections.Generic.IEnumerator<T> GetEnumerator()
            {
                T tCur = m_init;
                while (true)
                {
                    yield return tCur;
                    tCur = m_f(tCur);
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
            
            /// <summary>
            /// A constant true is what lets TakeN, Map2 and SeqEq rely on this sequence never
            /// ending.
            /// </summary>
            public bool IsInfinite { get { return true; } }

            T m_init;
            Fun1<T, T> m_f;
        }

        // NOTE: if f(x) == null for some x then the enumeration stops.
        public static System.Collections.Generic.IEnumerable<T> IterateNull<T>(T init, Fun1<T, T> f)
        {
            // As an iterator, this checks f only at the first MoveNext. The sequence holds init
            // and each successor up to, but not including, the first null; a null init gives an
            // empty sequence, and for a value-type T the loop never ends.
            if (f == null)
            {
                throw new ArgumentNullException("IterateE");
            }

            T tCur = init;
            while (tCur != null)
            {
                yield return tCur;
                tCur = f(tCur);
            }
        }

        // infinite iteration
        public static IEnumerable<T> IterateInf<T>(T init, Fun1<T, T> f)
        {
            // Wrapping in IterateEInf rather than a plain iterator is what marks the result as
            // infinite.
            return new IterateEInf<T>(init, f);
        }

        // TakeN, DropN and Rep
        // --------------------

        public static IEnumerable<T> TakeN<T>(int iN, IEnumerable<T> eOrig)
        {
            // A list gives an index view over its first min(iN, Count) elements, read at access
            // time. A collection gives a counted collection of min(iN, Count). An infinite
            // sequence gives exactly iN elements, so Count is iN. Anything else stays a lazy
            // prefix. For a 5-element list and iN = 3, indexes 0..2 read l[0..2].
            System.Collections.Generic.IList<T> l = eOrig as System.Collections.Generic.IList<T>;
            if (l != null)
            {
                return ListFromFun(idx => l[idx], 0, Math.Min(iN, l.Count));
            }

            IEnumerable<T> eTakeN = TakeNE(eOrig, iN);

            ICollection<T> c = eOrig as ICollection<T>;
            if (c != null)
            {
                return CollFromEnum(Math.Min(iN, c.Count), eTakeN);
            }

            if (IsInfinite(eOrig))
            {
                return CollFromEnum(iN, eTakeN);
            }

            return eTakeN;
        }

        private static bool IsInfinite<T>(IEnumerable<T> eOrig)
        {
            // Sequences that do not implement IMayBeInfinite are treated as not known to be
            // infinite.
            IMayBeInfinite el = eOrig as IMayBeInfinite;
            return (el != null ? el.IsInfinite : false);
        }

        private static IEnumerable<T> TakeNE<T>(IEnumerable<T> eOrig, int iN)
        {
            Debug.Assert(eOrig != null);
            Debug.Assert(iN >= 0);

            // The loop tests i != iN before MoveNext, so the source is never asked for element iN
            // + 1, and taking from an infinite or costly sequence stops in time.
            IEnumerator<T> en = eOrig.GetEnumerator();
            for (int i = 0; i != iN && en.MoveNext(); i++)
            {
                yield return en.Current;
            }
        }

        private class DropNE<T> : System.Collections.Generic.IEnumerable<T>, IEnumerable, IMayBeInfinite
        {
            /// <summary>
            /// GetEnumerator advances a fresh source enumerator past the first m_iN elements (fewer
            /// if the source ends) and hands that same enumerator out, so callers see only the
            /// rest.
            /// </summary>
            public DropNE(IEnumerable<T> eOrig, int iN)
            {
                Debug.Assert(eOrig != null);
                Debug.Assert(iN >= 0);

                m_eOrig = eOrig;
                m_iN = iN;
            }

            public IEnumerator<T> GetEnumerator()
            {
                IEnumerator<T> en = m_eOrig.GetEnumerator();
                for (int i = 0; (i != m_iN) && en.MoveNext(); i++)
                {
                }

                return en;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            /// <summary>
            /// Dropping a finite prefix leaves an infinite sequence infinite.
            /// </summary>
            public bool IsInfinite { get { return Fun.IsInfinite(m_eOrig); } }

            IEnumerable<T> m_eOrig;
            int m_iN;
        }

        public static IEnumerable<T> DropN<T>(int iN, IEnumerable<T> eOrig)
        {
            System.Collections.Generic.IList<T> l = eOrig as System.Collections.Generic.IList<T>;
            if (l != null)
            {
                // The view spans source indexes [iN, max(iN, Count)). ListFun adds iN before
                // calling the lambda, so idx here is already a source index. For Count 5 and iN 2
                // the view has Count 3 and [0] reads l[2]; for iN 7 it is empty.
                return ListFromFun(idx => l[idx], iN, Math.Max(iN, l.Count));
            }

            IEnumerable<T> eDropN = new DropNE<T>(eOrig, iN);

            ICollection<T> c = eOrig as ICollection<T>;
            if (c != null)
            {
                // The count is clamped at zero, so dropping 7 from 5 elements gives Count 0 and an
                // empty enumeration.
                return CollFromEnum(Math.Max(0, c.Count - iN), eDropN);
            }

            return eDropN;
        }

        public static IList<T> Rep<T>(T val, int nElems)
        {
            // Every index returns the same captured val, so for a reference type all entries are
            // one instance.
            return ListFromFun<T>(idx => val, 0, nElems);
        }


        public static IEnumerable<T> Rep<T>(T val)
        {
            // Identity iteration gives an endless repetition of val that is marked infinite.
            return IterateInf(val, Id<T>);
        }

        // Seq
        // ---

        public static IList<double> Seq(double dStart, double dStep, int nElems)
        {
            // Each element is computed from its index as dStart + idx * dStep rather than by
            // repeated addition, so rounding does not build up along the list; Seq(1.0, 0.5, 3)
            // reads as 1.0, 1.5, 2.0.
            return ListFromFun(delegate(int idx) { return dStart + idx * dStep; }, 0, nElems);
        }

        public static IList<int> SeqI(int iStart, int iStep, int nElems)
        {
            return ListFromFun(delegate(int idx) { return iStart + idx * iStep; }, 0, nElems);
        }

        // Tuple, Pair and Triple
        // ----------------------

        public static IList<T> Tuple<T>(params T[] ts)
        {
            // The params array is returned as is, so the result has a fixed size: element writes
            // are allowed, but Add and Remove throw.
            return ts;
        }

        public static Pair<F, S> Pair<F, S>(F f, S s)
        {
            return new Pair<F, S>(f, s);
        }

        public static Triple<F, S, T> Triple<F, S, T>(F f, S s, T t)
        {
            return new Triple<F, S, T>(f, s, t);
        }

        // SeqEq
        // -----

        public static bool SeqEq<T1, T2>(Fun2<T1, T2, bool> eq, IEnumerable<T1> t1s, IEnumerable<T2> t2s)
        {
            // Cheap checks come first: two collections with different Count cannot be equal, and
            // neither can a collection and an infinite sequence. Otherwise both are walked in
            // lockstep, and the result is true only if every pair satisfies eq and both end
            // together. [1, 2] against [1, 2, 3] fails at the end because b1 is false while b2 is
            // still true.
            ICollection<T1> c1 = t1s as ICollection<T1>;
            ICollection<T2> c2 = t2s as ICollection<T2>;

            if (c1 != null && c2 != null)
            {
                if (c1.Count != c2.Count)
                {
                    return false;
                }
            }
            else if ((c1 != null && IsInfinite(c2))
                     || (c2 != null && IsInfinite(c1)))
            {
                return false;
            }

            IEnumerator<T1> e1 = t1s.GetEnumerator();
            IEnumerator<T2> e2 = t2s.GetEnumerator();

            bool b1 = e1.MoveNext();
            bool b2 = e2.MoveNext();

            while (b1 && b2)
            {
                if (!eq(e1.Current, e2.Current))
                {
                    return false;
                }

                b1 = e1.MoveNext();
                b2 = e2.MoveNext();
            }

            return (b1 == b2);
        }

        // Zip
        // ---

        public static IEnumerable<Pair<T1, T2>> Zip<T1, T2>(IEnumerable<T1> xs, IEnumerable<T2> ys)
        {
            // Pairs elements by position through Map2, so the result is as long as the shorter
            // input and keeps Map2's list or collection shape.
            return Fun.Map2(Fun.Pair<T1, T2>, xs, ys);
        }

        // Find, FindNth and FindFirstIdx
        // ------------------------------

        public static T Find<T>(Fun1<T, bool> pred, IEnumerable<T> ts)
        {
            // Returns default(T) when nothing matches, which cannot be told apart from a matching
            // element equal to default(T).
            foreach (T t in ts)
            {
                if (pred(t))
                {
                    return t;
                }
            }

            return default(T);
        }

        public static T FindNth<T>(uint uiN, Fun1<T, bool> pred, IEnumerable<T> e)
        {
            // uiN counts matches from zero, so uiN = 1 returns the second element that satisfies
            // pred; default(T) comes back when fewer than uiN + 1 elements match.
            uint uiNTemp = uiN;
            foreach (T t in e)
            {
                if (pred(t))
                {
                    if (uiNTemp == 0)
                    {
                        return t;
                    }

                    --uiNTemp;
                }
            }

            return default(T);
        }

        public static int FindFirstIdx<T>(Fun1<T, bool> pred, IEnumerable<T> ts)
        {
            // Gives the zero-based position of the first match, or -1 if none.
            int nIdx = 0;
            foreach (T t in ts)
            {
                if (pred(t))
                {
                    return nIdx;
                }

                nIdx++;
            }

            return -1;
        }

        public static int FindFirstEqIdx<T>(T tW, IEnumerable<T> ts)
        {
            // Object.Equals makes two nulls match and compares value types after boxing.
            return FindFirstIdx(t => Object.Equals(t, tW), ts);
        }

        /// <summary>
        /// An empty non-list sequence throws ArgumentOutOfRangeException; for a list, the list
        /// indexer's own exception applies.
        /// </summary>
        public static T First<T>(IEnumerable<T> ts) { return Nth(0, ts); }

        public static T Nth<T>(int n, IEnumerable<T> ts)
        {
            // Lists are indexed directly, so a negative or too large n meets the list's own
            // exception.
            IList<T> list = ts as IList<T>;
            if (list != null)
            {
                return list[n];
            }

            if (n < 0)
            {
                throw new ArgumentOutOfRangeException("Nth");
            }

            IEnumerator<T> enu = ts.GetEnumerator();
            // Moves n + 1 times so that Current is the element at index n: for n = 2 the
            // enumerator moves three times and lands on the third element.
            for (; n + 1 > 0; --n)
            {
                if (!enu.MoveNext())
                {
                    throw new ArgumentOutOfRangeException("Nth");
                }
            }
            
            return enu.Current;
        }

        public static T Last<T>(IEnumerable<T> ts)
        {
            IList<T> list = ts as IList<T>;
            if (list != null)
            {
                // For lists this reads list[Count - 1], so an empty list fails with the indexer's
                // exception.
                return Nth(Count(ts) - 1, ts);
            }

            // Other sequences are walked to the end, keeping the most recent element.
            IEnumerator<T> e = ts.GetEnumerator();
            if (!e.MoveNext())
            {
                throw new ArgumentOutOfRangeException("Last: empty sequence");
            }

            T t = e.Current;
            while (e.MoveNext())
            {
                t = e.Current;
            }

            return t;
        }

        public static int Count<T>(IEnumerable<T> ts)
        {
            // Uses a stored count when the sequence is a generic or non-generic collection;
            // otherwise it walks the whole sequence, which never finishes for an infinite one.
            if (ts is ICollection<T>)
            {
                return ((ICollection<T>)ts).Count;
            }
            else if (ts is ICollection)
            {
                return ((ICollection)ts).Count;
            }
            else
            {
                int nCount = 0;
                foreach (T t in ts)
                {
                    nCount++;
                }

                return nCount;
            }
        }

        public static bool IsEmpty<T>(IEnumerable<T> ts)
        {
            // Only the first element is requested; for a lazy sequence this starts an enumeration
            // that is then dropped.
            IEnumerator<T> e = ts.GetEnumerator();
            return !e.MoveNext();
        }

        public static void Copy<T>(T[] tt, int arrayIndex, IEnumerable<T> ts)
        {
            // The start index must lie inside the array even when ts is empty. A collection copies
            // itself with CopyTo; other sequences are written one by one, so a target too short
            // fails partway, after the earlier elements were written.
            if (arrayIndex < 0 || arrayIndex >= tt.Length)
            {
                throw new ArgumentOutOfRangeException("Copy");
            }

            int nIdx = arrayIndex;

            if (ts is ICollection<T>)
            {
                ((ICollection<T>)ts).CopyTo(tt, nIdx);
            }
            else
            {
                foreach (T t in ts)
                {
                    tt[nIdx++] = t;
                }
            }
        }

        /// <summary>
        /// Quickselect: returns the element that would sit at index k if elems were sorted by cmp,
        /// reordering elems in place along the way. Each round partitions [p, q) into blocks less
        /// than, equal to and greater than a pivot, and keeps only the block that holds k; the loop
        /// ends when the range is the single index k. For [5, 1, 4, 2, 3] and k = 1 the result is
        /// 2.
        /// </summary>
        public static T KthElem<T>(IList<T> elems, Comparison<T> cmp, int k)
        {
            if (elems == null || cmp == null)
            {
                throw new ArgumentNullException("KthElem");
            }
            // k is a zero-based rank, so it must be below Count; an empty list always fails here.
            if (k < 0 || k >= elems.Count)
            {
                throw new ArgumentOutOfRangeException("k");
            }

            int p = 0;
            int q = elems.Count;
            while (p + 1 != q)
            {
                Debug.Assert(p <= q);

                int iPivot = FindPivot(elems, cmp, p, q);

                Pair<int, int> ij = Partition(elems, p, q, cmp, iPivot);

                int i = ij.first;
                int j = ij.second;

                Debug.Assert(p <= i && i < j && j <= q);

                // If k falls inside the equal block, every element there is the answer, so the
                // range collapses to [k, k + 1).
                if (k < i)
                {
                    q = i;
                }
                else if (k >= j)
                {
                    p = j;
                }
                else
                {
                    Debug.Assert(i <= k && k < j);

                    p = k;
                    q = k + 1;
                }
            }

            Debug.Assert(k == p);
            return elems[p];
        }

        /// <summary>
        /// Takes the middle index of [p, q) and compare-swaps so that elems[p] &lt;= elems[iThird],
        /// then elems[iThird] &lt;= elems[q - 1]; the value left at iThird is the pivot. For [5, 1,
        /// 4, 2, 3] with p 0 and q 5, iThird is 2: 5 &gt; 4 swaps to [4, 1, 5, 2, 3], then 5 &gt; 3
        /// swaps to [4, 1, 3, 2, 5], giving pivot 3 at index 2.
        /// </summary>
        private static int FindPivot<T>(IList<T> elems, Comparison<T> cmp, int p, int q)
        {
            Debug.Assert(p < q && p >= 0 && q <= elems.Count);

            int iThird = (p + q - 1) / 2;

            if (cmp(elems[p], elems[iThird]) > 0)
            {
                T temp = elems[p];
                elems[p] = elems[iThird];
                elems[iThird] = temp;
            }

            if (cmp(elems[iThird], elems[q - 1]) > 0)
            {
                T temp = elems[q - 1];
                elems[q - 1] = elems[iThird];
                elems[iThird] = temp;
            }

            return iThird;
        }

        /// <summary>
        /// Three-way partition of [p, q) around the value at iPivot, growing an equal block [i, j)
        /// outward from iPivot. The left scan moves down from iPivot: a greater element is rotated
        /// to just right of the block, which shifts one place left; an equal one joins the block's
        /// left end; a smaller one stays. The right scan mirrors this. The result (i, j) means [p,
        /// i) &lt; pivot, [i, j) == pivot and [j, q) &gt; pivot.
        /// </summary>
        private static Pair<int, int> Partition<T>(IList<T> elems, int p, int q, Comparison<T> cmp, int iPivot)
        {
            Debug.Assert(p >= 0 && q >= 0 && q <= elems.Count);
            Debug.Assert(p < q && p <= iPivot && iPivot < q);

            T pivot = elems[iPivot];

            int i = iPivot;
            int j = iPivot + 1;

            int i2 = iPivot;
            int j2 = iPivot + 1;

            for (; i2 != p; --i2)
            {
                // For [4, 1, 3, 2, 5] with pivot 3 at index 2, the left scan leaves [1, 3, 4, 2,
                // 5] with i = 1 and j = 2; the right scan then moves 2 in front of the block,
                // ending as [1, 2, 3, 4, 5] with (i, j) = (2, 3).
                int n = cmp(elems[i2 - 1], pivot); // n: elems[i2 - 1] ?= pivot
                if (n > 0)
                {
                    // Rotation: the greater element goes to j - 1, the block's last equal element
                    // moves to its new left end i - 1, and the smaller element that sat at i - 1
                    // goes to i2 - 1, so everything scanned below the block stays smaller.
                    T equal = elems[j - 1];
                    elems[j - 1] = elems[i2 - 1];
                    elems[i2 - 1] = elems[i - 1];
                    elems[i - 1] = equal;

                    --j;
                    --i;
                }
                else if (n == 0)
                {
                    T temp = elems[i - 1];
                    elems[i - 1] = elems[i2 - 1];
                    elems[i2 - 1] = temp;

                    --i;
                }
            }

            for (; j2 != q; ++j2)
            {
                int n = cmp(elems[j2], pivot); // n: elems[j2] ?= pivot
                if (n < 0)
                {
                    // Mirror rotation: the smaller element goes to the block's old left end i,
                    // that equal element moves to j just past the block, and the greater element
                    // at j moves to j2, shifting the block one place right.
                    T equal = elems[i];
                    elems[i] = elems[j2];
                    elems[j2] = elems[j];
                    elems[j] = equal;

                    ++i;
                    ++j;
                }
                else if (n == 0)
                {
                    T temp = elems[j];
                    elems[j] = elems[j2];
                    elems[j2] = temp;

                    ++j;
                }
            }

            return Pair(i, j);
        }

    # region STABLE MERGESORT

        /// <summary>
        /// Work item of the merge sort stack: with r == -1 it asks for [p, q) to be sorted,
        /// otherwise it asks for the sorted runs [p, r) and [r, q) to be merged.
        /// </summary>
        [DebuggerDisplay("({p}, {r}, {q})")]
        private struct MrgInfoS
        {
            public MrgInfoS(int pp, int qq, int rr) {
                p = pp; q = qq; r = rr;
            }
            
            public int p;
            public int q;
            public int r; // NOTE: if r == -1 then this is not a merge but a sorting command
        }

        // Stable MergeSort
        // ----------------

        public static void StableSort<T>(Comparison<T> cmp, IList<T> ts)
        {
            // Sorts ts in place; elements that compare equal keep their relative order.
            MergeSort(cmp, ts);
        }

        public static void StableSort<T>(IList<T> ts)
        {
            StableSort(System.Collections.Generic.Comparer<T>.Default.Compare, ts);
        }

        private static void MergeSort<T>(Comparison<T> cmp, IList<T> ts)
        {
            // One scratch array of ts.Count elements is shared by every merge. The stack's initial
            // capacity grows with log2 of the length; it is only a starting size, and the stack
            // grows if needed.
            T[] tmp = new T[ts.Count];
            Stack<MrgInfoS> st = new Stack<MrgInfoS>(1 + (int)(3.0 * Math.Log(Math.Max(1, ts.Count)) / Math.Log(2.0)));

            // Work starts as one sort command for the whole range; an empty list pushes [0, 0),
            // which insertion sort leaves as is.
            st.Push(MrgInfo(0, ts.Count));

            while (st.Count != 0)
            {
                MrgInfoS m = st.Pop();
                if (m.r != -1)
                {
                    Merge(ts, tmp, m.p, m.q, m.r, cmp);
                }
                else
                {
                    const int nSwitchToInsertionSort = 32;

                    // Ranges of at most 32 elements are sorted directly by insertion sort instead
                    // of being split further.
                    if (m.q - m.p <= nSwitchToInsertionSort)
                    {
                        InsertionSort(ts, m.p, m.q, cmp);
                    }
                    else
                    {
                        // Push order matters: the merge command goes in first and the two half
                        // sorts go on top, so both halves are popped and fully sorted before the
                        // merge of [m.p, r) and [r, m.q) runs. For [0, 100) the next pops are [0,
                        // 50) and its sub-work, then [50, 100), then the merge at r = 50.
                        int r = m.p + (m.q - m.p) / 2;
                        st.Push(MrgInfo(m.p, m.q, r));
                        st.Push(MrgInfo(r, m.q));
                        st.Push(MrgInfo(m.p, r));
                    }
                }
            }
        }

        private static MrgInfoS MrgInfo(int p, int q, int r)
        {
            MrgInfoS m;
            m.p = p;
            m.q = q;
            m.r = r;

            return m;
        }

        /// <summary>
        /// Builds a sort command by setting r to -1.
        /// </summary>
        private static MrgInfoS MrgInfo(int p, int q)
        {
            MrgInfoS m;
            m.p = p;
            m.q = q;
            m.r = -1;

            return m;
        }

        // p <= r <= q, merge the sorted ranges ts[p..r) and ts[r..q) into sorted ts[p..q)
        // NOTE: Merge is a stable operation: for two a, b with cmp(a, b) == 0: if a appears before b then after
        //   merge a still appears before b.
        // NOTE: tmp should be of same length as ts.
        private static void Merge<T>(IList<T> ts, T[] tmp, int p, int q, int r, Comparison<T> cmp)
        {
            Debug.Assert(0 <= p && p <= r && r <= q && q <= ts.Count);

            // Ties take from the left run (<= 0), which keeps equal elements in input order: runs
            // [1, 3] and [2, 3] merge to 1, 2, the left 3, then the right 3.
            int n = p;
            int m = r;
            int k = p;

            while (n != r && m != q)
            {
                if (cmp(ts[n], ts[m]) <= 0)
                {
                    tmp[k++] = ts[n++];
                }
                else
                {
                    tmp[k++] = ts[m++];
                }
            }

            while (n != r)
            {
                tmp[k++] = ts[n++];
            }

            while (m != q)
            {
                tmp[k++] = ts[m++];
            }

            Debug.Assert(k == q);

            // tmp uses the same indexes as ts, so only [p, q) is copied back, and other slots of
            // tmp may hold old values without harm.
            for (int l = p; l != q; l++)
            {
                ts[l] = tmp[l];
            }
        }

        // p <= q, put ts[p..q) in sorted order with InsertionSort
        // NOTE: InsertionSort is a stable operation.
        private static void InsertionSort<T>(IList<T> ts, int p, int q, Comparison<T> cmp)
        {
            Debug.Assert(p <= q);

            // Shifts larger elements one place right and drops tKey into the gap; the strict >
            // test stops at an equal element, so equal keys keep their order. Inserting 2 into [1,
            // 3, 4] shifts 4 and 3 and gives [1, 2, 3, 4].
            for (int j = p + 1; j < q; j++)
            {
                T tKey = ts[j];
                int i = j;

                while ((i != p) && (cmp(ts[i - 1], tKey) > 0))
                {
                    ts[i] = ts[i - 1];
                    --i;
                }

                ts[i] = tKey;
            }
        }

    # endregion END STABLE MERGESORT

        // Diff
        // ----

        public static void Diff<TA, TB, T>(IEnumerable<TA> enuA, IEnumerable<TB> enuB,
                                           Fun1<TA, T> projA, Fun1<TB, T> projB,
                                           Comparison<T> cmp,
                                           IList<TB> missingInA, IList<TA> missingInB,
                                           IList<Pair<TA, TB>> intersection
                                          )
        {
            // Both sequences are sorted by projected key with the stable sort and then walked
            // together like a merge. The smaller key is reported missing on the other side and its
            // sequence advances; equal keys are paired and both advance. Duplicates match one to
            // one, so A keys [1, 2, 2] against B keys [2, 3] give missingInB [1, 2], intersection
            // [(2, 2)] and missingInA [3]. Results are appended to the given lists, which are not
            // cleared first.
            Comparison<TA> cmpProjA = Fun.Goggles(cmp, projA);
            Comparison<TB> cmpProjB = Fun.Goggles(cmp, projB);

            IEnumerator<TA> enA = Fun.Sorted(cmpProjA, enuA).GetEnumerator();
            IEnumerator<TB> enB = Fun.Sorted(cmpProjB, enuB).GetEnumerator();

            bool bA = enA.MoveNext();
            bool bB = enB.MoveNext();
            while (bA && bB)
            {
                int n = cmp(projA(enA.Current), projB(enB.Current));
                if (n < 0)
                {
                    missingInB.Add(enA.Current);
                    bA = enA.MoveNext();
                }
                else if (n > 0)
                {
                    missingInA.Add(enB.Current);
                    bB = enB.MoveNext();
                }
                else
                {
                    intersection.Add(Pair(enA.Current, enB.Current));
                    bA = enA.MoveNext();
                    bB = enB.MoveNext();
                }
            }
            // Once either side is exhausted, everything left on the other has no partner.
            while (bA)
            {
                missingInB.Add(enA.Current);
                bA = enA.MoveNext();
            }
            while (bB)
            {
                missingInA.Add(enB.Current);
                bB = enB.MoveNext();
            }
        }

        public static void Diff<T>(IEnumerable<T> enuA, IEnumerable<T> enuB,
                                   Comparison<T> cmp,
                                   IList<T> missingInA, IList<T> missingInB,
                                   IList<Pair<T, T>> intersection
                                  )
        {
            // The identity as both projections makes the elements their own keys.
            Diff(enuA, enuB, new Fun1<T, T>(Id), new Fun1<T, T>(Id), cmp, missingInA, missingInB, intersection);
        }

        public static Comparison<T2> Goggles<T1, T2>(System.Comparison<T1> f, Fun1<T2, T1> g)
        {
            // Lifts a comparison on keys to a comparison on items by projecting both arguments
            // with g, so g runs twice per comparison.
            return (t1, t2) => f(g(t1), g(t2));
        }
        
        // Cast
        // ----

        public static IEnumerable<T> Cast<T>(IEnumerable e)
        {
            // An input already typed as IEnumerable<T> is returned itself. A non-generic IList
            // goes to ListAdaptor, a non-generic ICollection gets a counted collection over a
            // casting iterator, and anything else gets the bare iterator.
            if (e is IEnumerable<T>)
            {
                return e as IEnumerable<T>;
            }

            if (e is IList)
            {
                return new ListAdaptor<T>(e as IList);
            }
            else
            {
                IEnumerable<T> etDummy = CastE<T>(e);

                if (e is ICollection)
                {
                    return CollFromEnum(((ICollection)e).Count, etDummy);
                }
                else
                {
                    return etDummy;
                }
            }
        }

        private static IEnumerable<T> CastE<T>(IEnumerable e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("CastE");
            }

            // foreach with T casts each element explicitly, so an element of the wrong type throws
            // InvalidCastException when it is reached, not when Cast is called; the null check
            // above also waits for the first MoveNext.
            foreach (T t in e)
            {
                yield return t;
            }
        }

        // Helper types
        // ------------

        public class Ca<T, R>
        where R : T
        {
            /// <summary>
            /// Casts from T down to R, which the constraint requires to derive from T; a wrong
            /// runtime type throws InvalidCastException.
            /// </summary>
            public static R st(T t) { return (R)t; }
        }

        public static class Co<T, R>
        where R : T
        {
            /// <summary>
            /// Writes rs into tt in order from index 0, relying on R converting implicitly to T; tt
            /// must have room for every element.
            /// </summary>
            public static void py(T[] tt, IEnumerable<R> rs)
            {
                int i = 0;
                foreach (R r in rs)
                {
                    tt[i++] = r;
                }
            }
        }

        /// <summary>
        /// Pre yields a node before its descendants, and Post yields it after them.
        /// </summary>
        public enum DFSOrder { Pre, Post };

        // Interface which should be implemented by every enumerable which implements functions
        // which require to know whether they deal with a potentially infinite enumeration.
        public interface IMayBeInfinite
        {
            /// <summary>
            /// True means enumeration never ends; false means finite or unknown, and callers treat
            /// it as possibly finite.
            /// </summary>
            bool IsInfinite { get; }
        }
    }
}
