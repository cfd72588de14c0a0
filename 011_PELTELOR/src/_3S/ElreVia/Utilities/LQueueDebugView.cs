/*
 * Gives the debugger an LQueue's items as the result of the queue's ToArray, fetched on every read
 * of Items; a null queue is rejected up front.
 */
using System;

namespace _3S.ElreVia.Utilities
{
    internal sealed class LQueueDebugView<T>
	{
		LQueue<T> _queue;
		public LQueueDebugView(LQueue<T> queue)
		{
			if (queue == null)
			{
				throw new ArgumentNullException("queue");
			}
			_queue = queue;
		}
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		public T[] Items
		{
			get
			{
				return _queue.ToArray();
			}
		}
	}
}
