/*
 * Tracks the ELREVIA side of one generic device component: its own workspace, the project object
 * id read from the EtherCAT slave connector, whether the device description is installed, and the
 * device's online state. The constructor creates and activates the workspace, subscribes to
 * description install or uninstall, hooks the online manager, and then reads the object id. That
 * order matters because RefreshDeviceObjectId uses both the workspace and the online manager. When
 * the object id changes, pending import components become child devices under it, the root object
 * and command sets are updated, and the component name is kept in sync with the ELREVIA node.
 * Dispose undoes the subscriptions and destroys the workspace.
 */
using System;
using System.Linq;
using log4net;
using log4net.Repository.Hierarchy;
using Zallevia.EngineeringTool.GenericElreviaDevice.ServiceProviders;
using Zallevia.ElreVia.Contract;
using TypeGuids = Zallevia.FunctionTool.ElreViaService.TypeGuids;
using Zallevia.ElreVia.Contract.View;
using Zallevia.EngineeringTool.GenericElreviaDevice.UI.Elrevia;
using Zallevia.ComponentData.Contract;
using Zallevia.Common.Contract;
using Zallevia.Tool.ToolToToolContractAgreements.EtherCat;
using System.Text.RegularExpressions;

namespace Zallevia.EngineeringTool.GenericElreviaDevice.GenericElreviaDeviceServices
{
    /// <summary>
    /// This is the interface to the actual ELREVIA status data.
    /// It handles Events from the ELREVIA API.
    /// </summary>

    public class ElreviaStatus : IDisposable
    {
        private readonly ServiceProvider _serviceProvider;
        private readonly ILog _log;
        /// <summary>
        /// Set only by InitializeDeviceObjectId from the matching EtherCAT connector and left null
        /// otherwise; RefreshDeviceObjectId and Dispose both check it for null.
        /// </summary>
        private IParameterSet _slaveConnectorParameterSet;
        /// <summary>
        /// Connection type that, together with the EtherCat role, picks the slave input connector
        /// in InitializeDeviceObjectId.
        /// </summary>
        public static readonly Guid EtherCatConnectionGuid = new Guid("{758AC86D-ADDA-4670-8240-64A0D7F300C6}");
        /// <summary>
        /// Parameter that must exist on the main engineering component; its value selects the
        /// device kind, and only the value below is accepted.
        /// </summary>
        public static readonly string GenericElreviaDeviceTypeParameterName = "GenericElreviaDeviceType";
        public static readonly string GenericElreviaEhterCatSlaveParameterValue = "GenericElreviaEtherCatSlave";

        /// <summary>
        /// Creates a new ElreviaStatus Object
        /// </summary>
        /// <param name="serviceProvider">ServiceProvider</param>
        public ElreviaStatus(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _log = LogManager.GetLogger(typeof(ElreviaStatus));

            //Initializes the Workspace for this Service
            Guid instanceId = Guid.NewGuid();
            // The workspace is created with a fresh id, and the id is then read back from
            // InstanceGuid, so activation uses the id the workspace actually reports.
            Workspace = _serviceProvider.HostServices.ElreVia.WorkspaceManager.CreateWorkspace(instanceId);
            instanceId = Workspace.InstanceGuid;
            _serviceProvider.HostServices.ElreVia.WorkspaceManager.ActivateWorkspace(instanceId);

            // Subscribes to exactly one of install or uninstall, depending on the current
            // repository content.
            CheckIfElreviaDeviceIdIsInstalled();

            // Must run before InitializeDeviceObjectId, because a non-empty object id makes
            // RefreshDeviceObjectId call _onlineManager.GetDeviceConnectionStatus.
            CheckOnlineManagerInitialized();

            // Throws NotSupportedException for anything other than an EtherCAT slave with a
            // matching input connector, which aborts construction.
            InitializeDeviceObjectId();

            //Initial Sync because the DeviceObjectId is not Changed event if the Name is Changed First.
            ElreviaStatus_DeviceObjectIdChanged(null, new EventArgs());
            // Subscribed only after initialization, so the DeviceObjectIdChanged raised inside
            // InitializeDeviceObjectId does not reach this handler; the explicit call above covers
            // that first state.
            DeviceObjectIdChanged += new EventHandler(ElreviaStatus_DeviceObjectIdChanged);
        }

