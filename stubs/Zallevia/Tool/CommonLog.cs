// Stands in for the Zallevia suite's contracts (Zallevia.Common.Contract.Log, Zallevia.Common.Contract.EventHelper): the suite's
// logging façade that a tool fills with its own log manager, and the helper that adds event handlers.
using System;

namespace Zallevia.Common.Contract.Log
{
	public interface ILogAdapter
	{
		bool IsDebugEnabled { get; }

		bool IsInfoEnabled { get; }

		bool IsWarnEnabled { get; }

		bool IsErrorEnabled { get; }

		bool IsFatalEnabled { get; }

		void Debug(string message);

		void Debug(string message, Exception exception);

		void Debug(Func<string> message);

		void Debug(Func<string> message, Exception exception);

		void Info(string message);

		void Info(string message, Exception exception);

		void Info(Func<string> message);

		void Info(Func<string> message, Exception exception);

		void Warn(string message);

		void Warn(string message, Exception exception);

		void Warn(Func<string> message);

		void Warn(Func<string> message, Exception exception);

		void Error(string message);

		void Error(string message, Exception exception);

		void Error(Func<string> message);

		void Error(Func<string> message, Exception exception);

		void Fatal(string message);

		void Fatal(string message, Exception exception);

		void Fatal(Func<string> message);

		void Fatal(Func<string> message, Exception exception);
	}

	public interface ILogManager
	{
		ILogAdapter GetLogger(string name);
	}

	/// <summary>Holds the log manager that the first caller of Init gives.</summary>
	public static class LogInstances
	{
		public static ILogManager Manager { get; private set; }

		public static void Init(ILogManager manager)
		{
			if (Manager != null)
				throw new InvalidOperationException("The log manager is already set.");
			Manager = manager;
		}
	}

	/// <summary>Writes the lazy messages through the plain ones when their level is on.</summary>
	public abstract class LogAdapterBase : ILogAdapter
	{
		public abstract bool IsDebugEnabled { get; }

		public abstract bool IsInfoEnabled { get; }

		public abstract bool IsWarnEnabled { get; }

		public abstract bool IsErrorEnabled { get; }

		public abstract bool IsFatalEnabled { get; }

		public abstract void Debug(string message);

		public abstract void Debug(string message, Exception exception);

		public abstract void Info(string message);

		public abstract void Info(string message, Exception exception);

		public abstract void Warn(string message);

		public abstract void Warn(string message, Exception exception);

		public abstract void Error(string message);

		public abstract void Error(string message, Exception exception);

		public abstract void Fatal(string message);

		public abstract void Fatal(string message, Exception exception);

		public void Debug(Func<string> message) { if (IsDebugEnabled) Debug(message()); }

		public void Debug(Func<string> message, Exception exception) { if (IsDebugEnabled) Debug(message(), exception); }

		public void Info(Func<string> message) { if (IsInfoEnabled) Info(message()); }

		public void Info(Func<string> message, Exception exception) { if (IsInfoEnabled) Info(message(), exception); }

		public void Warn(Func<string> message) { if (IsWarnEnabled) Warn(message()); }

		public void Warn(Func<string> message, Exception exception) { if (IsWarnEnabled) Warn(message(), exception); }

		public void Error(Func<string> message) { if (IsErrorEnabled) Error(message()); }

		public void Error(Func<string> message, Exception exception) { if (IsErrorEnabled) Error(message(), exception); }

		public void Fatal(Func<string> message) { if (IsFatalEnabled) Fatal(message()); }

		public void Fatal(Func<string> message, Exception exception) { if (IsFatalEnabled) Fatal(message(), exception); }
	}
}

namespace Zallevia.Common.Contract
{
	public static class EventHelper
	{
		public static IEventToken<TSender, TArgs> AddHandler<TSender, TArgs>(IEventSource<TSender, TArgs> eventSource, EventHandler<TArgs> handler)
		{
			return eventSource.AddHandler(handler);
		}

		public static void RemoveHandler<TSender, TArgs>(IEventSource<TSender, TArgs> eventSource, EventHandler<TArgs> handler)
		{
			eventSource.RemoveHandler(handler);
		}
	}
}
