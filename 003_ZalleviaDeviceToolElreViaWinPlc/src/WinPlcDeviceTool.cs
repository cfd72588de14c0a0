/*
 * Connects one PLC component in the host to a device object in the backend service held by
 * `_elrevia`. `InitializeAsync` collects host services, the main engineering component, its
 * product and its first connector. If the host offers the backend, it then waits for the backend
 * to initialize and, when no device id is stored, adds a PLC node with a master on that connector.
 * The id lives in `_plcDeviceObjectId` and is mirrored into the component's parameters by the
 * `PlcDeviceObjectId` setter, which is where `InitializeAsync` reads it back from. `ActivateAsync`
 * opens the backend window on that device, `Copy` and `Paste` serve `WinPlcToolDataService`, and
 * name changes are forwarded to the node. `InitializeAsync` must run before the other members
 * because it sets `Component`, `_host` and the parameter sets they use.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Command;
using Zallevia.ElreVia.Contract.View;
using Zallevia.ComponentData.Contract;
using Zallevia.ComponentData.Json;
using Zallevia.Common.Contract;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.Properties;
using Zallevia.SuiteUI.Contract.Dialog;
using Zallevia.SuiteUI.PlugInSide.Dialog;
using Zallevia.Tool.Contract;
using Zallevia.Tool.ToolToToolContractAgreements;
using Zallevia.ToolData.Contract;
using Zallevia.ToolSuite.SDK;
using Zallevia.ToolSuite.SDK.Data;
using Zallevia.ToolSuite.SDK.Threading;

namespace Zallevia.DeviceTool.ElreVia.WinPlc
{
    public class WinPlcDeviceTool : ITool, IToolActivationService
    {
        // Service implementations
        private readonly IToolDataService _toolDataSerice;

        // ElreVia Features, to be taken into account to implement in business logic
        private readonly IGenericElreVia _elrevia;
        // For convenience
        private readonly Lazy<IGenericElreVia> _lazyElrevia;
        private readonly ICdsProjectManager _projectManager;
        private readonly ICdsCommandManager _commandManager;
        private readonly FieldbusManager _fieldbusManager;
        /// <summary>
        /// Not readonly: `InitializeAsync` creates it only after the backend check passes, and
        /// `ActivateAsync` recreates it after a late device add. It stays null when initialization
        /// returns early, hence the `?.` in `Dispose`.
        /// </summary>
        private FieldbusConnectionManager _fieldbusConnectionManager;
        // The host for this class, through which interaction with Host is facilitated
        private IHost _host;
        // Host will provide all the services below.
        private IHostDialogService _dialogService;

        private IEngineeringProduct _mainEp;
        private IParameterSet _mainEpParameters;

        private IEngineeringComponent _mainEc;
        private IParameterSet _mainEcParameters;
        private IConnector _ecMasterConnector;

        /// <summary>
        /// `Guid.Empty` means no backend device is linked. `InitializeAsync` loads this field
        /// directly, so for a loaded id the setter's parameter write and command disabling do not
        /// run.
        /// </summary>
        private Guid _plcDeviceObjectId;
        private string _plcDeviceIdentificationString;
        private bool _onceActivated;
        private IComponentDataService2 _componentDataService;

        /// <summary>
        /// Resolves the backend singleton and its project and command managers at once, so
        /// construction depends on that singleton; host-bound state is filled later by
        /// `InitializeAsync`.
        /// </summary>
        public WinPlcDeviceTool()
        {
            _elrevia = Zallevia.FunctionTool.ElreViaService.ElreVia.Singleton;
            _lazyElrevia = new Lazy<IGenericElreVia>(() => _elrevia);

            _projectManager = _elrevia.GetInstance<ICdsProjectManager>();
            _commandManager = _elrevia.GetInstance<ICdsCommandManager>();

            _toolDataSerice = new WinPlcToolDataService(this);

            _fieldbusManager = new FieldbusManager(new Lazy<IGenericElreVia>(() => _elrevia));
        }
        
        // Properties
        public IComponent Component { get; private set; }
        /// <summary>
        /// Ignores an unchanged value. Otherwise it stores the id in the main engineering
        /// component's parameters, which requires `InitializeAsync`, and for a non-empty id
        /// disables Delete and Cut on that object. Setting `Guid.Empty` re-enables nothing.
        /// </summary>
        public Guid PlcDeviceObjectId {
            get => _plcDeviceObjectId;
            set {
                if (value == _plcDeviceObjectId) return;
                _plcDeviceObjectId = value;
                _mainEcParameters.SetValue(ParameterName.ElreviaDeviceObjectId, _plcDeviceObjectId);

                if (_plcDeviceObjectId != Guid.Empty)
                    _commandManager.DisableObjectCommands(_plcDeviceObjectId, new[]
                    {
                        TypeGuids.Commands.Edit.Delete,
                        TypeGuids.Commands.Edit.Cut
                    });
            }
        }

        /// <summary>
        /// Looks up the graph's network connectors at the master connector's endpoint (component,
        /// engineering component and connector ids). `CopyPlc` then builds the buffer from the
        /// component and those connectors; a null result becomes an empty copy in
        /// `WinPlcToolDataService`.
        /// </summary>
        public IBuffer Copy()
        {
            var c2cConnectors = ((IComponentGraph2)_componentDataService.ComponentGraph).GetNetworkConnectors(
                new EndpointRef(_ecMasterConnector.Component.Id, _ecMasterConnector.EngineeringComponent.Id, _ecMasterConnector.Id)).ToArray();
            return _fieldbusManager.CopyPlc(Component, c2cConnectors);
        }
        public void Paste(IBuffer data)
        {
            var result = _fieldbusManager.PastePlc(Component, data);
            // On errors the previous id is kept, so a failed paste leaves the existing link
            // unchanged.
            if (!result.HasErrors)
                PlcDeviceObjectId = result.Value.ObjectGuid;
        }

        public async Task InitializeAsync(IHost host)
        {
            _host = host;
            _dialogService = await GetHostServiceAsync<IHostDialogService>();

            _componentDataService = await GetHostServiceAsync<IComponentDataService2>();
            Component = _componentDataService.Component;
            Component.PropertyChanged.AddHandler(OnComponentPropertyChanged);

            _mainEc = Component.MainEngineeringComponent;
            _mainEcParameters = _mainEc.ParameterSet;

            // Only the first connector is used as the master connector for adding, copying and
            // connections.
            _ecMasterConnector = _mainEc.Connectors.Items.FirstOrDefault();
            _ecMasterConnector.ParameterSet.RemoveParameters(ParameterName.ElreviaSerializedDeviceObject);

            _mainEp = _mainEc.Product;
            _mainEpParameters = _mainEp.ParameterSet;

            _plcDeviceObjectId = _mainEcParameters.GetValue<Guid>(ParameterName.ElreviaDeviceObjectId);

            // Returns before the try when the host lists no `IElreVia` service. No device is added
            // and no connection manager is built, and since the finally is never reached,
            // Activated is not raised.
            if (await IsElreviaDisabledAsync()) return;

            ProgressDialog progress = null;
            // Copies backend action messages into the progress dialog once one exists; the handler
            // is removed in the finally.
            void OnActionReported(object sender, string message)
            {
                if (progress != null)
                    progress.Message = message;
            }
            _elrevia.ActionReported.AddHandler(OnActionReported);
            // Stays null unless a dialog was shown, which is what the finally tests.
            Stopwatch stp = null;

            try
            {
                if (_elrevia.State < ElreViaState.Initialized)
                {
                    // Wait progress for the cases where ElreVia is opened for the first time.
                    await UpdateProgressAsync(ref progress, ref stp, Resources.ElreVia_Initializing, string.Empty);
                    await Zallevia.FunctionTool.ElreViaService.ElreVia.Singleton.WaitStateAsync(ElreViaState.Initialized);
                }

                _plcDeviceIdentificationString = _mainEpParameters.GetValue<string>(ParameterName.ElreviaDeviceIdentification);

                // Add new device object for unrecognized items
                if (PlcDeviceObjectId == Guid.Empty)
                {
                    await UpdateProgressAsync(ref progress, ref stp, string.Format(Resources.ElreVia_AddingDevice, _mainEp.OrderCode), string.Empty);
                    TryAddPlcDevice();
                }

                _fieldbusConnectionManager = new FieldbusConnectionManager(_componentDataService, _lazyElrevia, _fieldbusManager, _ecMasterConnector);
            }
            finally
            {
                _elrevia.ActionReported.RemoveHandler(OnActionReported);
                if (stp != null)
                {
                    // Keeps a shown dialog up for at least two seconds: after 500 ms elapsed it
                    // waits 1500 ms more, and after 2500 ms it waits not at all.
                    var remainingTimeMs = 2000 - (int)stp.ElapsedMilliseconds;
                    if (remainingTimeMs > 0)
                        await Task.Delay(remainingTimeMs);
                    await progress.FireCompletedAsync();
                }
                // Raised even when the try throws; the exception still propagates afterwards.
                StateChanged?.Invoke(this, new ToolStateEventArgs { State = ToolState.Activated });
            }
        }
        /// <summary>
        /// Parses the stored identification string, adds the PLC node, then adds a master on the
        /// master connector. If the master fails, the new node is removed so no half-built device
        /// stays. It returns false on either failure and sets `PlcDeviceObjectId` only on success.
        /// </summary>
        private bool TryAddPlcDevice()
        {
            var deviceIdentification = DeviceIdentificationFactory.Parse(_plcDeviceIdentificationString);
            var resultPlc = _fieldbusManager.AddPlc(Component, deviceIdentification);
            if (resultPlc.HasErrors) return false;

            var nodePlc = resultPlc.Value;
            var resultMaster = _fieldbusManager.AddMaster(nodePlc.ObjectGuid, _ecMasterConnector);
            if (resultMaster.HasErrors)
            {
                _projectManager.ProjectStructure.RemoveNodes(nodePlc.ObjectGuid);
                return false;
            }

            PlcDeviceObjectId = nodePlc.ObjectGuid;
            return !resultMaster.HasErrors;
        }
        /// <summary>
        /// The first call creates the dialog, starts the stopwatch and returns the host's show
        /// task. Later calls replace only non-null caption or message and finish at once. The ref
        /// parameters assign the caller's locals.
        /// </summary>
        private Task UpdateProgressAsync(ref ProgressDialog progress, ref Stopwatch stp, string caption, string message)
        {
            if (progress == null)
            {
                progress = new ProgressDialog
                {
                    Caption = caption,
                    Message = message
                };
                stp = Stopwatch.StartNew();
                return _dialogService.ShowProgressDialogAsync(progress);
            }

            if (caption != null) progress.Caption = caption;
            if (message != null) progress.Message = message;

            return Task.CompletedTask;
        }
        /// <summary>
        /// Handles only "Name". The rename is queued on the backend dispatcher without waiting, so
        /// the id is checked again inside in case `Dispose` cleared it meanwhile. Errors go to
        /// `ApplyExceptionHandler`.
        /// </summary>
        private void OnComponentPropertyChanged(object sender, string e)
        {
            if (e != "Name") return;
            if (PlcDeviceObjectId == Guid.Empty) return;
            Zallevia.FunctionTool.ElreViaService.ElreVia.Singleton.InvokeAsync(() =>
            {
                if (PlcDeviceObjectId == Guid.Empty) return;
                var name = _elrevia.GetInstance<NameHelper>().BuildValidDeviceName(Component.Name.DefaultValue);
                _projectManager.ProjectStructure.Rename(PlcDeviceObjectId, name, true);
            }, DispatcherPriority.Normal, CancellationToken.None).ApplyExceptionHandler();
        }

        public Task StartAsync()
        {
            // Note:    We had to add this State in order for Host to be able to read the download information of the tool.
            StateChanged?.Invoke(this, new ToolStateEventArgs { State = ToolState.Running });
            return Task.CompletedTask;
        }
        public Task StopAsync()
        {
            StateChanged?.Invoke(this, new ToolStateEventArgs { State = ToolState.Stopped });
            return Task.CompletedTask;
        }
        /// <summary>
        /// Checks run in order with `IsAssignableFrom`, so base types also match. For example,
        /// `GetServiceAsync&lt;object&gt;()` yields `_toolDataSerice` because the first test
        /// already passes. Unmatched types get default.
        /// </summary>
        public Task<TService> GetServiceAsync<TService>()
        {
            if (typeof(TService).IsAssignableFrom(typeof(IToolDataService)))
                return Task.FromResult((TService) _toolDataSerice);
            if (typeof(TService).IsAssignableFrom(typeof(IToolActivationService)))
                return Task.FromResult((TService) (object) this);
            return Task.FromResult(default(TService));
        }

        /// <summary>
        /// Yields the first registered service of that type, or null when the host lists none.
        /// </summary>
        private async Task<TService> GetHostServiceAsync<TService>() where TService : class =>
            (await _host.GetServicesAsync<TService>()).FirstOrDefault()?.Service;

        public event EventHandler<ToolStateEventArgs> StateChanged;

        /// <summary>
        /// Deletes the backend device node along with the tool, and the setter writes `Guid.Empty`
        /// into the parameters. `Component` is used without a null check, so `InitializeAsync` must
        /// have run.
        /// </summary>
        public void Dispose()
        {
            _fieldbusConnectionManager?.Dispose();
            _fieldbusManager.Dispose();
            Component.PropertyChanged.RemoveHandler(OnComponentPropertyChanged);
            if (PlcDeviceObjectId != Guid.Empty)
            {
                _projectManager.ProjectStructure.RemoveNodes(PlcDeviceObjectId);
                PlcDeviceObjectId = Guid.Empty;
            }
            StateChanged?.Invoke(this, new ToolStateEventArgs { State = ToolState.Deinitialized });
        }

        private async Task<bool> IsElreviaDisabledAsync() => (await _host.GetServicesAsync<IElreVia>()).Safe().FirstOrDefault() == null;

        /// <summary>
        /// Informs the user and stops when the backend is missing. With no linked device it retries
        /// `TryAddPlcDevice` and rebuilds the connection manager for the new node. It then shows,
        /// raises and activates the backend main form and opens its devices view on the device.
        /// </summary>
        public async Task ActivateAsync(IProgress<(string state, string progress)> progress, CancellationToken ct)
        {
            if(await IsElreviaDisabledAsync())
            {
                await _dialogService.ShowMessageDialogAsync(Resources.ElreVia_ELREVIAFunctionalityIsNotAvailable, "ELREVIA", DialogIcon.Information, DialogButtons.Ok);
                return;
            }

            if(PlcDeviceObjectId == Guid.Empty) // RemoteConfigure
            {
                if (!TryAddPlcDevice())
                {
                    await _dialogService.ShowMessageDialogAsync(string.Format(Resources.ElreVia_DeviceIsNotInstalled, _plcDeviceIdentificationString), Resources.ElreVia_DeviceNotFound, DialogIcon.Warning, DialogButtons.Ok);
                    return;
                }
                _fieldbusConnectionManager?.Dispose();
                _fieldbusConnectionManager = new FieldbusConnectionManager(_componentDataService, _lazyElrevia, _fieldbusManager, _ecMasterConnector);
            }

            if (!_onceActivated)
                progress.Report((Resources.ElreVia_Preparing, string.Empty));

            ICdsMainForm mainForm = _elrevia.GetInstance<ICdsFrame3>().MainForm;
            await mainForm.ShowAsync();
            await mainForm.BringToFrontAsync();
            await mainForm.ActivateAsync();
            await mainForm.OpenDevicesViewAsync(PlcDeviceObjectId);
            _onceActivated = true;
        }
    }
}