        /// <summary>
        /// This Event is raised if there is an install or uninstall with the DeviceDescription.
        /// </summary>
        public event EventHandler DeviceDescriptionStatusChanged;
        /// <summary>
        /// Checks if the Device Description is already installed in Elrevia and registers the Events accordingly
        /// </summary>
        private void CheckIfElreviaDeviceIdIsInstalled()
        {
            // When the host supplies no repository events object, no install or uninstall tracking
            // takes place and DeviceDescriptionStatusChanged is never raised.
            var cdsDeviceRepositoryEvents = _serviceProvider.HostServices.GenericElreVia.GetInstance<ICdsDeviceRepositoryEvents>();
            if (cdsDeviceRepositoryEvents == null) return;

            // Exactly one of the two handlers is attached here, and each handler swaps to the
            // other one when its event matches this device.
            if (IsDeviceDescriptionInElrevia())
                EventHelper.AddHandler(cdsDeviceRepositoryEvents.DescriptionUninstalled, DescriptionUninstalledEventHandler);
            else
                EventHelper.AddHandler(cdsDeviceRepositoryEvents.DescriptionInstalled, DescriptionInstalledEventHandler);
        }

        /// <summary>
        /// Gets Called if the DeviceDescription in Elrevia is Uninstalled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DescriptionUninstalledEventHandler(object sender, ICdsDeviceRepositoryEventArgs e)
        {
            // Builds the same "Type;Id;Version" key used by IsDeviceDescriptionInElrevia, for
            // example type 5, id "A1" and version "2.0" give "5;A1;2.0".
            var deviceId = string.Join(";", e.DeviceIdentification.Type, e.DeviceIdentification.Id, e.DeviceIdentification.Version);
            // Ordinal comparison; while ElreviaDeviceIdentification is null nothing ever matches,
            // because the joined key is never null.
            if (string.Equals(deviceId, ElreviaDeviceIdentification))
            {
                var cdsDeviceRepositoryEvents = _serviceProvider.HostServices.GenericElreVia.GetInstance<ICdsDeviceRepositoryEvents>();
                // Swaps the subscription so the next relevant event for this device is an install.
                EventHelper.RemoveHandler(cdsDeviceRepositoryEvents.DescriptionUninstalled, DescriptionUninstalledEventHandler);
                EventHelper.AddHandler(cdsDeviceRepositoryEvents.DescriptionInstalled, DescriptionInstalledEventHandler);

                // raise the event
                DeviceDescriptionStatusChanged?.BeginInvoke(this, new EventArgs(), null, null);
            }
        }

        /// <summary>
        /// Gets Called if the DebieDescription in Elrevia is installed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DescriptionInstalledEventHandler(object sender, ICdsDeviceRepositoryEventArgs e)
        {
            var deviceId = string.Join(";", e.DeviceIdentification.Type, e.DeviceIdentification.Id, e.DeviceIdentification.Version);
            if (string.Equals(deviceId, ElreviaDeviceIdentification))
            {
                var cdsDeviceRepositoryEvents = _serviceProvider.HostServices.GenericElreVia.GetInstance<ICdsDeviceRepositoryEvents>();
                // Swaps the subscription so the next relevant event for this device is an
                // uninstall.
                EventHelper.AddHandler(cdsDeviceRepositoryEvents.DescriptionUninstalled, DescriptionUninstalledEventHandler);
                EventHelper.RemoveHandler(cdsDeviceRepositoryEvents.DescriptionInstalled, DescriptionInstalledEventHandler);

                // raise the event
                DeviceDescriptionStatusChanged?.BeginInvoke(this, new EventArgs(), null, null);
            }
        }

        /// <summary>
        /// Returns the ElreviaDeviceIdentification
        /// </summary>
        public string ElreviaDeviceIdentification
        {
            get
            {
                // Lazy lookup; if no connector or parameter is found the field stays null, and the
                // lookup is retried on every later access.
                if (_elreviaDeviceIdentification == null) SetElreviaDeviceIdentification();

                return _elreviaDeviceIdentification;
            }
        }


