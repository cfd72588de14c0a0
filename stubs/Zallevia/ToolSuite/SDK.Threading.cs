// Stands in for the Zallevia suite's contracts and SDK (Zallevia.ToolSuite.SDK.Threading): schedulers, task runners and locks.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Zallevia.ToolSuite.SDK.Threading
{
	/// <summary>Runs its tasks one after another on one thread of its own.</summary>
	public class SingleThreadedTaskScheduler : TaskScheduler
	{
		private readonly BlockingCollection<Task> _tasks = new BlockingCollection<Task>();
		private readonly Thread _thread;

		public SingleThreadedTaskScheduler(string name, ThreadPriority priority)
		{
			_thread = new Thread(() =>
			{
				foreach (var task in _tasks.GetConsumingEnumerable())
					TryExecuteTask(task);
			}) { Name = name, Priority = priority, IsBackground = true };
			_thread.Start();
		}

		public bool CheckAccess() => Thread.CurrentThread == _thread;

		public Task Run(Action action) => Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, this);

		public Task<T> Run<T>(Func<T> function) => Task.Factory.StartNew(function, CancellationToken.None, TaskCreationOptions.None, this);

		protected override void QueueTask(Task task) => _tasks.Add(task);

		protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => CheckAccess() && TryExecuteTask(task);

		protected override IEnumerable<Task> GetScheduledTasks() => _tasks.ToArray();
	}

	/// <summary>Runs each job after the one scheduled before it has ended.</summary>
	public class SynchronizedTaskRunner
	{
		private readonly TaskFactory _factory;
		private readonly object _sync = new object();

		public SynchronizedTaskRunner()
			: this(null, null, TaskContinuationOptions.None)
		{
		}

		public SynchronizedTaskRunner(Action<Exception> exceptionHandler)
			: this()
		{
			ExceptionHandler = exceptionHandler;
		}

		public Action<Exception> ExceptionHandler { get; }

		public SynchronizedTaskRunner(TaskFactory taskFactory, TaskScheduler scheduler, TaskContinuationOptions options)
		{
			_factory = taskFactory ?? new TaskFactory(CancellationToken.None, TaskCreationOptions.None, options, scheduler ?? TaskScheduler.Default);
		}

		public Task LastScheduledTask { get; private set; } = Task.CompletedTask;

		private Task<T> Schedule<T>(Func<Task<T>> job, CancellationToken ct)
		{
			lock (_sync)
			{
				var task = LastScheduledTask.ContinueWith(_ => job(), ct, _factory.ContinuationOptions, _factory.Scheduler).Unwrap();
				LastScheduledTask = task;
				return task;
			}
		}

		public Task Run(Action action, CancellationToken ct = default) => Schedule(() => { action(); return Task.FromResult(true); }, ct);

		public Task<T> Run<T>(Func<T> function, CancellationToken ct = default) => Schedule(() => Task.FromResult(function()), ct);

		public Task Run(Func<Task> function, CancellationToken ct = default) => Schedule(async () => { await function(); return true; }, ct);

		public Task<T> Run<T>(Func<Task<T>> function, CancellationToken ct = default) => Schedule(function, ct);
	}

	/// <summary>Runs what it is given.</summary>
	public class ThreadLock
	{
		public class LockHandle
		{
			public string FailedReason { get; set; }
		}

		public class HandleFailedEventArgs : EventArgs
		{
			public HandleFailedEventArgs(LockHandle handle)
			{
				Handle = handle;
			}

			public LockHandle Handle { get; }

			public void Release()
			{
			}
		}

		public event EventHandler<HandleFailedEventArgs> HandleFailed;

		public void Run(Action action, CancellationToken ct = default) => action();

		public T Run<T>(Func<T> function, CancellationToken ct = default) => function();

		public Task RunAsync(Action action, CancellationToken ct = default)
		{
			action();
			return Task.CompletedTask;
		}

		public Task<T> RunAsync<T>(Func<T> function, CancellationToken ct = default) => Task.FromResult(function());

		public Task RunAsync(Func<Task> function, CancellationToken ct = default) => function();

		public Task<T> RunAsync<T>(Func<Task<T>> function, CancellationToken ct = default) => function();
	}

	/// <summary>A region guarded by a named mutex, across processes.</summary>
	public sealed class CriticalRegion : IDisposable
	{
		private readonly Mutex _mutex;

		public CriticalRegion(string name)
		{
			_mutex = new Mutex(false, name);
		}

		public void Invoke(Action<CriticalRegion> action)
		{
			_mutex.WaitOne();
			try
			{
				action(this);
			}
			finally
			{
				_mutex.ReleaseMutex();
			}
		}

		public void Dispose() => _mutex.Dispose();
	}

	public static class TaskExtensions
	{
		public static T ResultEx<T>(this Task<T> task) => task.GetAwaiter().GetResult();

		public static void WaitEx(this Task task) => task.GetAwaiter().GetResult();

		/// <summary>A task that ends when the given one ends; its exception goes to the handler instead.</summary>
		public static Task ApplyExceptionHandler(this Task task, Action<Exception> handler = null)
		{
			return task.ContinueWith(t =>
			{
				if (t.IsFaulted)
					handler?.Invoke(t.Exception.GetBaseException());
			}, TaskContinuationOptions.ExecuteSynchronously);
		}
	}
}
