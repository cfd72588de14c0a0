/*
 * Gives the debugger an LStack's items as the result of the stack's ToArray, fetched on every read
 * of Items; a null stack is rejected up front.
 */
using System;

namespace _3S.ElreVia.Utilities
{
	internal sealed class LStackDebugView<T>
	{
		LStack<T> _stack;

		public LStackDebugView(LStack<T> stack)
		{
			if (stack == null)
			{
				throw new ArgumentNullException("stack");
			}
			_stack = stack;
		}
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		public T[] Items
		{
			get
			{
				return _stack.ToArray();
			}
		}
	}
}