        /// <summary>
        /// Cached "Type;Id;Version" key; null means it has not been found yet.
        /// </summary>
        private string _elreviaDeviceIdentification = null;

        /// <summary>
        /// Trys to find the ElreviaDeviceIdentification
        /// </summary>
        private void SetElreviaDeviceIdentification()
        {
            // Takes the first connector with the EtherCat role; any further EtherCAT connectors
            // are ignored.
            var slaveConnector = _serviceProvider.HostServices.HostComponentDataService.Component.MainEngineeringComponent.Connectors.GetConnectors(string.Empty, ConnectorRole.EtherCat, null).FirstOrDefault();

            if (slaveConnector == null)
                return;
            // The cache is filled only when the parameter exists, so a connector without it leaves
            // the identification null.
            if (slaveConnector.ParameterSet.ContainsParameter(EtherCatSlaveInConnectorParameters.ElreviaEtherCatSlaveDeviceIdentificationParameter))
                _elreviaDeviceIdentification = slaveConnector.ParameterSet.GetValue<string>(EtherCatSlaveInConnectorParameters.ElreviaEtherCatSlaveDeviceIdentificationParameter);

        }

        /// <summary>
        /// Handles the DeviceObjectIdChange event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ElreviaStatus_DeviceObjectIdChanged(object sender, EventArgs e)
        {
            // Guid.Empty means the device is not in an ELREVIA project, so name syncing is
            // switched off.
            if (DeviceObjectId.Equals(Guid.Empty))
            {
                var eventSource = _serviceProvider.HostServices.HostComponentDataService.Component.PropertyChanged;
                // The handler is removed only when the component exposes a PropertyChanged event
                // source.
                if (eventSource == null) return;
                EventHelper.RemoveHandler(eventSource, OnComponentPropertyChanged);
            }
            else
            {
                // Syncs once immediately, then again on every later change of the component's Name
                // property.
                SyncronizeNameWithElrevia();
                EventHelper.AddHandler(_serviceProvider.HostServices.HostComponentDataService.Component.PropertyChanged, OnComponentPropertyChanged);
            }
        }

        /// <summary>
        /// Checks if the Description is already in the Elrevia Devicelist
        /// </summary>
        /// <returns></returns>
        public bool IsDeviceDescriptionInElrevia()
        {
            // Collects the keys of all devices in the repository in the same "Type;Id;Version"
            // form built by the install handlers; Reverse and Distinct do not change the Contains
            // result below.
            string[] udids =_serviceProvider.HostServices.ElreVia.DeviceRepository
                    .GetAllDevices(true, 65)
                    .Reverse()
                    .Select(item => string.Join(";", item.DeviceIdentification.Type, item.DeviceIdentification.Id, item.DeviceIdentification.Version))
                    .Distinct()
                    .ToArray();

            // Returns false while ElreviaDeviceIdentification is null, because no collected key is
            // null.
            return udids.Contains(ElreviaDeviceIdentification);
        }

        /// <summary>
        /// Trys to sync the Name form the Component with the Elrevia Name
        /// </summary>
        private void OnComponentPropertyChanged(object sender, string e)
        {
            // Only the "Name" property triggers a sync; every other property change is ignored.
            if (e == "Name")
                SyncronizeNameWithElrevia();
        }

