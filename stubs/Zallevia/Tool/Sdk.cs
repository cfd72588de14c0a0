// Stands in for the Zallevia suite's SDK (Zallevia.ToolSuite.SDK, .Threading): the background item worker that the ELREVIA
// function tool's logging uses, and the null-safe enumeration helper.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Zallevia.ToolSuite.SDK
{
	public static class Extensions
	{
		/// <summary>The items, or none for null.</summary>
		public static IEnumerable<T> Safe<T>(this IEnumerable<T> items) => items ?? Enumerable.Empty<T>();
	}
}

namespace Zallevia.ToolSuite.SDK.Threading
{
	/// <summary>Hands the items added to it, one after another, to Process on a thread of its own.</summary>
	public class BackgroundItemWorker<T>
	{
		private readonly BlockingCollection<T> _items = new BlockingCollection<T>();
		private readonly Thread _thread;

		public BackgroundItemWorker(string name, ThreadPriority priority, ApartmentState apartmentState)
		{
			_thread = new Thread(() =>
			{
				foreach (var item in _items.GetConsumingEnumerable())
					Process?.Invoke(this, item);
			}) { Name = name, Priority = priority, IsBackground = true };
			_thread.SetApartmentState(apartmentState);
			_thread.Start();
		}

		public event EventHandler<T> Process;

		public void Add(T item) => _items.Add(item);

		/// <summary>Processes the items already added and ends the thread; false when it took longer than the timeout.</summary>
		public bool Shutdown(int millisecondsTimeout)
		{
			_items.CompleteAdding();
			return _thread.Join(millisecondsTimeout);
		}
	}
}
