// Stands in for the Zallevia suite's contracts and SDK (Zallevia.Common.Contract): event sources and list events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zallevia.Common.Contract
{
	public interface IEventToken<TSender, TArgs>
	{
	}

	public interface IEventSource<TSender, TArgs>
	{
		IEventToken<TSender, TArgs> AddHandler(EventHandler<TArgs> handler);

		void RemoveHandler(EventHandler<TArgs> handler);
	}

	/// <summary>Raises to the handlers added to it.</summary>
	public class EventSource<TSender, TArgs> : IEventSource<TSender, TArgs>
	{
		private class Token : IEventToken<TSender, TArgs>
		{
			public EventHandler<TArgs> Handler;
		}

		private readonly List<Token> _tokens = new List<Token>();
		private readonly Action<IEventToken<TSender, TArgs>> _onTokenRegistered;

		public EventSource()
		{
		}

		public EventSource(Action<IEventToken<TSender, TArgs>> onTokenRegistered)
		{
			_onTokenRegistered = onTokenRegistered;
		}

		public int TokenCount
		{
			get { lock (_tokens) return _tokens.Count; }
		}

		public IEventToken<TSender, TArgs> AddHandler(EventHandler<TArgs> handler)
		{
			var token = new Token { Handler = handler };
			lock (_tokens) _tokens.Add(token);
			_onTokenRegistered?.Invoke(token);
			return token;
		}

		public void RemoveHandler(EventHandler<TArgs> handler)
		{
			lock (_tokens) _tokens.RemoveAll(t => t.Handler == handler);
		}

		public void Invoke(TSender sender, TArgs args)
		{
			Token[] tokens;
			lock (_tokens) tokens = _tokens.ToArray();
			foreach (var token in tokens)
				token.Handler(sender, args);
		}

		/// <summary>Creates the arguments only when there is a handler.</summary>
		public void Invoke(TSender sender, Func<TArgs> createArgs)
		{
			if (TokenCount > 0)
				Invoke(sender, createArgs());
		}
	}

	public enum ItemListChangeAction
	{
		Add,
		Remove,
		Replace,
	}

	public class ItemListEventArgs<T> : EventArgs
	{
		public ItemListEventArgs(ItemListChangeAction action, T[] oldItems, T[] newItems)
		{
			Action = action;
			OldItems = oldItems;
			NewItems = newItems;
		}

		public ItemListChangeAction Action { get; }

		public T[] OldItems { get; }

		public T[] NewItems { get; }
	}
}

namespace Zallevia.Common.Contract.IO
{
	public interface IDirectoryInfo
	{
		string GetRootPath();
	}

	public interface IFileInfo
	{
		string Name { get; }

		IDirectoryInfo Directory { get; }

		Stream OpenRead();
	}
}
