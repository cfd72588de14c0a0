using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zallevia.ElreVia.Contract;
using Zallevia.EngineeringTool.GenericElreviaDevice;
using Zallevia.FunctionTool.ElreVia;
using Zallevia.Plugin.Contract.Metadata;
using Zallevia.SuiteUI.Contract.ToolView;
using Zallevia.SuiteUI.WPF.Contract;
using Zallevia.Tool.Contract;
using Zallevia.ToolData.Contract;

namespace SuiteTool
{
    /// <summary>
    ///   Does what the suite does with its ELREVIA tool: creates it, initializes and starts it, takes its engine,
    ///   project data service and WinPLC device tool factory, then stops and disposes it; then the same for the tool of
    ///   a generic ELREVIA device, with its workspace and view provider.
    /// </summary>
    internal static class Program
    {
        private class ServiceToken<T> : IServiceToken<T>
        {
            public T Service { get; set; }

            public Guid SourceGuid => Guid.Empty;
        }

        /// <summary>The suite's side: its options for the tool and a logger on the console.</summary>
        private class ExampleHost : IHost, IToolOptionsService, ILogger
        {
            public Task<IEnumerable<IServiceToken<TService>>> GetServicesAsync<TService>() =>
                Task.FromResult(new object[] { this }.OfType<TService>()
                    .Select(service => (IServiceToken<TService>)new ServiceToken<TService> { Service = service }));

            public Task<IEnumerable<IServiceToken<TService>>> GetServicesAsync<TService>(Guid sourceInstanceGuid) => GetServicesAsync<TService>();

            public Guid InstanceGuid => Guid.Empty;

            public Task<ILogger> CreateLoggerAsync() => Task.FromResult<ILogger>(this);

            // Empty options: the tool takes the first ELREVIA installation that the manifest names.
            public Task<string> GetOptionValueAsync(string name) => Task.FromResult("");

            public bool IsDebugEnabled => false;
            public bool IsInfoEnabled => true;
            public bool IsWarnEnabled => true;
            public bool IsErrorEnabled => true;
            public bool IsFatalEnabled => true;
            public Task DebugAsync(string message) => Task.CompletedTask;
            public Task DebugAsync(string message, Exception exception) => Task.CompletedTask;
            public Task InfoAsync(string message) => Write("INFO", message);
            public Task InfoAsync(string message, Exception exception) => Write("INFO", message);
            public Task WarnAsync(string message) => Write("WARN", message);
            public Task WarnAsync(string message, Exception exception) => Write("WARN", message);
            public Task ErrorAsync(string message) => Write("ERROR", message);
            public Task ErrorAsync(string message, Exception exception) => Write("ERROR", message + " " + exception);
            public Task FatalAsync(string message) => Write("FATAL", message);
            public Task FatalAsync(string message, Exception exception) => Write("FATAL", message + " " + exception);

            private static Task Write(string level, string message)
            {
                Console.WriteLine($"{level} {message}");
                return Task.CompletedTask;
            }
        }

        private static async Task Main()
        {
            var tool = new ElreViaFunctionToolFactory().CreateInstance();
            tool.StateChanged += (sender, args) => Console.WriteLine($"Tool state: {args.State}");

            await tool.InitializeAsync(new ExampleHost());
            await tool.StartAsync();

            var engine = await tool.GetServiceAsync<IElreVia>();
            var dataService = await tool.GetServiceAsync<IToolDataService>();
            var winPlcFactory = await tool.GetServiceAsync<IDeviceToolFactory>();
            if (engine is Zallevia.FunctionTool.ElreViaService.ElreVia elrevia)
            {
                Console.WriteLine($"Engine state: {await elrevia.WaitStateAsync(ElreViaState.Running)}");
            }
            else
            {
                Console.WriteLine("No engine: no ELREVIA installation was found");
            }

            Console.WriteLine($"Project data service: {dataService?.GetType().Name}, save required: {dataService?.IsSaveRequired}");
            Console.WriteLine($"WinPLC device tools: {string.Join(", ", winPlcFactory.GetManifests().Select(m => $"{m.Id} {m.Version}"))}");

            await tool.StopAsync();
            tool.Dispose();

            // The tool the suite creates for a generic ELREVIA device.
            var deviceTool = new GenericElreviaDeviceTool();
            deviceTool.StateChanged += (sender, args) => Console.WriteLine($"Device tool state: {args.State}");
            await deviceTool.InitializeAsync(new ExampleHost());
            await deviceTool.StartAsync();
            var workspace = await deviceTool.GetServiceAsync<ICustomWorkspace>();
            var viewProvider = await deviceTool.GetServiceAsync<IWpfViewProviderService>();
            Console.WriteLine($"Device tool workspace: {workspace?.GetType().Name}, view provider: {viewProvider?.GetType().Name}");
            await deviceTool.StopAsync();
            deviceTool.Dispose();
        }
    }
}
