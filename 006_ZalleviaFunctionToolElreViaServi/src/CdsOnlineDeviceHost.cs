/*
 * Tracks the online condition of one project-structure node: it resolves the node by GUID once,
 * subscribes to project, object, login, application-state, operating-state and module-status
 * events, and on each of them recomputes a connection state and a module status with its icon.
 * ConnectionStateChanged or ModuleStatusChanged is raised only when the new result differs from
 * the value stored last. Module status and icon are computed once at construction and then cached,
 * while the connection state is recomputed on every GetConnectionState call. Both computations
 * aggregate the device controller's per-module runtime info in the same two passes. Switching the
 * primary project disposes the host, which detaches its handlers.
 */
using System;
using System.Drawing;
using System.Linq;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Core.Online;

using Zallevia.Common.Contract;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Must be disposed to detach its handlers, because the environment's event sources hold
    /// delegates to this instance until then.
    /// </summary>
    public class CdsOnlineDeviceHost : ICdsOnlineDeviceHost2
    {
        /// <summary>
        /// Fixed at construction and used to find the node once; the node is not looked up again,
        /// even if the object appears later.
        /// </summary>
        public Guid ObjectGuid { get; }
        public bool IsDisposed { get; private set; }
        /// <summary>
        /// Backing sources for the two public events; they are invoked only from
        /// CheckConnectionState and CheckModuleStatus.
        /// </summary>
        private readonly EventSource<ICdsOnlineDeviceHost, CdsOnlineDeviceConnectionState> _connectionStateChanged;
        private readonly EventSource<ICdsOnlineDeviceHost, CdsModuleStatus> _moduleStatusChanged;

        /// <summary>
        /// Starts as -1 cast to the enum, a value GetConnectionState returns only if some enum
        /// member has it, so the first CheckConnectionState normally raises ConnectionStateChanged
        /// even for the default state.
        /// </summary>
        private CdsOnlineDeviceConnectionState _lastChangedConnectionState = (CdsOnlineDeviceConnectionState)(-1);
        /// <summary>
        /// Cached module status and icon, seeded in the constructor and refreshed only by
        /// CheckModuleStatus; GetModuleStatus and GetModuleStatusIcon read them without
        /// recomputing.
        /// </summary>
        private CdsModuleStatus _lastChangedModuleStatus;
        private Icon _lastChangedModuleStatusIcon;

        /// <summary>
        /// Null when the GUID is not found in the project; then GetConnectionState throws, while
        /// the module status stays zero with a null icon.
        /// </summary>
        private readonly IPSNode _psNode;

        public CdsOnlineDeviceHost(Guid objectGuid)
        {
            ObjectGuid = objectGuid;
            _connectionStateChanged = new EventSource<ICdsOnlineDeviceHost, CdsOnlineDeviceConnectionState>();
            _moduleStatusChanged = new EventSource<ICdsOnlineDeviceHost, CdsModuleStatus>();

            // The node is searched in the project that is primary at construction;
            // OnPrimaryProjectSwitched disposes this host, so the event-driven checks stop once
            // another project becomes primary.
            var projectHandle = ElreVia.Singleton.ProjectManager.ProjectHandle;
            var projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(projectHandle);
            _psNode = projectStructure.FindNode(ObjectGuid, true);

            APEnvironment.Engine.Projects.PrimaryProjectSwitched += OnPrimaryProjectSwitched;
            APEnvironment.ObjectMgr.ObjectModified += OnObjectModified;
            APEnvironment.OnlineMgr.AfterDeviceLogin += OnAfterDeviceLogin;
            APEnvironment.OnlineMgr.AfterApplicationLogin += OnAfterApplicationLogin;
            APEnvironment.OnlineMgr.AfterApplicationLogout += OnAfterApplicationLogout;
            APEnvironment.OnlineMgr.ApplicationStateChanged += OnApplicationStateChanged;
            APEnvironment.OnlineMgr.OperatingStateChanged += OnOperatingStateChanged;

            // The controller may be absent; then no module-status notifications arrive, and while
            // it stays absent both status computations return their defaults.
            var deviceController = APEnvironment.DeviceControllerOrNull;
            if (deviceController != null)
            {
                deviceController.ModuleStatusChanged += OnModuleStatusChanged;
            }

            // checking module state is expensive (> 20 ms), so we cache it
            // when we get feedback that something changed by the ElreVia environment
            var (overallModuleStatusIcon,
                overallModuleStatus,
                diagnosisStatusAvailable,
                diagnosisRunningAsExpected) = GetModuleStatusIconImpl();
            // Seeds the cache directly without raising ModuleStatusChanged, since nobody can have
            // subscribed yet; only the icon and status from the tuple are used.
            _lastChangedModuleStatus = (CdsModuleStatus)overallModuleStatus;
            _lastChangedModuleStatusIcon = overallModuleStatusIcon;
        }

        /// <summary>
        /// Recomputes on every call, following the same branches as GetModuleStatusImpl and
        /// GetModuleStatusIconImpl. Returns default(CdsOnlineDeviceConnectionState) when the node
        /// is excluded from build, no device controller exists, the node is neither a device nor an
        /// explicit connector, no module reports an available status, or an evaluated module lacks
        /// its required flag.
        /// </summary>
        public CdsOnlineDeviceConnectionState GetConnectionState()
        {
            var allStatusOk = false;

            var lastChangedState = default(CdsOnlineDeviceConnectionState);

            // OR of every defined ModuleStatus member, used to drop undefined bits from each
            // module's status before aggregation.
            var allPossibleDiagnosisFlags = (ModuleStatus)0;
            foreach (ModuleStatus status in Enum.GetValues(typeof(ModuleStatus)))
            {
                allPossibleDiagnosisFlags |= status;
            }

                // Unlike GetModuleStatusImpl, which returns neutral values for a missing node,
                // this throws; the exception reaches whichever event handler called
                // CheckConnectionState.
                if (_psNode == null)
                {
                    throw new Exception(
                        $"The node with object id {ObjectGuid} cannot be found");
                }

            var excludedFromBuild = APEnvironment.LanguageModelMgr.IsExcludedFromBuild(_psNode.ProjectHandle, _psNode.ObjectGuid);

                var deviceController = APEnvironment.DeviceControllerOrNull;
                if (deviceController != null && !excludedFromBuild)
                {
                    if (_psNode.IsDevice() || _psNode.IsExplicitConnector())
                    {
                        var overallModuleStatus = (ModuleStatus) 0;

                        var moduleRuntimeInfos = deviceController.GetDeviceInfo(_psNode.ProjectHandle, _psNode.ObjectGuid);

                        bool allAvaible = true;
                        //only handle devives and modules with status diagnosis
                        bool diagnosisStatusAvailable = false;
                        // First pass: only modules whose status is available and carries
                        // DiagnosisInDriver; each must have all bits of Running set, otherwise no
                        // state is chosen below.
                        foreach (var moduleRuntimeInfo in moduleRuntimeInfos.Where(mri =>
                            mri.StatusAvailable && mri.Status.HasFlag(ModuleStatus.DiagnosisInDriver)))
                        {
                            diagnosisStatusAvailable = true;

                            if ((moduleRuntimeInfo.Status & ModuleStatus.Running) !=
                                ModuleStatus.Running)
                            {
                                allAvaible = false;
                            }

                            // The adjusted flags of each matching module are OR-ed into one
                            // aggregate, so a bit present for any module is present in the result.
                            var flags = moduleRuntimeInfo.Status & allPossibleDiagnosisFlags;
                            flags ^= (ModuleStatus) 247; // ignore flags 1, 2, 4, 16, 32, 64, 128
                            flags = flags & (~ModuleStatus.SERVICE); // ignore service flag
                            overallModuleStatus |= flags;
                        }

                        // Second pass, only when no module had DiagnosisInDriver: every module
                        // with an available status is evaluated, and each must carry SERVICE
                        // instead of Running.
                        if (!diagnosisStatusAvailable)
                        {
                            foreach (var moduleRuntimeInfo in moduleRuntimeInfos.Where(mri =>
                                mri.StatusAvailable))
                            {
                                diagnosisStatusAvailable = true;

                                if (!moduleRuntimeInfo.Status.HasFlag(ModuleStatus.SERVICE))
                                {
                                    allAvaible = false;
                                }

                                var flags = moduleRuntimeInfo.Status & allPossibleDiagnosisFlags;
                                flags ^= (ModuleStatus) 241; // ignore flags 1, 16, 32, 64, 128
                                overallModuleStatus |= flags;
                            }
                        }


                        allStatusOk &= allAvaible;

                        // A state is chosen only when at least one module was evaluated and all of
                        // them had the required flag. Example: an aggregate holding
                        // RedundancyPassive and Diagnosis gives StandbyDiagnosisStateError; an
                        // aggregate equal to exactly Warning gives DiagnosisStateWarning.
                        if (diagnosisStatusAvailable && allAvaible)
                        {
                            allStatusOk = true;
                            // Any bit other than Diagnosis and Token leads to a standby, warning
                            // or error state; a passive redundancy partner is checked before the
                            // exact-match switch.
                            if ((overallModuleStatus & (~(ModuleStatus.Diagnosis | ModuleStatus.Token)))
                                != 0)
                            {
                                if (overallModuleStatus.HasFlag(ModuleStatus.RedundancyPassive))
                                {
                                    lastChangedState = (overallModuleStatus & ModuleStatus.Diagnosis) ==
                                                       ModuleStatus.Diagnosis
                                        ? CdsOnlineDeviceConnectionState.StandbyDiagnosisStateError
                                        : CdsOnlineDeviceConnectionState.StandbyState;
                                }
                                else
                                {
                                    // Exact matches only: Warning together with any extra bit
                                    // other than Diagnosis falls to the default branch and yields
                                    // an error state.
                                    switch (overallModuleStatus)
                                    {
                                        case ModuleStatus.Warning:
                                            lastChangedState = CdsOnlineDeviceConnectionState.DiagnosisStateWarning;
                                            break;
                                        case (ModuleStatus.Diagnosis | ModuleStatus.Warning):
                                            lastChangedState = CdsOnlineDeviceConnectionState
                                                .DiagnosisStateWarningDiagnosis;
                                            break;
                                        default:
                                            lastChangedState = (overallModuleStatus & ModuleStatus.Diagnosis) ==
                                                               ModuleStatus.Diagnosis
                                                ? CdsOnlineDeviceConnectionState.DiagnosisStateErrorDiagnosis
                                                : CdsOnlineDeviceConnectionState.DiagnosisStateError;
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // Only Diagnosis and/or Token remain here; Token takes precedence
                                // and yields a no-license state, with Diagnosis choosing its
                                // variant.
                                if (overallModuleStatus.HasFlag(ModuleStatus.Token))
                                {
                                    lastChangedState =
                                        (overallModuleStatus & ModuleStatus.Diagnosis) == ModuleStatus.Diagnosis
                                            ? CdsOnlineDeviceConnectionState.NoLicenseDiagnosis
                                            : CdsOnlineDeviceConnectionState.NoLicense;
                                }
                                else if ((overallModuleStatus & ModuleStatus.Diagnosis) == ModuleStatus.Diagnosis)
                                {
                                    lastChangedState = CdsOnlineDeviceConnectionState.Diagnosis;
                                }
                                else
                                {
                                    //check run state
                                    bool checkedApplicationState = false;
                                    // With an empty aggregate, the IO application named in the
                                    // root device's driver info decides: if it exists, is known
                                    // online and is stopped while UpdateIOsInStop is false, the
                                    // state is ErrorUpdateIOsInStop, otherwise Connected.
                                    var rootNode = _psNode.GetRoot();
                                    if (rootNode != null)
                                    {
                                        var rootObject =
                                            APEnvironment.ObjectMgr.GetObjectToRead(
                                                rootNode.ProjectHandle,
                                                rootNode.ObjectGuid).Object as IDeviceObject2;
                                        var driverInfo = rootObject?.DriverInfo as IDriverInfo4;
                                        if (driverInfo != null)
                                        {
                                            var ioApplication = driverInfo.IoApplication;
                                            if (APEnvironment.ObjectMgr.ExistsObject(_psNode.ProjectHandle,
                                                    ioApplication))
                                            {
                                                var application =
                                                    APEnvironment.OnlineMgr.GetApplication(ioApplication);
                                                if (application != null)
                                                {
                                                    checkedApplicationState = true;
                                                    if (application.ApplicationState == ApplicationState.stop &&
                                                        driverInfo.UpdateIOsInStop == false)
                                                    {
                                                        lastChangedState =
                                                            CdsOnlineDeviceConnectionState.ErrorUpdateIOsInStop;
                                                    }
                                                    else
                                                    {
                                                        lastChangedState = CdsOnlineDeviceConnectionState.Connected;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Any missing link in that chain (no root, no IDriverInfo4, no
                                    // IO application object or no online application) falls back
                                    // to Connected.
                                    if (checkedApplicationState == false)
                                    {
                                        lastChangedState = CdsOnlineDeviceConnectionState.Connected;
                                    }
                                }
                            }
                        }
                    }
                }

            return lastChangedState;
        }

        public IEventSource<ICdsOnlineDeviceHost, CdsOnlineDeviceConnectionState> ConnectionStateChanged =>
            _connectionStateChanged;

        public IEventSource<ICdsOnlineDeviceHost, CdsModuleStatus> ModuleStatusChanged =>
            _moduleStatusChanged;

        /// <summary>
        /// Runs the same two passes as GetConnectionState, but returns neutral values (zero status,
        /// running true, available false) instead of throwing when the node is missing. It also
        /// returns those values when the controller is absent, the node is excluded from build, or
        /// the node is neither a device nor a connector.
        /// </summary>
        private (ModuleStatus OverallModuleStatus,
                bool DiagnosisRunningAsExpected,
                bool DiagnosisStatusAvailable
            ) GetModuleStatusImpl()
        {
            var overallModuleStatus = (ModuleStatus) 0;
            var diagnosisRunningAsExpected = true;
            var diagnosisStatusAvailable = false;
            var allPossibleDiagnosisFlags = (ModuleStatus)0;
            foreach (ModuleStatus status in Enum.GetValues(typeof(ModuleStatus)))
            {
                allPossibleDiagnosisFlags |= status;
            }

            if (_psNode == null)
            {
                return (overallModuleStatus, diagnosisRunningAsExpected, diagnosisStatusAvailable);
            }

            var excludedFromBuild = APEnvironment.LanguageModelMgr.IsExcludedFromBuild(_psNode.ProjectHandle, _psNode.ObjectGuid);
            var deviceController = APEnvironment.DeviceControllerOrNull;
            if (deviceController != null && !excludedFromBuild)
            {
                if (_psNode.IsDevice() || _psNode.IsExplicitConnector())
                {
                    var moduleRuntimeInfos = deviceController.GetDeviceInfo(_psNode.ProjectHandle, _psNode.ObjectGuid);

                    //modules
                    ///////// first run: calculate only on modules that have diagnosis status=true in driver /////////
                    foreach (var moduleRuntimeInfo in moduleRuntimeInfos.Where(mri =>
                        mri.StatusAvailable && mri.Status.HasFlag(ModuleStatus.DiagnosisInDriver)))
                    {
                        diagnosisStatusAvailable = true;

                        if ((moduleRuntimeInfo.Status & ModuleStatus.Running) !=
                            ModuleStatus.Running)
                        {
                            diagnosisRunningAsExpected = false;
                        }

                        var flags = moduleRuntimeInfo.Status & allPossibleDiagnosisFlags;
                        flags ^= (ModuleStatus)247; // ignore flags 1, 2, 4, 16, 32, 64, 128
                        flags = flags & (~ModuleStatus.SERVICE); // ignore service flag
                        overallModuleStatus |= flags;
                    }

                    ///////// second run: if no module has diagnosis status=true in driver then calculate only on each module /////////
                    if (!diagnosisStatusAvailable)
                    {
                        foreach (var moduleRuntimeInfo in moduleRuntimeInfos.Where(mri =>
                            mri.StatusAvailable))
                        {
                            diagnosisStatusAvailable = true;

                            if (!moduleRuntimeInfo.Status.HasFlag(ModuleStatus.SERVICE))
                            {
                                diagnosisRunningAsExpected = false;
                            }

                            var flags = moduleRuntimeInfo.Status & allPossibleDiagnosisFlags;
                            flags ^= (ModuleStatus)241; // ignore flags 1, 16, 32, 64, 128
                            overallModuleStatus |= flags;
                        }
                    }
                }
            }
            return (overallModuleStatus, diagnosisRunningAsExpected, diagnosisStatusAvailable);
        }

        /// <summary>
        /// Returns the value cached by the constructor or by the last CheckModuleStatus; the device
        /// controller is not queried.
        /// </summary>
        public CdsModuleStatus GetModuleStatus()
        {
            return _lastChangedModuleStatus;
        }

        /// <summary>
        /// Only Icon is supported: for T equal to Icon the cached icon, possibly null, is returned,
        /// and for any other type default(T).
        /// </summary>
        public T GetModuleStatusIcon<T>()
        {
            if (typeof(T) == typeof(Icon))
                return (T)(object)_lastChangedModuleStatusIcon;
            return default;
        }

        /// <summary>
        /// Maps the aggregate from GetModuleStatusImpl to an icon along the same branches as
        /// GetConnectionState, and passes the aggregate and both flags through. The icon stays null
        /// when no module was evaluated or one lacked its required flag, so CheckModuleStatus can
        /// see a change to or from null.
        /// </summary>
        private (Icon OverallModuleStatusIcon,
                ModuleStatus OverallModuleStatus,
                bool DiagnosisRunningAsExpected,
                bool DiagnosisStatusAvailable
            ) GetModuleStatusIconImpl()
        {
            var (overallModuleStatus,
                diagnosisRunningAsExpected,
                diagnosisStatusAvailable) = GetModuleStatusImpl();

            var overallModuleStatusIcon = default(Icon);
            if (diagnosisStatusAvailable && diagnosisRunningAsExpected)
            {
                if ((overallModuleStatus & (~(ModuleStatus.Diagnosis | ModuleStatus.Token)))
                    != 0)
                {
                    // Passive redundancy outranks the other bits; Diagnosis only picks the variant
                    // icon.
                    if ((overallModuleStatus & ModuleStatus.RedundancyPassive) != 0)
                    {
                        overallModuleStatusIcon =
                            ((overallModuleStatus & ModuleStatus.Diagnosis) != 0)
                                ? Icons.ModuleRedundancyPassiveDiagnosis
                                : Icons.ModuleRedundancyPassive;
                    }
                    else
                    {
                        switch (overallModuleStatus)
                        {
                            case ModuleStatus.Diagnosis:
                                overallModuleStatusIcon = Icons.ModuleDiagnosis;
                                break;
                            case ModuleStatus.Warning:
                                overallModuleStatusIcon = Icons.ModuleWarning;
                                break;
                            case (ModuleStatus.Diagnosis | ModuleStatus.Warning):
                                overallModuleStatusIcon = Icons.ModuleWarningDiagnosis;
                                break;
                            default:
                                overallModuleStatusIcon = ((overallModuleStatus & ModuleStatus.Diagnosis) != 0)
                                    ? Icons.ModuleErrorDiagnosis
                                    : Icons.ModuleError;
                                break;
                        }
                    }
                }
                else
                {
                    // Token outranks Diagnosis, as in GetConnectionState.
                    if ((overallModuleStatus & ModuleStatus.Token) != 0)
                    {
                        overallModuleStatusIcon = ((overallModuleStatus & ModuleStatus.Diagnosis) != 0)
                            ? Icons.ModuleNoLicenseDiagnosis
                            : Icons.ModuleNoLicense;
                    }
                    else if ((overallModuleStatus & ModuleStatus.Diagnosis) != 0)
                    {
                        overallModuleStatusIcon = Icons.ModuleDiagnosis;
                    }
                    else
                    {
                        //check run state
                        bool checkedApplicationState = false;
                        var rootNode = _psNode.GetRoot();
                        if (rootNode != null)
                        {
                            var rootObject =
                                APEnvironment.ObjectMgr.GetObjectToRead(
                                    rootNode.ProjectHandle,
                                    rootNode.ObjectGuid).Object as IDeviceObject2;
                            var driverInfo = rootObject?.DriverInfo as IDriverInfo4;
                            if (driverInfo != null)
                            {
                                var ioApplication = driverInfo.IoApplication;
                                if (APEnvironment.ObjectMgr.ExistsObject(_psNode.ProjectHandle,
                                        ioApplication))
                                {
                                    var application =
                                        APEnvironment.OnlineMgr.GetApplication(ioApplication);
                                    if (application != null)
                                    {
                                        checkedApplicationState = true;
                                        // A stopped IO application without UpdateIOsInStop shows
                                        // the unknown icon; this corresponds to
                                        // ErrorUpdateIOsInStop in GetConnectionState.
                                        if (application.ApplicationState == ApplicationState.stop &&
                                            driverInfo.UpdateIOsInStop == false)
                                        {
                                            overallModuleStatusIcon = Icons.ModuleUnknown;
                                        }
                                        else
                                        {
                                            overallModuleStatusIcon = Icons.ModuleOK;
                                        }
                                    }
                                }
                            }
                        }

                        if (checkedApplicationState == false)
                        {
                            overallModuleStatusIcon = Icons.ModuleOK;
                        }
                    }
                }
            }
            return (overallModuleStatusIcon, overallModuleStatus, diagnosisRunningAsExpected, diagnosisStatusAvailable);
        }

        /// <summary>
        /// A second call returns at once. The device controller is looked up again here, so its
        /// handler is removed only if a controller is available at this point.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            APEnvironment.Engine.Projects.PrimaryProjectSwitched -= OnPrimaryProjectSwitched;
            APEnvironment.ObjectMgr.ObjectModified -= OnObjectModified;
            APEnvironment.OnlineMgr.AfterDeviceLogin -= OnAfterDeviceLogin;
            APEnvironment.OnlineMgr.AfterApplicationLogin -= OnAfterApplicationLogin;
            APEnvironment.OnlineMgr.AfterApplicationLogout -= OnAfterApplicationLogout;
            APEnvironment.OnlineMgr.ApplicationStateChanged -= OnApplicationStateChanged;
            APEnvironment.OnlineMgr.OperatingStateChanged -= OnOperatingStateChanged;

            var deviceController = APEnvironment.DeviceControllerOrNull;
            if (deviceController != null)
            {
                deviceController.ModuleStatusChanged -= OnModuleStatusChanged;
            }

            IsDisposed = true;
        }

        /// <summary>
        /// Raises ConnectionStateChanged with this host as sender only when the recomputed state
        /// differs from the value raised last; exceptions from GetConnectionState propagate to the
        /// calling event handler.
        /// </summary>
        private void CheckConnectionState()
        {
            var lastChangedState = GetConnectionState();

            // inform subscribers about the change if something changed
            if (lastChangedState != _lastChangedConnectionState)
            {
                _lastChangedConnectionState = lastChangedState;
                _connectionStateChanged.Invoke(this, lastChangedState);
            }
        }

        /// <summary>
        /// Status and icon are compared with their caches separately, so when both differ
        /// ModuleStatusChanged is raised twice in one call, each time with the new status; when
        /// only the icon differs it is raised with an unchanged status.
        /// </summary>
        private void CheckModuleStatus()
        {
            var (overallModuleStatusIcon,
                overallModuleStatus,
                diagnosisRunningAsExpected,
                diagnosisStatusAvailable
            ) = GetModuleStatusIconImpl();

            if ((CdsModuleStatus)overallModuleStatus != _lastChangedModuleStatus)
            {
                _lastChangedModuleStatus = (CdsModuleStatus)overallModuleStatus;
                _moduleStatusChanged.Invoke(this, (CdsModuleStatus)overallModuleStatus);
            }

            // Icons are compared by reference, which catches a switch to another Icons member as
            // well as a change to or from null.
            if (overallModuleStatusIcon != _lastChangedModuleStatusIcon)
            {
                _lastChangedModuleStatusIcon = overallModuleStatusIcon;
                // assume an icon change for the overall module status also changes the overall module status
                _moduleStatusChanged.Invoke(this, (CdsModuleStatus)overallModuleStatus);
            }
        }

        /// <summary>
        /// Each notification runs the connection check first, so subscribers see
        /// ConnectionStateChanged before ModuleStatusChanged for the same notification.
        /// </summary>
        private void OnModuleStatusChanged(object sender, IModuleStatusEventArgs e)
        {
            CheckConnectionState();
            CheckModuleStatus();
        }

        private void OnOperatingStateChanged(object sender, OnlineEventArgs e)
        {
            CheckConnectionState();
            CheckModuleStatus();
        }

        private void OnApplicationStateChanged(object sender, OnlineEventArgs e)
        {
            CheckConnectionState();
            CheckModuleStatus();
        }

        private void OnAfterApplicationLogout(object sender, OnlineEventArgs e)
        {
            CheckConnectionState();
            CheckModuleStatus();
        }

        private void OnAfterApplicationLogin(object sender, OnlineEventArgs e)
        {
            CheckConnectionState();
            CheckModuleStatus();
        }

        private void OnAfterDeviceLogin(object sender, OnlineEventArgs e)
        {
            CheckConnectionState();
            CheckModuleStatus();
        }

        /// <summary>
        /// The event args are not inspected, so a change to any object triggers a full recheck, not
        /// only a change to the tracked one.
        /// </summary>
        private void OnObjectModified(object sender, ObjectModifiedEventArgs e)
        {
            CheckConnectionState();
            CheckModuleStatus();
        }

        /// <summary>
        /// Only disposes: afterwards the host stops reacting to events, and its cached values are
        /// no longer refreshed.
        /// </summary>
        private void OnPrimaryProjectSwitched(IProject oldProject, IProject newProject)
        {
            Dispose();
        }
    }
}
