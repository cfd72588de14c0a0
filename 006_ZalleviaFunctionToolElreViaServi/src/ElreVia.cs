/*
 * Hosts an engine inside a desktop host and routes every call onto the main dispatcher thread. It
 * runs startup as a chain of states: InitComponentManager loads plug-ins and picks a profile.
 * InitEngine then creates system instances, starts the engine and builds the main window.
 * ShutdownEngine tears down the engine, the timers and the data service. Each Invoke/InvokeAsync
 * request is queued through a single-threaded sync scheduler, then posted to the dispatcher and
 * run under a shared ThreadLock, so calls reach the UI thread in order. A 500 ms timer drives the
 * Tick500/Tick1000 events and a machine-wide mutex guards the Idle event. Services come from one
 * instance list, and GetInstance caches each lookup by type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Licensing;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.PackageManagement;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Command;
using Zallevia.ElreVia.Contract.View;
using Zallevia.Common.Contract;
using Zallevia.FunctionTool.ElreViaService.Commands;
using Zallevia.FunctionTool.ElreViaService.Ethercat;
using Zallevia.FunctionTool.ElreViaService.LanguageModel;
using Zallevia.FunctionTool.ElreViaService.Patch;
using Zallevia.FunctionTool.ElreViaService.Properties;
using Zallevia.FunctionTool.ElreViaService.Scan;
using Zallevia.Telemetry.Contract;
using Zallevia.ToolData.Contract;
using Zallevia.ToolSuite.SDK;
using Zallevia.ToolSuite.SDK.ElreVia;
using Zallevia.ToolSuite.SDK.Threading;
using Path = System.IO.Path;
using Timer = System.Timers.Timer;
using Environment = System.Environment;
using WeakMulticastDelegate = _3S.ElreVia.Utilities.WeakMulticastDelegate;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// The constructor publishes each instance as the static Singleton. The host's services and the
    /// managers created here are all kept in one list that GetInstance searches.
    /// </summary>
    public class ElreVia : BaseObject, IElreVia, ICdsStateService, IGenericElreVia
    {
        /// <summary>
        /// Offers the same Run/RunAsync shape as a lock but simply calls each delegate on the
        /// calling thread, ignoring every timeout and cancellation token.
        /// </summary>
        private class PassThroughLock
        {
            public Task RunAsync(Action action, CancellationToken ct)
            {
                return RunAsync(action, null, ct);
            }

            public Task RunAsync(Action action, TimeSpan? timeout = null, CancellationToken ct = default)
            {
                action();
                return Task.CompletedTask;
            }

            public Task<T> RunAsync<T>(Func<T> function, CancellationToken ct)
            {
                return RunAsync(function, null, ct);
            }

            public Task<T> RunAsync<T>(Func<T> function, TimeSpan? timeout = null, CancellationToken ct = default)
            {
                return Task.FromResult(function());
            }

            public Task RunAsync(Func<Task> function, CancellationToken ct)
            {
                return RunAsync(function, null, ct);
            }

            public Task RunAsync(Func<Task> function, TimeSpan? timeout = null, CancellationToken ct = default)
            {
                return function();
            }

            public Task<T> RunAsync<T>(Func<Task<T>> function, CancellationToken ct = default)
            {
                return RunAsync(function, null, ct);
            }

            public Task<T> RunAsync<T>(Func<Task<T>> function, TimeSpan? timeout = null, CancellationToken ct = default)
            {
                return function();
            }

            public void Run(Action action, CancellationToken ct)
            {
                Run(action, null, ct);
            }

            public void Run(Action action, TimeSpan? timeout = null, CancellationToken ct = default)
            {
                action();
            }

            public T Run<T>(Func<T> function, CancellationToken ct)
            {
                return Run(function, null, ct);
            }

            public T Run<T>(Func<T> function, TimeSpan? timeout = null, CancellationToken ct = default)
            {
                return function();
            }

            public void Run(Func<Task> function, CancellationToken ct)
            {
                Run(function, null, ct);
            }

            public void Run(Func<Task> function, TimeSpan? timeout = null, CancellationToken ct = default)
            {
                // The token only stops the wait, not the function. A faulted task surfaces as an
                // AggregateException from Wait.
                function().Wait(ct);
            }

            public T Run<T>(Func<Task<T>> function, CancellationToken ct)
            {
                return Run(function, null, ct);
            }

            public T Run<T>(Func<Task<T>> function, TimeSpan? timeout = null, CancellationToken ct = default)
            {
                // Blocks the caller until the task finishes, and wraps a failure in an
                // AggregateException.
                return function().Result;
            }
        }

        private static readonly Log _logger = new Log(MethodBase.GetCurrentMethod().DeclaringType);
        private const string ProductPathComponentKey = "ProductPathComponent";
        /// <summary>
        /// True while a RaiseIdleEvent call is queued, so at most one idle raise waits on the
        /// dispatcher at a time.
        /// </summary>
        private bool _idleEventPending;
        /// <summary>
        /// The timer that shows the please-wait form after 300 ms. It is shared between the timer
        /// callback and InitComponentManager's finally under a local lock, and whichever runs first
        /// nulls it.
        /// </summary>
        private Timer _delay;
        private readonly SingleThreadedTaskScheduler _syncTaskScheduler;
        private readonly SynchronizedTaskRunner _syncTaskRunner;
        /// <summary>
        /// A separate single thread that raises ActionReported, so progress subscribers never run
        /// on the thread that reports progress.
        /// </summary>
        private readonly SingleThreadedTaskScheduler _reportTaskScheduler;
        private readonly bool _shadowCopy;
        private readonly ApplicationModelManager _applicationModelManager;
        /// <summary>
        /// A named system mutex that every process using this code shares. RaiseIdleEvent only
        /// raises Idle while it holds the mutex. It is set to null at shutdown.
        /// </summary>
        private Mutex _idleMutex;
        private WeakMulticastDelegate _idle;
        private readonly DataService _dataService;
        private readonly bool _hideSplash;
        private readonly IHostServiceProvider _hostServiceProvider;
        private string _profileName;
        private readonly Version _version;
        private ElreViaState _state;
        private WeakMulticastDelegate _tick1000;
        private WeakMulticastDelegate _tick500;
        private readonly Timer _tickTimer;
        /// <summary>
        /// Alternates between 0 and 1, so every second handled tick also raises Tick1000.
        /// </summary>
        private int _tickTimerState;
        /// <summary>
        /// Set when a tick is queued and cleared after it runs, so timer events that arrive in
        /// between are dropped instead of piling up on the dispatcher.
        /// </summary>
        private bool _processingTick;
        /// <summary>
        /// Measures the real time since the last handled tick, so OnTimerTick can drop ticks that
        /// come too early and catch up after long stalls.
        /// </summary>
        private readonly Stopwatch _stopWatch500;
        private readonly Dispatcher _mainDispatcher;
        private readonly ThreadLock _mutex = new ThreadLock();
        private readonly List<object> _instances;
        /// <summary>
        /// Caches GetInstance results per requested type. Only non-null results are stored.
        /// </summary>
        private readonly Dictionary<Type, object> _resolvedInstances;
        /// <summary>
        /// Guards the instance cache and makes the shutdown paths mutually exclusive.
        /// </summary>
        private readonly object _syncRoot = new object();
        private readonly EventSource<IElreVia, string> _actionReportedEventSource;
        private readonly EventSource<ICdsStateService, ElreViaState> _stateChangedEventSource;
        /// <summary>
        /// One token source for each pending WaitStateAsync call. DoShutdownEngine cancels them all
        /// so those waits end.
        /// </summary>
        private readonly List<CancellationTokenSource> _stateWaitCancellationTokenSources;

        public ElreVia(
            Dispatcher mainDispatcher, 
            string profileName, 
            Version version, 
            bool hideSplash, 
            IEnumerable<object> services, 
            bool silent, 
            IHostServiceProvider hostServiceProvider,
            bool shadowCopy, 
            string emptyProjectTemplatePath)
        {
            // The schedulers and event sources are created first, because the tick timer started
            // below already calls InvokeAsync.
            _syncTaskScheduler = new SingleThreadedTaskScheduler("SyncThread", ThreadPriority.Normal);
            _syncTaskRunner = new SynchronizedTaskRunner(null, _syncTaskScheduler, TaskContinuationOptions.PreferFairness | TaskContinuationOptions.DenyChildAttach);
            _reportTaskScheduler = new SingleThreadedTaskScheduler("ReportThread", ThreadPriority.Normal);
            // ActionTokenRegistered is passed in as a callback, so a new subscriber is sent the
            // current progress message.
            _actionReportedEventSource = new EventSource<IElreVia, string>(ActionTokenRegistered);
            _stateWaitCancellationTokenSources = new List<CancellationTokenSource>();
            _stateChangedEventSource = new EventSource<ICdsStateService, ElreViaState>();

            _mainDispatcher = mainDispatcher;
            Silent = silent;
            EmptyProjectTemplatePath = emptyProjectTemplatePath;
            _shadowCopy = shadowCopy;
            _instances = new List<object>();
            _resolvedInstances = new Dictionary<Type, object>();

            // The tick timer starts before initialization, so Tick500/Tick1000 can fire as soon as
            // the dispatcher processes work.
            _tickTimer = new Timer { Interval = 500.0 };
            _tickTimer.Elapsed += TickTimerElapsed;
            _tickTimer.Start();
            _stopWatch500 = new Stopwatch();
            _stopWatch500.Start();

            _profileName = profileName;
            _version = version;
            _hideSplash = hideSplash;
            _hostServiceProvider = hostServiceProvider;

            // Singleton is set before the managers below are constructed, so it is already
            // available while they are built.
            Singleton = this;
            // The host's services go into the list before the built-in managers. Because
            // GetInstance takes the first match in list order, a host-supplied service wins over a
            // built-in one of the same type.
            _instances.AddRange(services);

            var installInfo = _instances.OfType<ElreviaInstallInfo>().FirstOrDefault();
            // True only when an install-info service was supplied and its product code matches one
            // of the manifest's codes. Case is ignored.
            BoundToSuiteElrevia = installInfo != null &&
                        Zallevia.FunctionTool.ElreVia.Manifest.ElreViaManifest.ElreviaProductCodes.Any(p => p.Equals(installInfo.ProductCode, StringComparison.InvariantCultureIgnoreCase));

            _dataService = new DataService();
            ProjectManager = new ProjectManager(_dataService);
            WorkspaceManager = new WorkspaceManager();
            CommandManager = new CommandManager();
            OnlineManager = new OnlineManager();
            ArchiveService = new ArchiveService();
            DeviceRepository = new DeviceRepository();
            DeviceInstaller = new DeviceInstaller();
            PackageEngine = new PackageEngine();
            // Progress messages from ProgressService go to ReportActionAsync, which forwards them
            // to ActionReported subscribers.
            ProgressService = new ProgressService(ReportActionAsync);
     
            
            Application.EnableVisualStyles();

            State = ElreViaState.Starting;

            _instances.AddRange(new object[]
            {
                WorkspaceManager,
                CommandManager,
                ProjectManager,
                OnlineManager,
                PackageEngine,
                ArchiveService,
                DeviceRepository,
                DeviceInstaller,
                new NameHelper(),
                new DeviceManager(),
                new ScanManager(),
                new ManagedLibraryManager(),
                new LibraryLoader(),
                new ObjectManager(),
                new CdsDeviceRepositoryEvents(),
                new HostDataManager(),
                new LanguageModelManager(),
                new XmlFileHelper(),
                this
            });

            // Blocks on the host's telemetry lookup. FirstOrDefault passes null when the host
            // provides no telemetry service.
            new ElreViaEventTracker(hostServiceProvider.GetServicesAsync<ITelemetry>().Result.FirstOrDefault());

            _applicationModelManager = new ApplicationModelManager();

            _logger.Info(() => "Profile name = '" + profileName + "'");

            _mutex.HandleFailed += OnLockHandleFailed;

            var mutexSecurity = new MutexSecurity();

            // Grants everyone Modify and Synchronize rights, so processes running under other
            // accounts can also wait on and release the shared idle mutex.
            mutexSecurity.AddAccessRule(new MutexAccessRule(
                new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Allow));

            bool originator;

            // Opens the mutex if it already exists, or creates it without taking ownership. It is
            // only held briefly inside RaiseIdleEvent.
            _idleMutex = new Mutex(false, @"{799E2A4E-9EF4-4561-BFC7-4D198AAD8B55}", out originator, mutexSecurity);
        }
     

        public bool BoundToSuiteElrevia { get; set; }  

        private void Hooks_DispatcherInactive(object sender, EventArgs e)
        {
            _logger.Debug(() => "Dispatcher inactive");
        }

        private void Hooks_OperationPosted(object sender, DispatcherHookEventArgs e)
        {
            _logger.Debug(() => $"Dispatcher operation posted : {e.Operation.Priority}, {e.Operation.Status}");
        }

        private void Hooks_OperationCompleted(object sender, DispatcherHookEventArgs e)
        {
            _logger.Debug(() => $"Dispatcher operation completed : {e.Operation.Priority}, {e.Operation.Status}");
        }

        private void Hooks_OperationStarted(object sender, DispatcherHookEventArgs e)
        {
            _logger.Debug(() => $"Dispatcher operation started : {e.Operation.Priority}, {e.Operation.Status}");
        }

        /// <summary>
        /// When a ThreadLock handle fails, the reason is logged and the handle is released through
        /// the event args.
        /// </summary>
        private void OnLockHandleFailed(object sender, ThreadLock.HandleFailedEventArgs e)
        {
            _logger.Error(() => "Lock handle failed: " + e.Handle.FailedReason);
            e.Release();
        }

        /// <summary>
        /// Runs on a thread-pool thread, because the timer has no synchronizing object. The actual
        /// tick work is posted to the dispatcher at Send priority.
        /// </summary>
        private void TickTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (_processingTick)
            {
                return;
            }
            _processingTick = true;
            InvokeAsync(OnTimerTick, DispatcherPriority.Send);
        }

        /// <summary>
        /// Example with regular 500 ms ticks: state 0 raises Tick500 and moves to 1, and the next
        /// tick raises Tick500 and Tick1000 and moves back to 0.
        /// </summary>
        private void OnTimerTick()
        {
            try
            {
                // Fewer than 250 ms since the last handled tick: the tick is skipped without
                // restarting the stopwatch, so the next one counts from the previous handled tick.
                // The finally block still clears _processingTick.
                if (_stopWatch500.ElapsedMilliseconds < 250)
                    return;
                // After a stall of more than 750 ms (for example a busy UI thread for 2 s), state
                // 1 is forced, so this tick raises Tick1000 at once instead of a tick later.
                if (_stopWatch500.ElapsedMilliseconds > 750)
                    _tickTimerState = 1;

                _stopWatch500.Restart();
                switch (_tickTimerState)
                {
                    case 0:
                        _tick500?.Invoke(this, EventArgs.Empty);
                        _tickTimerState = 1;
                        break;
                    case 1:
                        _tick500?.Invoke(this, EventArgs.Empty);
                        _tick1000?.Invoke(this, EventArgs.Empty);
                        _tickTimerState = 0;
                        break;
                }
            }
            finally
            {
                _processingTick = false;
            }
        }

        public Task<IEnumerable<TService>> GetHostServicesAsync<TService>()
        {
            return _hostServiceProvider.GetServicesAsync<TService>();
        }

        /// <summary>
        /// Throws unless the caller is on the main dispatcher thread. The sync thread is not
        /// accepted here, unlike VerifyAccess.
        /// </summary>
        public void VerifyUIAccess()
        {
            if (!_mainDispatcher.CheckAccess())
            {
                throw new InvalidOperationException(nameof(VerifyUIAccess));
            }
        }

        /// <summary>
        /// Can be called from main thread or from ElreVia-thread.
        /// Throws <see cref="InvalidOperationException"/> if called from other thread.
        /// </summary>
        public void VerifyAccess()
        {
            if (!_mainDispatcher.CheckAccess() && !_syncTaskScheduler.CheckAccess())
            {
                throw new InvalidOperationException(nameof(VerifyAccess));
            }
        }

        private bool CheckUIAccess()
        {
            return _mainDispatcher.CheckAccess();
        }

        private bool CheckSyncAccess()
        {
            return _syncTaskScheduler.CheckAccess();
        }

        /// <summary>
        /// Can be called from main thread or from ElreVia-thread.
        /// </summary>
        private bool CheckAccess()
        {
            return _mainDispatcher.CheckAccess() || _syncTaskScheduler.CheckAccess();
        }

        public static ElreVia Singleton { get; private set; }

        public bool Silent { get; private set; }

        public string EmptyProjectTemplatePath { get; }

        public ICdsWinFormWrapper WinFormApplication { get; private set; }

        /// <summary>
        /// Uses the entry assembly name until APEnvironment.Engine is set, and the OEM
        /// ProductPathComponent after that, so paths built from it change once InitEngine has
        /// assigned the engine.
        /// </summary>
        private static string AppName
        {
            get
            {
                var elreViaEngine = APEnvironment.Engine;
                return (elreViaEngine == null) ? Assembly.GetEntryAssembly().GetName(false).Name : elreViaEngine.OEMCustomization.ProductPathComponent;
            }
        }

        #region IElreVia Implementation

        /// <summary>
        /// Subscriptions are kept in a WeakMulticastDelegate through its Combine/Remove helpers.
        /// OnTimerTick raises them on the dispatcher.
        /// </summary>
        public event EventHandler Tick500
        {
            add { _tick500 = WeakMulticastDelegate.Combine(_tick500, value); }
            remove { _tick500 = WeakMulticastDelegate.Remove(_tick500, value); }
        }

        public event EventHandler Tick1000
        {
            add { _tick1000 = WeakMulticastDelegate.Combine(_tick1000, value); }
            remove { _tick1000 = WeakMulticastDelegate.Remove(_tick1000, value); }
        }

        /// <summary>
        /// Raised at the end of a successful InitEngine, after the main form is set up and before
        /// AfterInitCompleted.
        /// </summary>
        public event EventHandler InitCompleted;

        public event EventHandler AfterInitCompleted;

        /// <summary>
        /// Raised by RaiseIdleEvent only while this process holds the shared idle mutex.
        /// </summary>
        public event EventHandler Idle
        {
            add { _idle = WeakMulticastDelegate.Combine(_idle, value); }
            remove { _idle = WeakMulticastDelegate.Remove(_idle, value); }
        }

        /// <summary>
        /// Runs on the main dispatcher. It moves State to InitializingComponentManager and then to
        /// ComponentManagerInitialized. It returns early with DevSupInitNotOnlineServerInitReq,
        /// leaving State unchanged, when the plug-in cache needs server initialization. Failures
        /// set State to Exception and are rethrown as a plain Exception holding only the message.
        /// </summary>
        public ControlResult InitComponentManager(ICdsWinFormWrapper winFormWrapper)
            => Invoke(() =>
            {
                _logger.Info("Initializing component manager");
                WinFormApplication = winFormWrapper;

                var result = ControlResult.Success;

                // add delay of 300 ms after which the please wait form will appear
                var sync = new object();
                State = ElreViaState.InitializingComponentManager;
                Form pwForm = null;
                // Unless the splash is hidden, a one-shot timer shows the please-wait form only if
                // initialization takes longer than 300 ms.
                if(!_hideSplash)
                {
                    _delay = new Timer();
                    _delay.Elapsed += (sender, args) =>
                    {
                        // The shared lock keeps this callback and the finally block below from
                        // racing. If the finally block has already nulled _delay, the callback
                        // returns without creating a form.
                        lock (sync)
                        {
                            if (_delay == null) return;
                            _delay.Dispose();
                            _delay = null;
                            pwForm = new PleaseWaitForm();

                            // The form gets its own message loop on a separate task, because the
                            // dispatcher thread is busy with initialization.
                            Task.Run(() => Application.Run(pwForm));

                            // Waits until the window handle exists, because the finally block
                            // closes the form through BeginInvoke, and BeginInvoke needs a handle.
                            while (!pwForm.IsHandleCreated)
                            {
                                Thread.Sleep(10);
                            }
                        }
                    };
                    _delay.AutoReset = false;
                    _delay.Interval = 300;
                    _delay.Start();
                }

                var stp = new Stopwatch();
                stp.Start();
                try
                {
                    // The shadow-copy setting is applied before the component manager object is
                    // constructed.
                    ComponentManager.SetSetShadowCopyFiles(_shadowCopy);

                    // The new object is not kept. The following code reaches it through
                    // ComponentManager.Singleton.
                    new ComponentManager5();
                    var reporter = new LicensingInitializationReporter();

                    // Reports each plug-in as it loads, for example "ELREVIA Component Init: a.dll
                    // (3/40)", through ReportActionAsync to ActionReported subscribers.
                    ComponentManager.Singleton.InitializePlugInCache(delegate(string plugInDll, int currentPlugIn, int totalPlugIns)
                    {
                        ReportActionAsync(
                            $"ELREVIA Component Init: {plugInDll} ({currentPlugIn}/{totalPlugIns})");
                    }, reporter, out var serverInitRequired);

                    if (serverInitRequired)
                        result = ControlResult.DevSupInitNotOnlineServerInitReq;
                }
                catch (Exception ex)
                {
                    LastError = "Error initializing the component Manager: " + ex.Message + "!\nStackTrace: " + ex.StackTrace;
                    State = ElreViaState.Exception;
                    _logger.Error(() => LastError);
                    // The original stack trace is kept only in LastError. The rethrown exception
                    // carries just the message.
                    throw new Exception(ex.Message);
                }
                finally
                {
                    _logger.Info(() => $"Component Manager initialized in {stp.ElapsedMilliseconds}ms (Result = {result}");

                    // Under the same lock as the timer callback: the form is closed on its own UI
                    // thread through BeginInvoke, and a timer that has not fired yet is disposed
                    // so it never shows the form.
                    lock (sync)
                    {
                        // close the please wait form
                        pwForm?.BeginInvoke(new Action(() =>
                        {
                            pwForm?.Close();
                            pwForm?.Dispose();
                            pwForm = null;
                        }));

                        // kill the maybe still running timer
                        if (_delay != null)
                        {
                            _delay.Dispose();
                            _delay = null;
                        }
                    }
                }

                if (result == ControlResult.DevSupInitNotOnlineServerInitReq) return result;

                // With no profile given at construction, the user picks one. If the dialog is
                // cancelled, State becomes Exception and Error is returned.
                if (_profileName == null)
                {
                    using var dialog = new SelectProfileDialog();
                    if (dialog.ShowDialog() == DialogResult.OK)
                        _profileName = dialog.Profile;
                    else
                    {
                        State = ElreViaState.Exception;
                        return ControlResult.Error;
                    }
                }

                try
                {
                    ComponentManager.Singleton.ActiveProfileName = _profileName;
                }
                catch (Exception ex)
                {
                    // The resource text is formatted with the rejected profile name, and the
                    // result becomes LastError.
                    var message = string.Format(Resources.ElreVia_Services_InvalidProfile, _profileName);
                    State = ElreViaState.Exception;
                    LastError = message;
                    _logger.Error(message, ex);
                    throw new Exception(ex.Message);
                }

                State = ElreViaState.ComponentManagerInitialized;
                _logger.Info("Component manager initialized");

                return ControlResult.Success;
            });

        /// <summary>
        /// Returns at once when nobody listens. Otherwise the event is raised on the report thread,
        /// and the returned task completes once all subscribers have handled it. The single report
        /// thread keeps the messages in order.
        /// </summary>
        private Task ReportActionAsync(string action)
        {
            if (_actionReportedEventSource.TokenCount == 0)
            {
                return Task.CompletedTask;
            }

            return _reportTaskScheduler.Run(() =>
            {
                _actionReportedEventSource.Invoke(this, action);
            });
        }

        /// <summary>
        /// Lets a late subscriber see the current step. While progress is still running, the last
        /// message is raised again. It goes to all subscribers, so earlier ones receive it a second
        /// time.
        /// </summary>
        private void ActionTokenRegistered(IEventToken<IElreVia, string> token)
        {
            var action = ProgressService.LastMessage;
            if (!ProgressService.AllFinished && !string.IsNullOrEmpty(action))
            {
                _reportTaskScheduler.Run(() =>
                {
                    _actionReportedEventSource.Invoke(this, action);
                });
            }
        }

        /// <summary>
        /// Requires State to be ComponentManagerInitialized, which InitComponentManager sets.
        /// Otherwise it returns Error without doing anything. On success State passes
        /// InitializingEngine and EngineInitialized, the main form is prepared, and InitCompleted
        /// and AfterInitCompleted are raised.
        /// </summary>
        public ControlResult InitEngine()
            => Invoke(() =>
            {
                _logger.Info("Init engine");

                if (State != ElreViaState.ComponentManagerInitialized)
                {
                    _logger.Error(() => $"Wrong state '{State}'!");
                    return ControlResult.Error;
                }

                State = ElreViaState.InitializingEngine;

                using (var progress = ProgressService.AddProgress("Init"))
                {
                    // Doubles the thread pool's minimum thread counts during startup, for example
                    // 8/8 to 16/16. The outer finally restores them even when initialization
                    // throws.
                    ThreadPool.GetMinThreads(out var minWorkerThreads, out var minPortThreads);
                    _logger.Info(() => $"Increasing min worker threads from {minWorkerThreads} to {minWorkerThreads * 2}");
                    _logger.Info(() => $"Increasing min port threads from {minPortThreads} to {minPortThreads * 2}");
                    ThreadPool.SetMinThreads(minWorkerThreads * 2, minPortThreads * 2);

                    var stp = new Stopwatch();
                    stp.Start();

                    try
                    {
                        try
                        {
                            if(!_hideSplash)
                                Splasher.Show();

                            CreateSystemInstances(progress);

                            // Corrupted OPT-Files can cause problems when starting the Suite - so delete them, see DEV-53837 and DEV-59453
                            var productPathComponent = GetProductPathComponent() ?? Process.GetCurrentProcess().ProcessName;
                            var appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                            if (!string.IsNullOrWhiteSpace(productPathComponent) && !string.IsNullOrWhiteSpace(appDataFolder))
                            {
                                var rootDir = appDataFolder + "\\" + productPathComponent;
                                if(Directory.Exists(rootDir))
                                {
                                    var files = Directory.GetFiles(rootDir, "*.opt");
                                    var subdir = Path.Combine(rootDir, "Options");
                                    if (Directory.Exists(subdir))
                                    {
                                        files = files.Concat(Directory.GetDirectories(subdir, "CommonOptions-*").SelectMany(d => Directory.GetFiles(d, "*.opt"))).ToArray();
                                    }
                                    foreach (var optFile in files)
                                    {
                                        // A file listed earlier may already be gone by the time it
                                        // is checked.
                                        if (File.Exists(optFile))
                                        {
                                            try
                                            {
                                                XDocument.Load(optFile);
                                            }
                                            catch (Exception ex)
                                            {
                                                _logger.Warn(() => "Error loading '" + optFile + "' (" + ex.Message + ") - recovering (deleting) file!!!!");
                                                try
                                                {
                                                    File.Delete(optFile);
                                                }
                                                catch (Exception ex2)
                                                {
                                                    _logger.Error(() => "Recovering '" + optFile + "' failed (" + ex2.Message + ") !!!!");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            Splasher.SetStatusInfo(ComponentManager.Singleton.ActiveProfileName, "Engine", 1, 1);
                            progress.ReportAction("Engine", 99);
                         
                            // The engine is assigned before Initialize runs. From this point
                            // AppName and the OEM lookups resolve through the engine.
                            APEnvironment.Engine = ComponentManager.Singleton.GetSystemInstance<IEngine5>();
                            APEnvironment.Engine.Initialize();
                            try
                            {
                                // The package list is only logged. If it fails, a warning is
                                // written and startup goes on.
                                var pkgInfos = ComponentManager.Singleton.GetSystemInstance<IPackageEngine>().GetInstalledPackages();

                                _logger.Info("Installed Packages ('*' == hidden in UI):");
                                foreach (var pkgInfo in pkgInfos)
                                {
                                    // Packages whose install info reports HideInUI are logged with
                                    // a leading '*'.
                                    if (pkgInfo is IPackageInstallationInfo3 inHyperion)
                                    {
                                        _logger.Info(
                                            $"  {(inHyperion.HideInUI ? '*' : ' ')} {pkgInfo.Id} '{pkgInfo.Name.NeutralString}', {pkgInfo.Version}");
                                    }
                                    else
                                    {
                                        _logger.Info($"    {pkgInfo.Id} '{pkgInfo.Name.NeutralString}', {pkgInfo.Version}");
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                _logger.Warn(() => "Cannot process package installation infos!", ex);
                            }

                            // The frame is added to the instance list so GetInstance<Frame> can
                            // find it, and its inner frame is handed to the engine.
                            Frame = new Frame();
                            _instances.Add(Frame);

                            APEnvironment.Engine.Frame = Frame.InnerFrame;

                            State = ElreViaState.EngineInitialized;
                        }
                        catch (Exception ex)
                        {
                            LastError = "Initialization exception: " + ex.Message + "!\nStackTrace: " + ex.StackTrace;
                            _logger.Error(() => LastError);
                            // Already on the dispatcher thread, so ShutdownEngine runs inline.
                            // With State still at InitializingEngine it closes the project and
                            // shuts down the engine. It also disposes the tick timer, the idle
                            // mutex and the data service, and only then is State set to Exception.
                            ShutdownEngine();
                            State = ElreViaState.Exception;
                            throw new Exception(ex.Message);
                        }
                        finally
                        {
                            // The splash closes whether engine startup succeeded or failed.
                            Splasher.Close();
                        }

                        progress.ReportAction("Finalizing");

                        // Exceptions from here on are not caught by the inner handler, so State
                        // stays EngineInitialized even if main-form setup or an InitCompleted
                        // handler throws.
                        InitMainForm();
                        // Lets pending dispatcher work run before the completion events fire.
                        DoEvents();

                        _logger.Info("Invoking 'InitCompleted'");
                        InitCompleted?.Invoke(this, EventArgs.Empty);
                        _logger.Info("Invoking 'AfterInitCompleted'");
                        AfterInitCompleted?.Invoke(this, EventArgs.Empty);

                        // Idle processing starts only after initialization. Each successful
                        // InitEngine call adds another subscription.
                        Tick1000 += (sender, args) => OnTick1000();

                        _logger.Info("Start finished");

                        return ControlResult.Success;
                    }
                    finally
                    {
                        _logger.Info(() => $"Engine initialized in {stp.ElapsedMilliseconds}ms");
                        _logger.Info(() => $"Restoring min worker threads to {minWorkerThreads}");
                        _logger.Info(() => $"Restoring min port threads to {minPortThreads}");
                        ThreadPool.SetMinThreads(minWorkerThreads, minPortThreads);
                    }
                }
            });

        /// <summary>
        /// Queues an empty operation at Background priority and waits for it through WaitEx. Work
        /// already queued at a higher priority therefore runs before this returns.
        /// </summary>
        private static void DoEvents()
        {
            // make sure, that events will be executed
            Dispatcher.CurrentDispatcher.InvokeAsync(new Action(() =>
            {
                // need something for application idle
            }), DispatcherPriority.Background).Task.WaitEx();
        }

        /// <summary>
        /// Gets the product path component configured through the OEM customization settings.
        /// </summary>
        private static string GetProductPathComponent()
        {
            var oemProviders = APEnvironment.OemCustomizationProviders();
            if (oemProviders == null)
            {
                return null;
            }
            foreach (var oemProvider in oemProviders)
            {
                if (oemProvider.HasValue(null, ProductPathComponentKey))
                {
                    return oemProvider.GetValue(null, ProductPathComponentKey) as string;
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing unless the engine's inner frame is a WinForms Form. The Harmony instance
        /// has to be among the registered services, because GetInstance returns null otherwise. It
        /// patches the form, the message view and the WinForm wrapper proxy, resets the cursor
        /// after every command and defers menu editing to the form's Load event.
        /// </summary>
        private void InitMainForm()
        {
            var mainForm = Frame.InnerFrame as Form;
            if (mainForm == null) return;

            var harmony = GetInstance<HarmonyLib.Harmony>();

            MainFormPatch.ApplyPatch(harmony, mainForm);
            MessageViewPatch.ApplyPatch(harmony);
            WinFormWrapperProxyPatch.ApplyPatch(harmony);
            System.Windows.Forms.Integration.WindowsFormsHost.EnableWindowsFormsInterop();

            APEnvironment.CommandManager.CommandExecuted += (sender, args) => { mainForm.Cursor = Cursors.Default; };

            mainForm.Load += MainFormLoad;

            var oemProviders = APEnvironment.OemCustomizationProviders()
                .Select(o => new OemCustomizationWrapper(o));
            // OEM providers that expose a parent control are pointed at this instance's frame.
            foreach (var provider in oemProviders.Where(p => p.HasParentControl))
            {
                provider.ParentControl = Singleton.Frame;
            }
        }

        /// <summary>
        /// Unsubscribes first, so the menus are edited only on the first Load. The work is posted
        /// to the dispatcher so it runs after the Load handlers return. Each top-level ToolStrip's
        /// item collection is processed.
        /// </summary>
        private void MainFormLoad(object? sender, EventArgs e)
        {
#pragma warning disable RS0030 // We are in Presentation Layer
            ((Form)Frame.InnerFrame).Load -= MainFormLoad;
            Dispatcher.CurrentDispatcher.InvokeAsync(() =>
            {
                var toolStrips = ElreVia.Singleton.Frame.MainForm.InnerForm.Controls
                    .OfType<ToolStrip>()
                    .Select(ts => ts.Items);
                foreach (var toolStrip in toolStrips)
                {
                    ProcessMenuItems(toolStrip);
                }
            });
#pragma warning restore RS0030
        }

        /// <summary>
        /// Walks a menu level and its submenus, removing the commands listed in ShouldBeRemoved.
        /// Each level has its own fileMenu/helpMenu, so the project items and the suite menu are
        /// added only at the level where the Open Project and Help Contents entries are found. The
        /// items are copied to an array first so they can be removed inside the loop.
        /// </summary>
        private void ProcessMenuItems(ToolStripItemCollection items)
        {
            ToolStrip? fileMenu = null;
            ToolStripDropDownMenu? helpMenu = null;

            foreach (var item in items.OfType<ToolStripItem>().ToArray())
            {
                if (item is ToolStripMenuItem menuItem)
                {
                    // menu items
                    if (menuItem.Tag is ICommandMenuItem menuCommandItem)
                    {
                        // The parent is recorded before the same item is removed below, so the
                        // File menu is still found even though Open Project itself is removed.
                        if (menuCommandItem.CommandGuid == TypeGuids.Commands.File.OpenProject)
                        {
                            // "File" Menu right before "Projekt oeffnen"
                            fileMenu = menuItem.GetCurrentParent();
                        }
                        if (menuCommandItem.CommandGuid == TypeGuids.Commands.Help.Contents)
                        {
                            helpMenu = menuItem.GetCurrentParent() as ToolStripDropDownMenu;
                        }
                        if (ShouldBeRemoved(menuCommandItem.CommandGuid))
                        {
                            items.Remove(item);
                            continue;
                        }
                    }

                    ProcessMenuItems(menuItem.DropDownItems);

                    // Removes a popup whose submenu became empty after its children were removed.
                    if (menuItem.Tag is IPopupMenuItem && menuItem.DropDownItems.Count == 0)
                    {
                        items.Remove(menuItem);
                    }
                    continue;
                }

                // toolbar items
                if (item.Tag is ICommandToolbarItem toolbarItem && ShouldBeRemoved(toolbarItem.CommandGuid))
                {
                    items.Remove(item);
                }
            }

            AddFileMenuItems(fileMenu);

            if (helpMenu != null)
            {
                // Two commands bound to fixed GUIDs, run from the new menu entries to show and
                // hide the suite window.
                var openSuiteCommand = new CustomCommand(Guid.Parse("{1AEEF23E-1D36-4C7D-95C5-065773586783}"));
                var closeSuiteCommand = new CustomCommand(Guid.Parse("{7445DAF8-DDA1-4783-8C7A-B545CC0C474D}"));

                var menu = new ToolStripMenuItemAlwaysVisible("Zallevia Automation Suite", (_, _) => { });
                menu.DropDownItems.Add(new ToolStripMenuItemAlwaysVisible(Resources.ElreVia_ShowAutomationSuiteWindow, (_, _) =>
                {
                    openSuiteCommand.Execute(null);
                }));
                menu.DropDownItems.Add(new ToolStripMenuItemAlwaysVisible(Resources.ElreVia_HideAutomationSuiteWindow, (_, _) =>
                {
                    closeSuiteCommand.Execute(null);
                }));

                // OwnerItem is the top-level Help entry. Inserting at its index puts the new menu
                // directly before Help on the menu strip.
                var menuToolStrip = helpMenu.OwnerItem;
                var toolStrip = menuToolStrip.GetCurrentParent();
                toolStrip.Items.Insert(toolStrip.Items.IndexOf(menuToolStrip), menu);
            }

            // The first call trims separators at the start, and the second, over the reversed
            // items, trims them at the end. For example [sep, A, sep, B, sep] becomes [A, sep, B].
            RemoveLeadingSeparators(items.OfType<ToolStripItem>().ToArray(), items.Remove);
            RemoveLeadingSeparators(items.OfType<ToolStripItem>().Reverse().ToArray(), items.Remove);
        }

        /// <summary>
        /// Each item is inserted at index 0, so they are added in reverse. The menu ends up reading
        /// New, Open, Save, Save As at the top.
        /// </summary>
        private void AddFileMenuItems(ToolStrip? parentMenu)
        {
            if (parentMenu == null)
            {
                return;
            }

            parentMenu.Items.Insert(0,
                new ToolStripMenuItemAlwaysVisible(
                    Resources.ElreVia_SaveProjectAs,
                    (_, _) => CustomCommands.SaveAsCommand.Execute(null)));
            parentMenu.Items.Insert(0,
                new ToolStripMenuItemAlwaysVisible(Resources.ElreVia_SaveProject,
                    (_, _) => CustomCommands.SaveCommand.Execute(null)));
            parentMenu.Items.Insert(0,
                new ToolStripMenuItemAlwaysVisible(Resources.ElreVia_OpenProject,
                    (_, _) => CustomCommands.OpenProjectCommand.Execute(null)));
            parentMenu.Items.Insert(0,
                new ToolStripMenuItemAlwaysVisible(Resources.ElreVia_NewProject,
                    (_, _) => CustomCommands.NewProjectCommand.Execute(null)));
        }

        /// <summary>
        /// Removes items only until it reaches the first one that is not a separator.
        /// </summary>
        private void RemoveLeadingSeparators(ToolStripItem[] items, Action<ToolStripItem> removeItem)
        {
            foreach (var item in items)
            {
                if (!(item is ToolStripSeparator)) break;
                removeItem(item);
            }
        }

        /// <summary>
        /// The file, customize and start-page commands listed here are removed from menus and
        /// toolbars. Their project file actions are offered again through AddFileMenuItems.
        /// </summary>
        private bool ShouldBeRemoved(Guid id)
        {
            return id == TypeGuids.Commands.File.NewProject ||
                   id == TypeGuids.Commands.File.OpenProject ||
                   id == TypeGuids.Commands.File.CloseProject ||
                   id == TypeGuids.Commands.File.SaveProject ||
                   id == TypeGuids.Commands.File.SaveProjectAs ||
                   id == TypeGuids.Commands.File.ProjectArchive.ExtractArchive ||
                   id == TypeGuids.Commands.File.ProjectArchive.SaveArchive ||
                   id == TypeGuids.Commands.File.RecentProjects ||
                   id == TypeGuids.Commands.File.Exit ||
                   id == TypeGuids.Commands.Tools.Customize ||
                   id == TypeGuids.Commands.View.StartPage;
        }

        /// <summary>
        /// Updates the splash for every job. A job with a null name keeps the previous title.
        /// Progress is reported only when the title changes, with percent 100*current/total, for
        /// example job 3 of 12 gives 25.
        /// </summary>
        private static void CreateSystemInstances(Progress progress)
        {
            string lastJobTitle = null;
            _logger.Info("Creating system instances");

            ComponentManager.Singleton.CreateSystemInstances((name, typeGuid, currentJob, totalJobs) =>
            {
                var jobTitle = lastJobTitle;
                if (name != null)
                {
                    jobTitle = ComponentManager.Singleton.PlugInCache.GetPlugInInformation(name).Title;
                }
                Splasher.SetStatusInfo(ComponentManager.Singleton.ActiveProfileName, jobTitle, currentJob, totalJobs);
                if (jobTitle != lastJobTitle)
                {
                    progress.ReportAction(jobTitle, 100 * currentJob / totalJobs);
                    lastJobTitle = jobTitle;
                }
            });

            _logger.Info("Created system instances");
        }

        /// <summary>
        /// Posts RaiseIdleEvent at ApplicationIdle priority, so it runs only when the dispatcher
        /// has nothing more urgent to do. The pending flag keeps a busy dispatcher from stacking up
        /// one raise per second.
        /// </summary>
        private void OnTick1000()
        {
            if (_idleEventPending)
            {
                return;
            }
            _idleEventPending = true;
            InvokeAsync(RaiseIdleEvent, DispatcherPriority.ApplicationIdle);
        }

        private void RaiseIdleEvent()
        {
            // WaitOne(0) does not block. While the mutex is held elsewhere, possibly by another
            // process, this round is skipped. After shutdown the mutex is null and the idle event
            // is no longer raised.
            if (_idleMutex != null &&  _idleMutex.WaitOne(0))
            {
                try
                {
                    _idle?.Invoke(this, EventArgs.Empty);
                    // Raises the WinForms Application.Idle event as well, for code that listens
                    // there.
                    System.Windows.Forms.Application.RaiseIdle(EventArgs.Empty);
                }
                catch (Exception e)
                {
                    _logger.Error(() => "RaiseIdleEvent(): " + e.Source + " threw an Exception: \"" + e.Message + "\"");
                }
                finally
                {
                    _idleMutex.ReleaseMutex();
                }
            }
            // Cleared whether or not the event was raised, so the next Tick1000 can queue another
            // raise.
            _idleEventPending = false;
        }

        /// <summary>
        /// Runs on the main dispatcher. The timer and idle mutex are always disposed. Under
        /// _syncRoot, the project is closed and the engine shut down only when State is between
        /// InitializingEngine and EngineDisposed, so repeated calls shut down the engine once. The
        /// data service is disposed on every call.
        /// </summary>
        public ControlResult ShutdownEngine()
        {
            return Invoke(() =>
            {
                if (_idleMutex != null)
                {
                    _idleMutex.Dispose();
                    _idleMutex = null;
                }

                _tickTimer.Stop();
                _tickTimer.Dispose();

                lock (_syncRoot)
                {
                    _logger.Info("Shutdown()");
                    // try to close Project and Shutdown CDS only once
                    if (State >= ElreViaState.InitializingEngine && State < ElreViaState.EngineDisposed)
                    {
                        ProjectManager.CloseProject();
                        DoShutdownEngine();
                    }
                    _dataService.Dispose();
                    _logger.Info("Shutdown() finished");
                    return ControlResult.Success;
                }
            });
        }

        /// <summary>
        /// Runs on the calling thread without going through the dispatcher. It only needs _syncRoot
        /// and requires EngineInitialized, and it does not close the project.
        /// </summary>
        public void ForceEngineShutdown()
        {
            lock (_syncRoot)
            {
                // Engine shutdown only once
                if (State >= ElreViaState.EngineInitialized && State < ElreViaState.EngineDisposed)
                {
                    _logger.Info("ForceEngineShutdown()");
                    DoShutdownEngine();
                    _logger.Info("ForceEngineShutdown() finished");
                }
            }
        }

        /// <summary>
        /// Cancels the pending WaitStateAsync calls, each inside its own SafeInvoke so one failing
        /// cancellation does not stop the rest. It then shuts down the engine, logs any error, and
        /// sets State to EngineDisposed through the third delegate.
        /// </summary>
        private void DoShutdownEngine()
        {
            InvokeHelper.SafeInvoke(() =>
            {
                foreach (var cts in _stateWaitCancellationTokenSources)
                {
                    InvokeHelper.SafeInvoke(() => { cts.Cancel(); });
                }
                _stateWaitCancellationTokenSources.Clear();
                APEnvironment.Engine?.Shutdown();
            }, exception =>
            {
                _logger.Error("Error on Engine.Shutdown()", exception);
            }, () => State = ElreViaState.EngineDisposed);
        }

        /// <summary>
        /// Returns at once when State has already reached minState. Otherwise it moves to the main
        /// dispatcher and checks again, because the state may have changed in between. The
        /// comparison depends on the order of the ElreViaState values.
        /// </summary>
        public Task<ElreViaState> WaitStateAsync(ElreViaState minState, CancellationToken ct = default)
        {
            if (State >= minState)
            {
                return Task.FromResult(State);
            }

            return _mainDispatcher.InvokeAsync(() =>
            {
                if (State >= minState)
                {
                    return Task.FromResult(State);
                }

                var tcs = new TaskCompletionSource<ElreViaState>();

                var cts = new CancellationTokenSource();
                _stateWaitCancellationTokenSources.Add(cts);

                // Completes the wait at the first state change that reaches or passes minState.
                void StateChangedEventHandler(object sender, ElreViaState state)
                {
                    if (state >= minState)
                    {
                        tcs.TrySetResult(state);
                    }
                }

                StateChanged += StateChangedEventHandler;

                // Either the caller's token or a shutdown cancellation cancels cts, which cancels
                // the returned task.
                cts.Token.Register(() => tcs.TrySetCanceled());
                var ctRegistration = ct.Register(() => cts.Cancel());

                var stateTask = tcs.Task;
                // Cleanup runs on the dispatcher's synchronization context, so the handler list
                // and the token-source list are changed on the main thread. It runs whether the
                // task completed or was cancelled.
                stateTask.ContinueWith(t =>
                {
                    StateChanged -= StateChangedEventHandler;

                    ctRegistration.Dispose();
                    cts.Dispose();
                    _stateWaitCancellationTokenSources.Remove(cts);
                }, TaskScheduler.FromCurrentSynchronizationContext());

                return stateTask;
            }).Task.Unwrap();
        }

        /// <summary>
        /// Setting the same value raises nothing. A change raises the .NET StateChanged event and
        /// then the ICdsStateService event source, both on the thread that set it.
        /// </summary>
        public ElreViaState State
        {
            get => _state;
            set
            {
                if (value == _state)
                {
                    return;
                }
                _state = value;

                StateChanged?.Invoke(this, _state);
                _stateChangedEventSource.Invoke(this, _state);
            }
        }

        IEventSource<ICdsStateService, ElreViaState> ICdsStateService.StateChanged => _stateChangedEventSource;

        public event EventHandler<ElreViaState> StateChanged;

        public Frame Frame { get; private set; }

        ICdsFrame IElreVia.Frame => Frame;

        public WorkspaceManager WorkspaceManager { get; }

        IWorkspaceManager IElreVia.WorkspaceManager => WorkspaceManager;

        internal ProjectManager ProjectManager { get; }

        ICdsProjectManager IElreVia.ProjectManager => ProjectManager;

        internal OnlineManager OnlineManager { get; }
        
        ICdsOnlineManager IElreVia.OnlineManager => OnlineManager;

        public ICdsDeviceRepository DeviceRepository { get; }

        public ICdsDeviceInstaller DeviceInstaller { get; }

        ICdsCommandManager IElreVia.CommandManager => CommandManager;

        public IEventSource<IElreVia, string> ActionReported => _actionReportedEventSource;

        internal ProgressService ProgressService { get; set; }

        public string LastError { get; private set; }
        #endregion

        public CommandManager CommandManager { get; }

        public IToolDataService DataService => _dataService;

        #region Path functions

        /// <summary>
        /// Builds "&lt;AppName&gt; (&lt;profile&gt;).opt.keyb", made safe for file names, under the
        /// user's application-data folder in an AppName subfolder. For example, app "X" with
        /// profile "P" gives ...\X\X (P).opt.keyb. A null profile means the active profile.
        /// </summary>
        internal static string GetElreViaOptKeybPath(string stProfile = null, string stUser = null, bool createDirectoryIfNotExisting = false)
        {
            if(stProfile == null) // get profile of this instance
            {
                stProfile = ComponentManager.Singleton.ActiveProfileName;
            }

            string appName;
            var optKeyFileName = AppName + " (" + stProfile + ").opt.keyb";
            optKeyFileName = Zallevia.FunctionTool.ElreViaService.DataService.MakeValidFileName(optKeyFileName);
            appName = AppName;

            string appDataFolder = GetApplicationDataFolder(stUser);
            var optKeyPath = Path.Combine(appDataFolder, appName);
            optKeyPath = Path.Combine(optKeyPath, optKeyFileName);

            if(createDirectoryIfNotExisting)
            {
                var directory = Path.GetDirectoryName(optKeyPath);
                if (directory != null && !Directory.Exists(directory)) Directory.CreateDirectory(directory);
            }
            return optKeyPath;
        }

        private static string GetApplicationDataFolder(string stUser)
        {
            // folder 'Application Data' of user
            var appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // if stUser arg is set to another user then we correct the path
            if(stUser != null && stUser != Environment.UserName)
            {
                appDataFolder = appDataFolder.ToUpperInvariant().Replace((@"\" + Environment.UserName + @"\").ToUpperInvariant(), (@"\" + stUser + @"\").ToUpperInvariant());
            }
            return appDataFolder;
        }
        #endregion

        /// <summary>
        /// Gets the '<see cref="IDeviceIdentification"/>' from a ElreVia object.
        /// </summary>
        public static IDeviceIdentification GetDeviceIdentification(int projectHandle, Guid objectGuid)
        {
            // Returns null when the object read from the project is not a device object.
            var obj = APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, objectGuid).Object;
            var deviceObject = obj as IDeviceObject;
            return deviceObject?.DeviceIdentification;
        }

        /// <summary>
        /// Gets the '<see cref="IDeviceInfo"/>' from a ElreVia object.
        /// </summary>
        public static IDeviceInfo GetDeviceInfo(int projectHandle, Guid objectGuid)
        {
            var obj = APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, objectGuid).Object;
            var deviceObject = obj as IDeviceObject;
            return deviceObject?.DeviceInfo;
        }

        public ArchiveService ArchiveService { get; }

        public PackageEngine PackageEngine { get; }

        public bool DeviceManipulationInTopologyEditor { get; set; }

        /// <summary>
        /// Returns the first registered instance of T in list order and caches it by type. A miss
        /// is not cached, so an instance added later, such as the Frame from InitEngine, can still
        /// be found. A hit is final even if a better match is added afterwards.
        /// </summary>
        public T GetInstance<T>()
        {
            lock (_syncRoot)
            {
                if (_resolvedInstances.TryGetValue(typeof(T), out var service))
                {
                    return (T)service;
                }

                service = _instances.OfType<T>().FirstOrDefault();
                if (service != null)
                {
                    _resolvedInstances.Add(typeof(T), service);
                }

                return service == null ? default : (T)service;
            }
        }

        #region Invoke
        /// <summary>
        /// On the UI thread the action runs inline, without the ThreadLock. On the sync thread,
        /// queuing through _syncTaskRunner would wait on the same single thread, so it goes
        /// straight to the dispatcher. Any other thread queues through InvokeAsync and blocks until
        /// the action completes.
        /// </summary>
        public void Invoke(Action action, DispatcherPriority priority = DispatcherPriority.Normal, CancellationToken cancellationToken = default)
        {
            if (CheckUIAccess())
            {
                action();
                return;
            }

            if (CheckSyncAccess())
            {
                _mainDispatcher.Invoke(action, priority, cancellationToken);
            }
            else
            {
                InvokeAsync(action, priority, cancellationToken).Wait(cancellationToken);
            }
        }

        public T Invoke<T>(Func<T> function, DispatcherPriority priority = DispatcherPriority.Normal, CancellationToken cancellationToken = default)
        {
            // A Task-returning function is rejected because only the task would be returned, not
            // its awaited result.
            if (typeof(Task).IsAssignableFrom(typeof(T)))
            {
                throw new InvalidOperationException("Invoke(Func<T>): Unable to invoke function returning a task, please use Invoke(Func<Task>) instead !!");
            }

            if (CheckUIAccess())
            {
                return function();
            }

            if (CheckSyncAccess())
            {
                return _mainDispatcher.Invoke(function, priority, cancellationToken);
            }

            return InvokeAsync(function, priority, cancellationToken).Result;
        }

        public Task InvokeAsync(Action action, DispatcherPriority priority = DispatcherPriority.Normal, CancellationToken cancellationToken = default)
        {
            // The runner's step on the sync thread posts the work to the dispatcher and returns
            // the dispatcher task. The action runs on the UI thread inside _mutex.Run, and calls
            // from any thread reach the dispatcher in the order they were queued.
            return _syncTaskRunner.Run(() => _mainDispatcher.InvokeAsync(() => _mutex.Run(action, cancellationToken), priority, cancellationToken).Task, cancellationToken);
        }

        public Task<T> InvokeAsync<T>(Func<T> function, DispatcherPriority priority = DispatcherPriority.Normal, CancellationToken cancellationToken = default)
        {
            if (typeof(Task).IsAssignableFrom(typeof(T)))
            {
                throw new InvalidOperationException("InvokeAsync(Func<T>): Unable to invoke function returning a task, please use InvokeAsync(Func<Task>) instead !!");
            }

            return _syncTaskRunner.Run(() => _mainDispatcher.InvokeAsync(() => _mutex.Run(function, cancellationToken), priority, cancellationToken).Task, cancellationToken);
        }

        public Task<T> InvokeAsync<T>(Func<Task<T>> asyncFunction, DispatcherPriority priority = DispatcherPriority.Normal, CancellationToken cancellationToken = default)
        {
            // Unwrap makes the returned task finish when the async function finishes, not when it
            // was started on the dispatcher.
            return _syncTaskRunner.Run(() => _mainDispatcher.InvokeAsync(() => _mutex.RunAsync(asyncFunction, cancellationToken), priority, cancellationToken).Task.Unwrap(), cancellationToken);
        }

        public Task InvokeAsync(Func<Task> asyncFunction, DispatcherPriority priority = DispatcherPriority.Normal, CancellationToken cancellationToken = default)
        {
            return _syncTaskRunner.Run(() => _mainDispatcher.InvokeAsync(() => _mutex.RunAsync(asyncFunction, cancellationToken), priority, cancellationToken).Task.Unwrap(), cancellationToken);
        }

        /// <summary>
        /// Only the UI thread runs inline. A call from the sync thread is still queued.
        /// </summary>
        public Task InvokeAsyncIfRequired(Action action, DispatcherPriority priority = DispatcherPriority.Normal, CancellationToken cancellationToken = default)
        {
            if (InvokeRequired)
            {
                return InvokeAsync(action, priority, cancellationToken);
            }

            action();
            return Task.CompletedTask;
        }

        public Task<T> InvokeAsyncIfRequired<T>(Func<T> function, DispatcherPriority priority = DispatcherPriority.Normal, CancellationToken cancellationToken = default)
        {
            return !InvokeRequired ? Task.FromResult(function()) : InvokeAsync<T>(function, priority, cancellationToken);
        }
        #endregion

        #region InvokeBackground
        /// <summary>
        /// Here "background" means the sync thread. The action runs inline on the UI or sync
        /// thread. Otherwise it runs on the sync thread under the ThreadLock, and the caller blocks
        /// until it completes.
        /// </summary>
        public void InvokeBackground(Action action, CancellationToken cancellationToken = default)
        {
            if (CheckAccess())
            {
                action();
            }
            else
            {
                _syncTaskRunner.Run(() => _mutex.Run(action, cancellationToken), cancellationToken).Wait(cancellationToken);
            }
        }

        public T InvokeBackground<T>(Func<T> function, CancellationToken cancellationToken = default)
        {
            return CheckAccess()
                ? function()
                : _syncTaskRunner.Run(() => _mutex.Run(function, cancellationToken), cancellationToken).Result;
        }

        /// <summary>
        /// The async forms always queue on the sync thread, even when the caller is already on the
        /// UI or sync thread.
        /// </summary>
        public Task<T> InvokeBackgroundAsync<T>(Func<T> function, CancellationToken cancellationToken = default)
        {
            return _syncTaskRunner.Run(() => _mutex.RunAsync(function, cancellationToken), cancellationToken);
        }

        public Task InvokeBackgroundAsync(Action action, CancellationToken cancellationToken = default)
        {
            return _syncTaskRunner.Run(() => _mutex.RunAsync(action, cancellationToken), cancellationToken);
        }

        #endregion

        /// <summary>
        /// True on every thread except the main dispatcher thread, including the sync thread.
        /// </summary>
        public bool InvokeRequired => !CheckUIAccess();
    }
}
