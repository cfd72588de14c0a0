/*
 * Implements a last-in, first-out stack on a LinkedList<T> whose head is the top: Push adds at the
 * front, and Pop and Peek read from the front, so the newest item comes out first. A count field,
 * changed in step with every add and remove, backs Count, ToArray and the empty checks.
 * Enumeration, ToArray and CopyTo all walk the list from head to tail, which is top to bottom. The
 * nested Enumerator wraps the list's enumerator and throws from Current when it is not on an item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace _3S.ElreVia.Utilities
{
    [DebuggerTypeProxy(typeof(LStackDebugView<>))]
    [DebuggerDisplay("Count = {Count}")]
    public class LStack<T> : IEnumerable<T>, ICollection
    {

        public LStack()
        {
        }

        /// <summary>
        /// Only the sign is checked; nothing is reserved or kept.
        /// </summary>
        public LStack(int capacity)
        {
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException("capacity", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
            }
        }

        public LStack(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            // Items are pushed in the order given, so the last one becomes the top: built from 1,
            // 2, 3, the first Pop returns 3.
            foreach (T local in collection)
            {
                this.Push(local);
            }
        }

        public void Clear()
        {
            _inner.Clear();
            _count = 0;
        }

        public bool Contains(T item)
        {
            return _inner.Contains(item);
        }

        /// <summary>
        /// Returning the struct type lets foreach over an LStack run without boxing; the interface
        /// versions below box it.
        /// </summary>
        public LStack<T>.Enumerator GetEnumerator()
        {
            return new LStack<T>.Enumerator(this);
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return new LStack<T>.Enumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new LStack<T>.Enumerator(this);
        }

        public T Peek()
        {
            if (_count == 0)
            {
                throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EmptyStack);
            }
            return _inner.First.Value;
        }

        public T Pop()
        {
            // The count check comes before the head node is read, because an empty list has no
            // head node.
            if (_count == 0)
            {
                throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EmptyStack);
            }
            T local = _inner.First.Value;
            _inner.RemoveFirst();
            _count--;
            return local;
        }

        public void Push(T item)
        {
            // AddFirst keeps the newest item at the head, where Peek and Pop look.
            _inner.AddFirst(item);
            _count++;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            // Copies from head to tail, so after pushing 1, 2, 3 the array gets 3, 2, 1 starting
            // at arrayIndex.
            _inner.CopyTo(array, arrayIndex);
        }

        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            ((ICollection)_inner).CopyTo(array, arrayIndex);
        }

        public T[] ToArray()
        {
            // Sized from _count, which has to match the list's length for CopyTo to fill the array
            // exactly.
            T[] array = new T[_count];
            CopyTo(array, 0);
            return array;
        }

        public void TrimExcess()
        {
        }

        public int Count { get { return _count; } }

        bool ICollection.IsSynchronized { get { return false; } }

        object ICollection.SyncRoot
        {
            get
            {
                if (_syncRoot == null)
                {
                    // Only the first CompareExchange that sees null stores its object, so every
                    // caller gets the same SyncRoot.
                    System.Threading.Interlocked.CompareExchange(ref _syncRoot, new object(), null);
                }
                return _syncRoot;
            }
        }

        public struct Enumerator : IEnumerator<T>, IDisposable, IEnumerator
        {
            internal Enumerator(LStack<T> stack)
            {
                _stack = stack;
                _stackEnum = _stack._inner.GetEnumerator();
                // -1 means not started and -2 means finished or disposed; Current throws with a
                // different message for each.
                _index = -1;
            }

            public void Dispose()
            {
                _index = -2;
                _stackEnum.Dispose();
            }

            public T Current
            {
                get
                {
                    if (_index < 0)
                    {
                        if (_index == -1)
                        {
                            throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumNotStarted);
                        }
                        throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumEnded);
                    }
                    return _stackEnum.Current;
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    if (_index < 0)
                    {
                        if (_index == -1)
                        {
                            throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumNotStarted);
                        }
                        throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EnumEnded);
                    }
                    return _stackEnum.Current;
                }
            }

            public bool MoveNext()
            {
                if (_index == -2)
                {
                    return false;
                }
                // Only the sign of _index is read, so the increment just moves it off -1.
                _index++;
                bool flag = _stackEnum.MoveNext();
                if (!flag)
                {
                    // After the end, -2 makes later MoveNext calls return false without calling
                    // the inner enumerator again.
                    _index = -2;
                }
                return flag;
            }

            void IEnumerator.Reset()
            {
                // Reset returns to the not-started state and restarts the inner list enumerator,
                // so Current throws again until the next MoveNext.
                _index = -1;
                _stackEnum.Reset();
            }

            private LStack<T> _stack;

            private IEnumerator<T> _stackEnum;

            private int _index;
        }

        private int _count;

        private LinkedList<T> _inner = new LinkedList<T>();

        private object _syncRoot;
    }
}
