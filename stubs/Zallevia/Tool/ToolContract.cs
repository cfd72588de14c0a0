// Stands in for the Zallevia suite's contracts (Zallevia.Tool.Contract, Zallevia.Plugin.Contract.Metadata): a tool, its host
// and how the suite creates a function tool from its business-logic assembly.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zallevia.Tool.Contract
{
	public enum ToolState
	{
		Created,
		Initialized,
		Started,
		Paused,
		Activated,
		Running,
		Stopped,
		Deinitialized,
	}

	public class ToolStateEventArgs : EventArgs
	{
		public ToolState State { get; set; }
	}

	public interface ITool : IDisposable
	{
		event EventHandler<ToolStateEventArgs> StateChanged;

		Task InitializeAsync(IHost host);

		Task StartAsync();

		Task StopAsync();

		Task<TService> GetServiceAsync<TService>();
	}

	/// <summary>The suite creates a function tool through the public class of its business-logic assembly that implements this.</summary>
	public interface IToolFactory
	{
		ITool CreateInstance();
	}

	public interface IServiceToken<out TService>
	{
		TService Service { get; }

		Guid SourceGuid { get; }
	}

	public interface IHost
	{
		Guid InstanceGuid { get; }

		Task<IEnumerable<IServiceToken<TService>>> GetServicesAsync<TService>();

		Task<IEnumerable<IServiceToken<TService>>> GetServicesAsync<TService>(Guid sourceInstanceGuid);

		Task<ILogger> CreateLoggerAsync();
	}

	/// <summary>The values of the tool's options (its manifest's DefaultOptions) as set in the suite.</summary>
	public interface IToolOptionsService
	{
		Task<string> GetOptionValueAsync(string name);
	}

	public interface ILogger
	{
		bool IsDebugEnabled { get; }

		bool IsInfoEnabled { get; }

		bool IsWarnEnabled { get; }

		bool IsErrorEnabled { get; }

		bool IsFatalEnabled { get; }

		Task DebugAsync(string message);

		Task DebugAsync(string message, Exception exception);

		Task InfoAsync(string message);

		Task InfoAsync(string message, Exception exception);

		Task WarnAsync(string message);

		Task WarnAsync(string message, Exception exception);

		Task ErrorAsync(string message);

		Task ErrorAsync(string message, Exception exception);

		Task FatalAsync(string message);

		Task FatalAsync(string message, Exception exception);
	}
}

namespace Zallevia.Plugin.Contract.Metadata
{
	/// <summary>A device tool that a function tool brings along.</summary>
	public class EmbeddedDeviceToolManifest
	{
		public EmbeddedDeviceToolManifest(Guid toolGuid, string id, string version, IDictionary<string, string> metadata)
		{
			ToolGuid = toolGuid;
			Id = id;
			Version = version;
			Metadata = metadata;
		}

		public Guid ToolGuid { get; }

		public string Id { get; }

		public string Version { get; }

		public IDictionary<string, string> Metadata { get; }
	}

	public interface IDeviceToolFactory
	{
		event EventHandler<EmbeddedDeviceToolManifest> Refresh;

		Guid[] GetToolGuids();

		EmbeddedDeviceToolManifest GetManifest(Guid toolGuid);

		EmbeddedDeviceToolManifest[] GetManifests();

		Zallevia.Tool.Contract.ITool CreateInstance(Guid toolGuid);
	}
}
