/*
 * Hosts the ElreVia engine as a plug-in tool. The static constructor sets up log4net. The instance
 * constructor hooks process-level and dispatcher-level lifecycle and error events, raises the
 * thread-pool minimums and queues a message loop on the given dispatcher. The host then drives
 * state through InitializeAsync, StartAsync, StopAsync and Dispose; all except Dispose run one at
 * a time on a shared task runner, and each change is reported through StateChanged. After
 * InitializeAsync has gathered the host's dialog, navigation, component-data and logger services,
 * GetServiceAsync hands out local services by type on a dedicated thread, and log4net events are
 * forwarded to the host logger in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using _3S.ElreVia.Utilities;
using Zallevia.ElreVia.Contract;
using Zallevia.Common.Contract.Log;
using Zallevia.ComponentData.Contract;
using Zallevia.FunctionTool.ElreVia.Data;
using Zallevia.FunctionTool.ElreVia.Logging;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.Commands;
using Patch = Zallevia.FunctionTool.ElreViaService.Patch.Patch;
using Zallevia.FunctionTool.ElreViaWPF;
using Zallevia.SuiteUI.Contract.Dialog;
using Zallevia.SuiteUI.Contract.Navigation;
using Zallevia.SuiteUI.WPF.Contract;
using Zallevia.Tool.Contract;
using Zallevia.ToolSuite.SDK.Threading;
using HarmonyLib;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;

namespace Zallevia.FunctionTool.ElreVia
{
    /// <summary>
    /// Implements ITool. ElreViaControl is built lazily, on the first request for a service that
    /// needs it, so that it receives the host services collected during initialization.
    /// </summary>
    internal class ElreViaFunctionTool : ITool
    {
        /// <summary>
        /// Shared "Plugin" logger. It is assigned once in the static constructor, so it exists
        /// before any instance handler runs.
        /// </summary>
        private static readonly ILogAdapter Logger;
        /// <summary>
        /// Runs state transitions one after another; an exception in a transition is logged instead
        /// of being propagated.
        /// </summary>
        private readonly SynchronizedTaskRunner _stateRunner = new SynchronizedTaskRunner(ex => Logger.Error(() => "State exception", ex));
        /// <summary>
        /// Queue for forwarded log events. It keeps host log calls in the order they were raised
        /// and lets Dispose wait for pending ones.
        /// </summary>
        private readonly SynchronizedTaskRunner _loggerRunner = new SynchronizedTaskRunner();
        /// <summary>
        /// Every GetServiceAsync lookup runs on this one thread, so the two service caches below
        /// are read and written only from there.
        /// </summary>
        private readonly SingleThreadedTaskScheduler _getServiceScheduler = new SingleThreadedTaskScheduler("GetServiceThread", ThreadPriority.Normal);
        private readonly DataServiceProxy _dataService;
        private readonly ActionService _actionService = new ActionService();
        private readonly Dispatcher _dispatcher;
        /// <summary>
        /// Types that GetService could not map; later requests for them return default at once.
        /// </summary>
        private readonly HashSet<Type> _unsupportedServices;
        /// <summary>
        /// Successful, non-default lookups, keyed by requested type.
        /// </summary>
        private readonly Dictionary<Type, object> _resolvedServices;
        private readonly ILogAdapter _privateLogger;
        private readonly Harmony _patchManager = new Harmony("Zallevia.ElreVia.Patch");

        private IHost _host;
        private RemoteNavigationServiceWrapper _navigationService;
        private RemoteLoggerWrapper _hostLogger;
        private ElreViaControl _elreviaControl;
        private RemoteHostDialogServiceWrapper _dialogService;
        private IComponentDataService _componentDataService;
        private ToolState _state;
        private bool _isDisposed;
        /// <summary>
        /// Sequence counter stamped on GetServiceAsync debug messages; it is incremented with
        /// Interlocked because the messages come from the caller's thread and from the service
        /// thread.
        /// </summary>
        private int _messageNumber;
        private readonly WinPlcDeviceToolFactory _winPlcDeviceToolFactory;

        /// <summary>
        /// The log4net configuration is read from "ElreVia.log4net" next to this assembly, but only
        /// if that file exists.
        /// </summary>
        static ElreViaFunctionTool()
        {
            var logConf = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath),
                "ElreVia.log4net");
            if (File.Exists(logConf))
                XmlConfigurator.Configure(new FileInfo(logConf));

            // An InvalidOperationException from Init is swallowed, so an earlier initialization
            // stays in effect and GetLogger still works.
            try { LogInstances.Init(new ToolLogManager()); }
            catch (InvalidOperationException) { }

            Logger = LogInstances.Manager.GetLogger("Plugin");
        }

        public ElreViaFunctionTool(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
            // The factory reads the component graph lazily, so it sees the data service set later
            // by InitializeAsync, or null before that.
            _winPlcDeviceToolFactory = new WinPlcDeviceToolFactory(() => _componentDataService?.ComponentGraph);
            _dataService = new DataServiceProxy()
            {
                OfflineActionFilter = objects => objects.Length != 0 ? new[] { objects.Last() } : objects
            };
            _unsupportedServices = new HashSet<Type>();
            _resolvedServices = new Dictionary<Type, object>();
            _privateLogger = LogInstances.Manager.GetLogger("ElreviaLogger");
            _privateLogger.Info("Before connecting unhandled exception handlers");
            // These handlers log failures and shut the engine down when the domain, process or
            // dispatcher goes away.
            AppDomain.CurrentDomain.DomainUnload += OnDomainUnload;
            AppDomain.CurrentDomain.UnhandledException += OnDomainUnhandledException;
            AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
            AppDomain.CurrentDomain.AssemblyLoad += OnAssemblyLoad;
            _dispatcher.ShutdownStarted += OnShutdownStarted;
            _dispatcher.ShutdownFinished += OnShutdownFinished;
            _dispatcher.UnhandledException += OnDispatcherUnhandledException;
            TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;
            // With explicit shutdown, closing the last WPF window does not end the application.
            System.Windows.Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            ThreadPool.GetMinThreads(out var minWorkerThreads, out var minPortThreads);
            // Both minimums are doubled, with a floor of 2. For example, 4 and 4 become 8 and 8,
            // and 0 becomes 2.
            minWorkerThreads = Math.Max(minWorkerThreads * 2, 2);
            minPortThreads = Math.Max(minPortThreads * 2, 2);
            Logger.Info(() => $"Init min worker threads to {minWorkerThreads}");
            Logger.Info(() => $"Init min port threads to {minPortThreads}");
            ThreadPool.SetMinThreads(minWorkerThreads, minPortThreads);

            // Run is queued on the dispatcher rather than called here, so the constructor returns
            // before the message loop starts.
            _dispatcher.InvokeAsync(Run);
        }

        /// <summary>
        /// Delegates assembly resolution to the control; returns null while the control has not
        /// been created.
        /// </summary>
        internal Assembly ResolveAssembly(ResolveEventArgs args)
        {
            return _elreviaControl?.CurrentDomainOnAssemblyResolve(this, args);
        }


        /// <summary>
        /// Harmony patches are applied as each assembly loads, because the target types exist only
        /// after that.
        /// </summary>
        private void OnAssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            var assembly = args.LoadedAssembly;
            var assemblyName = assembly.GetName();

            if (assemblyName.Name == "System.Windows.Forms")
            {
                // Redirects the ContainsFocus getter of WinForms controls to
                // VisualEditorFocusPatch.ContainsFocus.
                Patch.ApplyPatch(_patchManager,
                    assembly.GetType("System.Windows.Forms.Control")?.GetProperty("ContainsFocus",
                        BindingFlags.Instance | BindingFlags.Public)?.GetMethod,
                    typeof(VisualEditorFocusPatch).GetMethod("ContainsFocus",
                        BindingFlags.Static | BindingFlags.NonPublic));

                return;
            }

            if (assemblyName.Name == "Utilities" && assemblyName.Version < Version.Parse("3.1.8.0"))
            {
                var longPathDirectoryType = assembly.GetType("_3S.ElreVia.Utilities.LongPathDirectory");
                // Skips the patch when the loaded type is the very one referenced here, which
                // would make the prefix call itself.
                if (longPathDirectoryType != typeof(LongPathDirectory))
                {
                    Patch.ApplyPatch(_patchManager,
                        longPathDirectoryType?.GetMethod("Exists", BindingFlags.Static | BindingFlags.Public),
                        typeof(LongPathDirectoryPatch).GetMethod("Exists", BindingFlags.Static | BindingFlags.NonPublic));
                }
            }
        }

        /// <summary>
        /// Runs on the dispatcher thread. Dispatcher.Run pumps that thread's messages until the
        /// dispatcher shuts down; a failure is logged and then rethrown.
        /// </summary>
        private void Run()
        {
            try
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                Dispatcher.Run();
            }
            catch (Exception ex)
            {
                Logger.Error(() => $"Unhandled ELREVIA exception '{ex.Message}'", ex);
                throw;
            }
        }


        /// <summary>
        /// Creates the control on first access, passing the host-facing services collected by
        /// InitializeAsync. If construction throws, the error is logged, null is returned and the
        /// field stays null, so the next access tries again.
        /// </summary>
        private ElreViaControl ElreviaControl
        {
            get
            {
                try
                {
                    if (_elreviaControl == null)
                    {
                        object[] services = { _dialogService, _navigationService, _hostLogger, _actionService, _componentDataService, _patchManager };

                        _elreviaControl = new ElreViaControl(_dispatcher, _dataService, services, new HostServiceProvider(_host));
                        _elreviaControl.ElreviaCreated += OnElreviaCreated;
                    }

                    return _elreviaControl;
                }
                catch (Exception ex)
                {
                    Logger.Error(() => $"get_ElreviaControl threw an exception: {ex.Message}");
                }
                return null;
            }
        }

        private void OnElreviaCreated(object sender, EventArgs args)
        {
            OnElreviaCreatedAsync().ApplyExceptionHandler();
        }

        /// <summary>
        /// Unsubscribes first so that this runs once, then tells the device tool factory only after
        /// the engine reports the Running state.
        /// </summary>
        private async Task OnElreviaCreatedAsync()
        {
            _elreviaControl.ElreviaCreated -= OnElreviaCreated;
            await _elreviaControl.Elrevia.WaitStateAsync(ElreViaState.Running);
            _winPlcDeviceToolFactory.OnElreviaInitialized();
        }

        /// <summary>
        /// Takes the first registered instance of each host service, or null when there is none.
        /// The wrappers are created even around null, so later calls on them need no null checks.
        /// </summary>
        public Task InitializeAsync(IHost host)
        {
            return _stateRunner.Run(async () =>
            {
                _host = host;

                var dialogServices = await _host.GetServicesAsync<IHostDialogService2>();
                _dialogService = new RemoteHostDialogServiceWrapper(dialogServices.FirstOrDefault()?.Service);

                var navigationServices = await _host.GetServicesAsync<INavigationService>();
                _navigationService = new RemoteNavigationServiceWrapper(navigationServices.FirstOrDefault()?.Service);

                var dataServices = await _host.GetServicesAsync<IComponentDataService>();
                _componentDataService = dataServices.FirstOrDefault()?.Service;

                var hostLogger = await _host.CreateLoggerAsync();
                _hostLogger = new RemoteLoggerWrapper(hostLogger);

                if (_hostLogger != null)
                    LogManager.GetRepository().GetAppenders().OfType<DelegateAppender>()?.FirstOrDefault()?.Register(DoLogging);

                Logger.Info("");
                Logger.Info("============================ C O D E S Y S FunctionTool ============================");

                // Leaving the Created state is what allows GetServiceAsync to resolve services.
                OnStateChanged(ToolState.Initialized);
            });
        }

        /// <summary>
        /// The returned task completes on the service thread. While the state is Created, or if
        /// resolution throws, the result is default and nothing is cached, so a later call tries
        /// again. Cached hits and known misses skip resolution entirely.
        /// </summary>
        public Task<TService> GetServiceAsync<TService>()
        {
            Logger.Debug(() => $"Enter GetServiceAsync({typeof(TService).Name}) - {Interlocked.Increment(ref _messageNumber)}");
            var task = _getServiceScheduler.Run(() =>
            {
                if (_resolvedServices.TryGetValue(typeof(TService), out var service))
                {
                    Logger.Debug(() => $"Service '{typeof(TService).Name}' is known as supported - {Interlocked.Increment(ref _messageNumber)}");
                    return (TService)service;
                }
                if (_unsupportedServices.Contains(typeof(TService)))
                {
                    Logger.Debug(() => $"Service '{typeof(TService).Name}' is known as unsupported - {Interlocked.Increment(ref _messageNumber)}");
                    return default(TService);
                }

                try
                {
                    if (_state == ToolState.Created)
                        return default(TService);

                    var result = GetService<TService>();
                    // Null results, such as a control that failed to build, are not cached and
                    // will be looked up again.
                    if (!EqualityComparer<TService>.Default.Equals(result, default(TService)))
                    {
                        _resolvedServices[typeof(TService)] = result;

                        Logger.Debug(() => $"Service '{typeof(TService).Name}' added to list of supported services - {Interlocked.Increment(ref _messageNumber)}");
                    }


                    return result;
                }
                catch (Exception ex)
                {
                    Logger.Error(() => $"GetServiceAsync({typeof(TService).Name}) threw an exception: {ex.Message} - {Interlocked.Increment(ref _messageNumber)}");
                }

                return default(TService);
            });

            Logger.Debug(() => $"Leave GetServiceAsync({typeof(TService).Name}) - {Interlocked.Increment(ref _messageNumber)}");
            return task;
        }
        /// <summary>
        /// Maps a requested type to a local instance by assignability, so TService can be any base
        /// type or interface and the first match wins; GetServiceAsync&lt;object&gt;() therefore
        /// yields _dataService. Types that match nothing are recorded as unsupported.
        /// </summary>
        private TService GetService<TService>()
        {
            if (typeof(TService).IsAssignableFrom(typeof(DataServiceProxy)))
                return (TService)(object)_dataService;

            if (typeof(TService).IsAssignableFrom(typeof(ElreViaControl)))
                return (TService)(object)ElreviaControl;

            if (typeof(TService).IsAssignableFrom(typeof(ElreViaService.ElreVia)))
                return (TService)(object)ElreviaControl?.Elrevia;

            if (typeof(TService).IsAssignableFrom(typeof(IWpfViewProviderService)))
                return (TService)(object)ElreviaControl?.ViewProviderService;

            if (typeof(TService).IsAssignableFrom(typeof(ViewActivationService)))
                return (TService)(object)ElreviaControl?.ViewActivationService;

            if (typeof(TService).IsAssignableFrom(typeof(ActionService)))
                return (TService)(object)_actionService;

            if (typeof(TService).IsAssignableFrom(typeof(WinPlcDeviceToolFactory)))
                return (TService)(object)_winPlcDeviceToolFactory;

            _unsupportedServices.Add(typeof(TService));
            Logger.Debug(() => $"Service '{typeof(TService).Name}' added to list of unsupported services> - {Interlocked.Increment(ref _messageNumber)}");
            return default(TService);
        }

        /// <summary>
        /// Raised synchronously from OnStateChanged on whichever thread changes the state.
        /// </summary>
        public event EventHandler<ToolStateEventArgs> StateChanged;

        public Task StartAsync()
        {
            return _stateRunner.Run(() =>
            {
                OnStateChanged(ToolState.Started);
            });
        }

        /// <summary>
        /// Stopping moves the tool to Paused, not back to Created.
        /// </summary>
        public Task StopAsync()
        {
            return _stateRunner.Run(() =>
            {
                OnStateChanged(ToolState.Paused);
            });
        }

        /// <summary>
        /// Shuts down the engine, marks the logger queue disposed and waits until it has drained,
        /// so forwarding has finished before log4net is shut down. The tool then returns to
        /// Created, where GetServiceAsync yields default. Unlike the other transitions, this one
        /// runs on the calling thread and not through _stateRunner.
        /// </summary>
        public void Dispose()
        {
            if (_elreviaControl != null)
            {
                _elreviaControl.Elrevia?.CommandManager.Dispose();
                _elreviaControl.ShutdownEngine();
            }

            _loggerRunner.Run(() => _isDisposed = true);
            _loggerRunner.LastScheduledTask.WaitEx();
            LogManager.Shutdown();

            OnStateChanged(ToolState.Created);
        }

        private void OnStateChanged(ToolState state)
        {
            // The state is stored before the event is raised, so handlers read the new value.
            _state = state;
            StateChanged?.Invoke(this, new ToolStateEventArgs() { State = state });
            Logger.Debug(() => $"State changed to '{state}'.");
        }

        /// <summary>
        /// Queued so that host log calls keep the order of the events. After disposal the events
        /// are dropped. Level names are compared ignoring case; an unrecognized level sends an
        /// error naming that level instead of the message.
        /// </summary>
        private void DoLogging(LoggingEvent logEvent)
        {
            _loggerRunner.Run(() =>
            {
                if (_isDisposed)
                    return Task.CompletedTask;

                var message = "ELREVIA: " + logEvent.RenderedMessage;
                var level = logEvent.Level.Name;
                if (level.Equals("debug", StringComparison.InvariantCultureIgnoreCase))
                    return _hostLogger.DebugAsync(message);
                if (level.Equals("info", StringComparison.InvariantCultureIgnoreCase))
                    return _hostLogger.InfoAsync(message);
                if (level.Equals("warn", StringComparison.InvariantCultureIgnoreCase))
                    return _hostLogger.WarnAsync(message);
                if (level.Equals("error", StringComparison.InvariantCultureIgnoreCase))
                    return _hostLogger.ErrorAsync(message);
                if (level.Equals("fatal", StringComparison.InvariantCultureIgnoreCase))
                    return _hostLogger.FatalAsync(message);

                return _hostLogger.ErrorAsync($"ELREVIA: Unknown log level '{logEvent.Level.Name}' received!");
            });
        }

        #region Unhandled exception handling

        private void OnDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Falls back to the private logger when the shared one is unavailable; the exception
            // object is passed along only if it is an Exception.
            if (Logger != null)
            {
                Logger.Error(() => $"Unhandled AppDomain exception occurred: '{e.ExceptionObject}'");
            }
            else
            {
                var ex = e.ExceptionObject as Exception;
                _privateLogger.Error($"Unhandled AppDomain exception occurred: '{e.ExceptionObject}'", ex);
            }
        }

        /// <summary>
        /// Process exit and domain unload use the forced shutdown, while the dispatcher's shutdown
        /// uses the regular ShutdownEngine.
        /// </summary>
        private void OnProcessExit(object sender, EventArgs e)
        {
            Logger.Info("Process exit");
            _elreviaControl?.ForceEngineShutdown();
        }

        private void OnDomainUnload(object sender, EventArgs e)
        {
            Logger.Info("Current AppDomain is about to be unloaded.");
            _elreviaControl?.ForceEngineShutdown();
        }

        private void OnShutdownStarted(object sender, EventArgs e)
        {
            Logger.Info("Dispatcher shutdown started");
            _elreviaControl?.ShutdownEngine();
        }

        private void OnShutdownFinished(object sender, EventArgs e)
        {
            Logger.Info("Dispatcher shutdown finished");
        }

        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {

            if (Logger != null)
            {
                Logger.Error("Unhandled dispatcher exception occurred", e.Exception);
            }
            else
            {
                _privateLogger.Error($"Unhandled dispatcher exception occurred: '{e.Exception.Message}'", e.Exception);
            }

        }

        private void OnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            if (Logger != null)
            {
                Logger.Error("Unobserved task exception occurred", e.Exception);
            }
            else
            {
                _privateLogger.Error($"Unobserved task exception occurred: '{e.Exception.Message}'", e.Exception);
            }
        }

        #endregion
    }
}