        /// <summary>
        /// Gets called to sync the Name form the Component with the Elrevia Name
        /// </summary>
        private void SyncronizeNameWithElrevia()
        {
            try
            {
                var Node = _serviceProvider.HostServices.ElreVia.ProjectManager.ProjectStructure.FindNode(DeviceObjectId, true);
                // Uses the component name's DefaultValue, sanitized, as the target ELREVIA node
                // name.
                var DeviceName = GetValidDeviceName(_serviceProvider.HostServices.HostComponentDataService.Component.Name.DefaultValue);
                RenameElreviaNode(Node, DeviceName);
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown, so it reaches the caller, which is either
                // the constructor's initial sync or the component's PropertyChanged raiser.
                _log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Get a valid and sanitized name for a ElreVia device.
        /// </summary>
        /// <param name="originalName">The desired device name.</param>
        /// <returns>A valid and sanitized device name.</returns>
        private string GetValidDeviceName(string originalName)
        {
            // A null name is treated as empty, so the fallback below returns an empty string for
            // it.
            if (originalName == null) originalName = "";

            // The host's name helper, when available, decides what a valid device name is.
            var cdsNameHelper = _serviceProvider.HostServices.GenericElreVia.GetInstance<ICdsNameHelper>();
            // Fallback worked example: "3 Axis-Drive!" has its leading "3 " replaced to give
            // "_Axis-Drive!", then "-" and "!" are replaced to give "_Axis_Drive_", and trimming
            // gives "Axis_Drive"; a name made only of invalid characters becomes empty.
            if (cdsNameHelper != null)
            {
                return cdsNameHelper.BuildValidDeviceName(originalName);
            }
            // alternative solution if "ElreviaInterface.dll" is not up to date
            else
            {
                // Start with a letter or underscore (position 0).
                var validName = Regex.Replace(originalName, @"^[^a-zA-Z_]+", InvalidCharReplacement);
                // All chars (position >0) must be one of [a-zA-Z0-9_].
                validName = Regex.Replace(validName, @"[^a-zA-Z0-9_]+", InvalidCharReplacement);
                // Don't start or end with "_"
                return validName.Trim(InvalidCharReplacement.ToCharArray());
            }
        }

        /// <summary>
        /// The Actuall Sync of Name and Elrevianame
        /// </summary>
        /// <param name="node"></param>
        /// <param name="name"></param>
        private void RenameElreviaNode(ICdsPSNode node, string name)
        {
            // Skips the rename when the node already carries the name, which avoids a call on
            // every sync.
            if (node.Name == name)
                return;
            var success = _serviceProvider.HostServices.ElreVia.ProjectManager.ProjectStructure.Rename(node.ObjectGuid, name, true);
            if (success)
                _log.Debug("Renamed " + name);
            else
            {
                // A failed rename is logged and thrown, so SyncronizeNameWithElrevia logs it a
                // second time and rethrows it.
                _log.Error("Failed to rename " + name);
                throw new Exception("Rename to " + name + " failed");
            }
        }
        /// <summary>
        /// Returns the Roow Object of the Workspace
        /// </summary>
        public IWorkspace Workspace { get; private set; }

        /// <summary>
        /// Returns true if the DeviceId is set therefor the elrevia Object is in the Project
        /// </summary>
        public bool IsInElreviaProject => DeviceObjectId != Guid.Empty;

        /// <summary>
        /// Returns the DeviceGuid in the Elrevia Project for this Object
        /// </summary>
        public Guid DeviceObjectId { get; private set; }

        /// <summary>
        /// Trys to Initialize the DeviceId
        /// </summary>
        private void InitializeDeviceObjectId()
        {
            // Precondition: the main engineering component must carry the device type parameter,
            // otherwise construction fails.
            if (!_serviceProvider.HostServices.HostComponentDataService.Component.MainEngineeringComponent.ParameterSet.ContainsParameter(GenericElreviaDeviceTypeParameterName))
                throw new NotSupportedException("A MainEngineeringComponent without the Parameter GenericElreviaDeviceType is not supported");

            string type = _serviceProvider.HostServices.HostComponentDataService.Component.MainEngineeringComponent.ParameterSet.GetValue<string>(GenericElreviaDeviceTypeParameterName);

            // Only the EtherCAT slave type is handled; every other value throws.
            if (type == GenericElreviaEhterCatSlaveParameterValue)
            {
                // The connector must match both the EtherCat role and EtherCatConnectionGuid; a
                // null Items collection also ends in the exception below.
                var slaveConnector = _serviceProvider.HostServices.HostComponentDataService.Component.MainEngineeringComponent.Connectors.Items?.FirstOrDefault(c => c.Role == ConnectorRole.EtherCat && c.ConnectionType == EtherCatConnectionGuid);
                if (slaveConnector != null)
                {
                    // The parameter set is kept so later parameter changes, and Dispose, can reach
                    // it.
                    _slaveConnectorParameterSet = slaveConnector.ParameterSet;
                    EventHelper.AddHandler(_slaveConnectorParameterSet.ParametersChanged, _slaveConnectorParameterSet_ParametersChanged);
                    // First read of the object id; later reads come from the ParametersChanged
                    // handler.
                    RefreshDeviceObjectId();
                }
                else
                    throw new NotSupportedException("An EthercatSlave without Ethercat-In Connector is not supported");
            }
            else
                throw new NotSupportedException("Currently only Ehtercat-Slaves are supported in GenericElreviaDevices");
        }

        /// <summary>
        /// Gets Called if the SlaveConnectors ParameterSet has changed -> maybe the DeviceObjectId was Updated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _slaveConnectorParameterSet_ParametersChanged(object sender, string[] e)
        {
            // Any parameter change triggers a refresh, and RefreshDeviceObjectId does nothing when
            // the id is unchanged.
            RefreshDeviceObjectId();
        }

        private void HandleImportdata()
        {
            // Runs only when import components are pending, and only the first exported
            // component's children are used.
            if (_serviceProvider.HostServices.HostComponentDataService.Component.ImportComponents != null && _serviceProvider.HostServices.HostComponentDataService.Component.ImportComponents.Count > 0)
            {
                _log.Info("Start HandleImportdata");
                var importComponents = _serviceProvider.HostServices.HostComponentDataService.Component.ImportComponents.ExportData();

                //Sicherstellen das der Main Engineering Component gesetzt ist.
                if(_serviceProvider.HostServices.HostComponentDataService.Component.MainEngineeringComponent == null)
                {
                    // If no main engineering component is set, the first engineering component
                    // becomes the main one.
                    _serviceProvider.HostServices.HostComponentDataService.Component.AssignMainEngineeringComponent(_serviceProvider.HostServices.HostComponentDataService.Component.EngineeringComponents.GetItem(0).Id);
                }

                if (importComponents[0].Children != null && importComponents[0].Children.Count > 0)
                {
                    foreach (var child in importComponents[0].Children)
                    {
                        string udid;
                        // Each child needs a product parameter named
                        // "ElreviaDeviceIdentification"; a child without it is logged and skipped.
                        if (child.Product?.ParameterSet != null && child.Product.ParameterSet.Count > 0)
                        {
                            var udidPara = child.Product.ParameterSet.FirstOrDefault(para => para.Name == "ElreviaDeviceIdentification");
                            if (udidPara == null)
                            {
                                _log.Error("No ElreviaDeviceIdentificationParameter for: " + child.Name.ToString());
                                continue;
                            }
                            udid = udidPara.GetValue<string>();
                        }
                        else
                        {
                            _log.Error("No ElreviaDeviceIdentificationParameter for: " + child.Name.ToString());
                            continue;
                        }


                        // Splits the "Type;Id;Version" key, for example "5;A1;2.0" gives type 5,
                        // id "A1" and version "2.0"; "x;A1" gives a null type (parse fails), id
                        // "A1" and a null version.
                        var split = udid.Split(';');
                        int? deviceType =   string.IsNullOrEmpty(split[0]) 
                                            ? null as int? 
                                            : (int.TryParse(split[0], out var x) ? x : null as int?);

                        string deviceId =  split.Length < 2 || string.IsNullOrEmpty(split[1]) 
                                            ? null
                                            : split[1];
                        string deviceVersion = split.Length < 3 || string.IsNullOrEmpty(split[2]) 
                                            ? null
                                            : split[2];

                        // Parts that are missing are passed as null to the repository query.
                        var descriptions = _serviceProvider.HostServices.ElreVia.DeviceRepository.GetAllDevices(false, deviceType, deviceId, deviceVersion);
                        // The description must be unique; zero or several matches are logged and
                        // the child is skipped.
                        if (descriptions == null || descriptions.Count() != 1)
                        {
                            _log.Error("DeviceRepository.GetAllDevices did return "+ (descriptions?.Count() ?? 0) + " Devices instread of 1.");
                            continue;
                        }

                        var deviceInfo = descriptions.ElementAt(0).DeviceIdentification;
                        var node = _serviceProvider.HostServices.ElreVia.ProjectManager.ProjectStructure.GetNodes(new[] { DeviceObjectId }).First().Name;
                        // Adds the matching device under DeviceObjectId and uses the child's
                        // default name for both name arguments.
                        var result = _serviceProvider.HostServices.ElreVia.ProjectManager.ProjectStructure.AddDevice(deviceInfo, DeviceObjectId, child.Name.DefaultValue, child.Name.DefaultValue);
                        if (result.Errors != null && result.Errors.Length > 0)
                        {
                            _log.Error("Failed to add elrevia-node: " + udid + ". Error:\n " + result.Errors[0]);
                            continue;
                        }
                        _log.Error("Added elrevia-node: " + result.Value.Name);
                    }
                    // The import list is cleared after the loop even when children were skipped,
                    // so those are not retried; it is not cleared when the first component has no
                    // children.
                    _serviceProvider.HostServices.HostComponentDataService.Component.ImportComponents.Clear();
                    _log.Info("End HandleImportdata");
                }
            }
        }

        /// <summary>
        /// Trys to refresh the DeviceObjectId 
        /// </summary>
        private void RefreshDeviceObjectId()
        {
            if (_slaveConnectorParameterSet != null)
            {
                // Reads the current object id from the slave connector parameter.
                Guid newDeviceObjectId = _slaveConnectorParameterSet.GetValue<Guid>(EtherCatSlaveInConnectorParameters.ElreviaEtherCatSlaveDeviceObjectIdParameter);

                // DeviceObjectId starts as Guid.Empty, so an empty parameter value on the first
                // refresh changes nothing and raises nothing.
                if (newDeviceObjectId != DeviceObjectId)
                {
                    // Set before HandleImportdata, because the imported devices are added under
                    // this id.
                    DeviceObjectId = newDeviceObjectId;

                    HandleImportdata();

                    //Set the root Object
                    Workspace.RootObjectGuid = DeviceObjectId;

                    // Object-level commands for this device are enabled here, while InsertDevice
                    // is disabled below.
                    _serviceProvider.HostServices.ElreVia.CommandManager.EnableObjectCommands(DeviceObjectId, new[]
                                                                                  {
                                                                                      TypeGuids.Commands.Project.AddDevice,
                                                                                      TypeGuids.Commands.Debug.WriteValuesActiveApplication,
                                                                                      TypeGuids.Commands.Debug.ForceValuesActiveApplication,
                                                                                      TypeGuids.Commands.Debug.UnforceValuesActiveApplication
                                                                                  });

                    _serviceProvider.HostServices.ElreVia.CommandManager.DisableObjectCommands(DeviceObjectId, new[]
                                                                                  {
                                                                                      TypeGuids.Commands.Project.InsertDevice,
                                                                                  });

                    // Subscribers are notified before the online host is switched to the new id.
                    DeviceObjectIdChanged?.Invoke(this, new EventArgs());

                    // Detaches from the previous device's connection state before any new host is
                    // attached.
                    if (_onlineDeviceHost != null) EventHelper.RemoveHandler(_onlineDeviceHost.ConnectionStateChanged, OnConnectionStatusChanged);
                    if (DeviceObjectId != Guid.Empty)
                    {
                        // A connection host is fetched only for a non-empty id, and its current
                        // status is read right away.
                        _onlineDeviceHost = (ICdsOnlineDeviceHost2)_onlineManager.GetDeviceConnectionStatus(DeviceObjectId);
                        EventHelper.AddHandler(_onlineDeviceHost.ConnectionStateChanged, OnConnectionStatusChanged);
                        CheckOnlineStatus();
                    }
                }
            }
        }

        /// <summary>
        /// Creates a onLine and Subscribes to the Events of it
        /// </summary>
        private void CheckOnlineManagerInitialized()
        {
            // Must run before any refresh that calls GetDeviceConnectionStatus on _onlineManager.
            _onlineManager = _serviceProvider.HostServices.ElreVia.OnlineManager as ICdsOnlineManager2;
            if (!_onlineManager.IsInitialized)
            {
                // When not yet initialized, the check is repeated from InitCompleted.
                EventHelper.AddHandler(_onlineManager.InitCompleted, OnOnlineManagerInitCompleted);
            }
            else
                _log.Info("OnlineManager Initialized");
        }

        /// <summary>
        /// Gets Called if the onlineStatus did Change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnConnectionStatusChanged(object sender, CdsOnlineDeviceConnectionState e)
        {
            CheckOnlineStatus();
        }
        /// <summary>
        /// Updates <see cref="CurrentConnectionState"/> an raises <see cref="ConnectionStatusChanged"/>
        /// </summary>
        private void CheckOnlineStatus()
        {
            // ConnectionStatusChanged is raised only when the module status differs from the
            // stored one; the stored value starts as the default of CdsModuleStatus.
            var newConnectionState = _onlineDeviceHost.GetModuleStatus();
            if (newConnectionState != CurrentConnectionState)
            {
                CurrentConnectionState = newConnectionState;
                _log.Info("OnlineStatus changed to:" + CurrentConnectionState);
                ConnectionStatusChanged?.Invoke(this, CurrentConnectionState);
            }
        }

        /// <summary>
        /// Gets raised if the online status changed
        /// </summary>
        public event EventHandler<CdsModuleStatus> ConnectionStatusChanged;

        /// <summary>
        /// Keeps Track of the Actual Online status
        /// </summary>
        public CdsModuleStatus CurrentConnectionState { get; private set; }

        /// <summary>
        /// Gets Called if the OnlineManager is initialized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOnlineManagerInitCompleted(object sender, bool e)
        {
            // Re-runs the check, which reassigns _onlineManager and logs, before the handler is
            // detached from it.
            CheckOnlineManagerInitialized();
            EventHelper.RemoveHandler(_onlineManager.InitCompleted, OnOnlineManagerInitCompleted);
            _log.Info("OnlineManager Initialized");
        }

        /// <summary>
        /// Gets raised if the DeviceObjectId changed
        /// </summary>
        public event EventHandler DeviceObjectIdChanged;

        /// <summary>
        /// Handles Unsubscribing of the Events and cleans Up this Service
        /// </summary>
        public void Dispose()
        {
            // Each subscription is removed only when its source was set up.
            if (_onlineDeviceHost != null) EventHelper.RemoveHandler(_onlineDeviceHost.ConnectionStateChanged, OnConnectionStatusChanged);
            if (_onlineManager != null) EventHelper.RemoveHandler(_onlineManager.InitCompleted, OnOnlineManagerInitCompleted);
            if(_slaveConnectorParameterSet != null) EventHelper.RemoveHandler(_slaveConnectorParameterSet.ParametersChanged, _slaveConnectorParameterSet_ParametersChanged);
            // Both description handlers are removed because either one may be attached at this
            // point.
            var cdsDeviceRepositoryEvents = _serviceProvider.HostServices.GenericElreVia.GetInstance<ICdsDeviceRepositoryEvents>();
            if (cdsDeviceRepositoryEvents != null)
            {
                EventHelper.RemoveHandler(cdsDeviceRepositoryEvents.DescriptionUninstalled, DescriptionUninstalledEventHandler);
                EventHelper.RemoveHandler(cdsDeviceRepositoryEvents.DescriptionInstalled, DescriptionInstalledEventHandler);
            }
            var componentPropertyChanged = _serviceProvider.HostServices.HostComponentDataService.Component.PropertyChanged;
            if (componentPropertyChanged != null) EventHelper.RemoveHandler(componentPropertyChanged, OnComponentPropertyChanged);
            // The workspace is destroyed and set to null, so a second Dispose skips this step.
            if (Workspace != null)
            {
                _serviceProvider.HostServices.ElreVia.WorkspaceManager.DestroyWorkspace(Workspace.InstanceGuid);
                Workspace = null;
            }
        }


        /// <summary>
        /// Keeps Track of the OnlineManager
        /// </summary>
        private ICdsOnlineManager2 _onlineManager;

        /// <summary>
        /// Keeps Track of the conection state
        /// </summary>
        private ICdsOnlineDeviceHost2 _onlineDeviceHost;
        /// <summary>
        /// Replacement for invalid characters in the fallback naming; its characters are also
        /// trimmed from both ends of the name.
        /// </summary>
        private static string InvalidCharReplacement = "_";

    }
}
