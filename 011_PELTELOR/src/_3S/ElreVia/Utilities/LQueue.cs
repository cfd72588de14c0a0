/*
 * Implements a first-in, first-out queue on top of a LinkedList<T>: Enqueue appends at the tail,
 * and Dequeue and Peek read from the head, so items come out in the order they went in. A separate
 * count field is changed in step with every add and remove, and Count, ToArray and the empty
 * checks read it. The nested Enumerator wraps the list's own enumerator and adds state checks to
 * Current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace _3S.ElreVia.Utilities
{
	[DebuggerTypeProxy(typeof(LQueueDebugView<>))]
	[DebuggerDisplay("Count = {Count}")]
	public class LQueue<T> : IEnumerable<T>, ICollection
	{
		public LQueue()
		{
		}

		/// <summary>
		/// Only the sign of capacity is checked; a linked list has nothing to reserve, so the value
		/// is not kept.
		/// </summary>
		public LQueue(int capacity)
		{
			if (capacity < 0)
			{
				throw new ArgumentOutOfRangeException("capacity");
			}
		}

		public LQueue(IEnumerable<T> collection)
		{
			if (collection == null)
			{
				throw new ArgumentNullException("collection");
			}
			foreach (T local in collection)
			{
				this.Enqueue(local);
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

		public void CopyTo(T[] array, int arrayIndex)
		{
			_inner.CopyTo(array, arrayIndex);
		}

		public T Dequeue()
		{
			// Checking the count first gives a clear error on an empty queue, before the code
			// reads the head node, which does not exist then.
			if (_count == 0)
			{
				throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EmptyQueue);
			}
			T local = _inner.First.Value;
			_inner.RemoveFirst();
			_count--;
			return local;
		}

		public void Enqueue(T item)
		{
			_inner.AddLast(item);
			_count++;
		}

		public LQueue<T>.Enumerator GetEnumerator()
		{
			return new LQueue<T>.Enumerator(this);
		}

		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			return new LQueue<T>.Enumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new LQueue<T>.Enumerator(this);
		}

		public T Peek()
		{
			if (_count == 0)
			{
				throw new InvalidOperationException(ExceptionMessages.InvalidOperation_EmptyQueue);
			}
			return _inner.First.Value;
		}

		public T[] ToArray()
		{
			// The array is sized from _count and filled head first, so element 0 is the item the
			// next Dequeue would return.
			T[] array = new T[_count];
			CopyTo(array, 0);
			return array;
		}

		public void TrimExcess()
		{
		}

		void ICollection.CopyTo(Array array, int index)
		{
			((ICollection)_inner).CopyTo(array, index);
		}

		bool ICollection.IsSynchronized { get { return false; } }

		object ICollection.SyncRoot
		{
			get
			{
				// CompareExchange stores the new object only if the field is still null, so
				// callers that race here all get the same lock object.
				if (_syncRoot == null)
				{
					System.Threading.Interlocked.CompareExchange(ref _syncRoot, new object(), null);
				}
				return _syncRoot;
			}
		}

		public int Count { get { return _count; } }

		public struct Enumerator : IEnumerator<T>, IDisposable, IEnumerator
		{
			internal Enumerator(LQueue<T> q)
			{
				_q = q;
				_qenum = _q._inner.GetEnumerator();
				// _index is -1 before the first MoveNext and -2 after the end or Dispose; Current
				// reads these values to choose which error to throw.
				_index = -1;
			}

			public void Dispose()
			{
				_index = -2;
				_qenum.Dispose();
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
					return _qenum.Current;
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
					return _qenum.Current;
				}
			}

			public bool MoveNext()
			{
				if (_index == -2)
				{
					return false;
				}
				_index++;
				bool flag = _qenum.MoveNext();
				if (!flag)
				{
					// Once _index is -2, later MoveNext calls return false without touching the
					// inner enumerator.
					_index = -2;
				}
				return flag;
			}

			void IEnumerator.Reset()
			{
				_index = -1;
				_qenum.Reset();
			}

			private LQueue<T> _q;

			private IEnumerator<T> _qenum;

			private int _index;
		}

		private int _count;

		private LinkedList<T> _inner = new LinkedList<T>();

		private object _syncRoot;
	}
}
