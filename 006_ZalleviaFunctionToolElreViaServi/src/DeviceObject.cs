/*
 * Wraps a device object from the object manager and exposes its identification, info, connectors,
 * host parameters and disable and simulation flags through ICdsDeviceObject4. The constructor
 * caches the current Disable and SimulationMode values and subscribes to the object manager's
 * modified and removed events. On each modification of the same object, the wrapper rereads its
 * inner object and raises DisableChanged or SimulationModeChanged only when the cached value
 * differs. When that object is removed, it unsubscribes both handlers and takes itself out of the
 * static registry. Most reads and writes of the inner object go through ElreVia.Singleton.Invoke.
 */
namespace Zallevia.FunctionTool.ElreViaService
{
    using Zallevia.ElreVia.Contract;
    using Zallevia.FunctionTool.ElreViaService.Parameter;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    internal class DeviceObject : Object<_3S.ElreVia.DeviceObject.IDeviceObject>, ICdsDeviceObject4
    {
        /// <summary>
        /// Shared by all instances: the constructor adds each one and ObjectRemoved takes it out
        /// again, so an instance stays listed exactly as long as its handlers are subscribed.
        /// </summary>
        private static readonly List<DeviceObject> RegisteredDevices = new List<DeviceObject>();

        private readonly Zallevia.Common.Contract.EventSource<ICdsDeviceObject3, bool> _disableChanged;
        private readonly Zallevia.Common.Contract.EventSource<ICdsDeviceObject4, bool> _simulationModeChanged;

        /// <summary>
        /// Last values seen for Disable and SimulationMode. ObjectModified compares fresh reads
        /// against these to decide whether to raise the change events.
        /// </summary>
        private bool _disable;
        private bool _simulationMode;

        public DeviceObject(_3S.ElreVia.DeviceObject.IDeviceObject obj)
                : base(obj)
        {
            // Seeding the caches from the current inner object means the first modification fires
            // an event only if a flag really changed.
            _disable = this.Disable;
            _simulationMode = this.SimulationMode;
            _disableChanged = new Zallevia.Common.Contract.EventSource<ICdsDeviceObject3, bool>();
            _simulationModeChanged = new Zallevia.Common.Contract.EventSource<ICdsDeviceObject4, bool>();

            _3S.ElreVia.Core.Device.IDeviceIdentification deviceIdentification = InnerObject.DeviceIdentification;

            // These events arrive for every object the manager handles, so each handler first
            // filters by this object's guid.
            APEnvironment.ObjectMgr.ObjectModified += ObjectModified;
            APEnvironment.ObjectMgr.ObjectRemoved += ObjectRemoved;

            RegisteredDevices.Add(this);

            // A flag is set only when both the Id string and the Type number match; for example,
            // Id "181016" with Type 15 sets neither flag.
            IsCanOpenManager = deviceIdentification.Id == "181016" && deviceIdentification.Type == 16;
            IsCanBus = deviceIdentification.Id == "181015" && deviceIdentification.Type == 15;
        }

        private void ObjectModified(object sender, _3S.ElreVia.Core.Objects.ObjectModifiedEventArgs args)
        {
            // Notifications for other objects are ignored. So are notifications for this object
            // once it no longer exists, so GetObjectToRead below is called only for an existing
            // object.
            if (args.ObjectGuid != InnerObject.MetaObject.ObjectGuid)
                return;
            if (!APEnvironment.ObjectMgr.ExistsObject(InnerObject.MetaObject.ProjectHandle, InnerObject.MetaObject.ObjectGuid))
                return;

            // Swaps in the object returned by GetObjectToRead, which the Disable and
            // SimulationMode reads below then query.
            InnerObject = (_3S.ElreVia.DeviceObject.IDeviceObject)APEnvironment.ObjectMgr.GetObjectToRead(InnerObject.MetaObject.ProjectHandle, InnerObject.MetaObject.ObjectGuid).Object;

            // The cache is updated before the event is invoked, so any later comparison already
            // uses the new value.
            if (this.Disable != _disable)
            {
                _disable = this.Disable;
                _disableChanged.Invoke(this, this.Disable);
            }

            if (this.SimulationMode != _simulationMode)
            {
                _simulationMode = this.SimulationMode;
                _simulationModeChanged.Invoke(this, this.SimulationMode);
            }
        }

        private void ObjectRemoved(object sender, _3S.ElreVia.Core.Objects.ObjectRemovedEventArgs args)
        {
            if (args.MetaObject.ObjectGuid != InnerObject.MetaObject.ObjectGuid)
                return;

            // Dropping both handlers stops further callbacks for the removed object, and removing
            // it from RegisteredDevices releases the static reference.
            APEnvironment.ObjectMgr.ObjectRemoved -= ObjectRemoved;
            APEnvironment.ObjectMgr.ObjectModified -= ObjectModified;

            RegisteredDevices.Remove(this);
        }

        public bool IsCanBus { get; private set; }

        public bool IsCanOpenManager { get; private set; }

        /// <summary>
        /// Returns false without changing anything when the object no longer exists, or when the
        /// inner object or its DriverInfo lacks the interface carrying the always-mapping settings.
        /// Returns true only after both settings are written.
        /// </summary>
        public bool SetVariableUpdateBehavior(bool alwaysUpdateVariables, CdsAlwaysMappingMode mode)
        {
            return ElreVia.Singleton.Invoke(() => {
                if (!APEnvironment.ObjectMgr.ExistsObject(InnerObject.MetaObject.ProjectHandle, InnerObject.MetaObject.ObjectGuid))
                    return false;

                if (!(InnerObject is _3S.ElreVia.DeviceObject.IDeviceObject2 deviceObject2))
                    return false;

                if (!(deviceObject2.DriverInfo is _3S.ElreVia.DeviceObject.IDriverInfo11 driverInfo3))
                    return false;

                driverInfo3.PlcAlwaysMapping = alwaysUpdateVariables;
                // CdsAlwaysMappingMode is cast straight to the inner AlwaysMappingMode, so the two
                // enums must keep matching numeric values.
                driverInfo3.PlcAlwaysMappingMode = (_3S.ElreVia.DeviceObject.AlwaysMappingMode)mode;

                return true;
            });
        }
        public DeviceIdentification GetDeviceIdentification()
        {
            return ElreVia.Singleton.Invoke(() =>
                DeviceRepository.CreateDeviceIdentification(InnerObject.DeviceIdentification));
        }
        public DeviceInfo GetDeviceInfo()
        {
            return ElreVia.Singleton.Invoke(() =>
                DeviceRepository.CreateDeviceInfo(InnerObject.DeviceInfo));
        }
        /// <summary>
        /// Connectors that don't implement IConnector8 are skipped, so the array can be shorter
        /// than Connectors.
        /// </summary>
        public string[] GetConnectorInterfaces()
        {
            return ElreVia.Singleton.Invoke(() => InnerObject.Connectors.OfType<_3S.ElreVia.DeviceObject.IConnector8>().Select((connector) => connector.Interface).ToArray());
        }
        /// <summary>
        /// Uses the first IConnector8 whose Interface equals the argument. A missing connector
        /// yields a Result carrying an error message, while a found connector without a host
        /// parameter set yields a Result holding null and no message.
        /// </summary>
        public IResult<Zallevia.ElreVia.Contract.Parameter.ICdsParameterSet> GetHostParameterSet(string connectorInterface)
        {
            return ElreVia.Singleton.Invoke(() =>
            {
                _3S.ElreVia.DeviceObject.IConnector8 con =
                    InnerObject.Connectors.OfType<_3S.ElreVia.DeviceObject.IConnector8>()
                        .FirstOrDefault((conn) => conn.Interface == connectorInterface);

                if (con == null)
                    return new Result<Zallevia.ElreVia.Contract.Parameter.ICdsParameterSet>(null, $"{nameof(DeviceObject)}.{nameof(GetHostParameterSet)}(): Connector interface '{connectorInterface}' not found!");

                return new Result<Zallevia.ElreVia.Contract.Parameter.ICdsParameterSet>(con.HostParameterSet?.Wrap());
            });
        }
        /// <summary>
        /// Each non-null filter narrows the connector's AllowOnlyDevices. For example, filterType
        /// 15 with filterId and filterVersion null keeps every entry of Type 15, whatever its Id
        /// and Version.
        /// </summary>
        public Result<DeviceIdentification[]> GetAllowOnlyDevices(string connectorInterface, int? filterType, string filterId, string filterVersion = null)
        {
            return ElreVia.Singleton.Invoke(() =>
            {
                _3S.ElreVia.DeviceObject.IConnector8 con =
                        InnerObject.Connectors.OfType<_3S.ElreVia.DeviceObject.IConnector8>()
                            .FirstOrDefault((conn) => conn.Interface == connectorInterface);

                if (con == null)
                    return new Result<DeviceIdentification[]>(null, $"{nameof(DeviceObject)}.{nameof(GetAllowOnlyDevices)}(): Connector interface '" + connectorInterface + "' not found!");

                // The Where clauses are lazy and only run at ToArray below, still inside the same
                // Invoke call.
                IEnumerable<_3S.ElreVia.Core.Device.IDeviceIdentification> devices = con.AllowOnlyDevices;

                if (filterType.HasValue)
                    devices = devices.Where((device) => device.Type == filterType.Value);

                if (filterId != null)
                    devices = devices.Where((device) => device.Id == filterId);

                if (filterVersion != null)
                    devices = devices.Where((device) => device.Version == filterVersion);

                DeviceIdentification[] identifications = devices.Select((devId) => new DeviceIdentification(devId.Type, devId.Id, devId.Version)).ToArray();

                return new Result<DeviceIdentification[]>(identifications);
            });
        }
        /// <summary>
        /// Adds the interfaces of SlotDeviceObject only when the inner object is a slot device,
        /// consistent with Is and As below.
        /// </summary>
        public override IEnumerable<string> GetInterfaces(string filter = null)
        {
            if (!(InnerObject is _3S.ElreVia.DeviceObject.ISlotDeviceObject2))
                return base.GetInterfaces(filter);

            return base.GetInterfaces(filter).Concat(GetInterfaces(typeof(SlotDeviceObject), filter));
        }
        /// <summary>
        /// True for any T that SlotDeviceObject is assignable to whenever the inner object is a
        /// slot device, even if the base check fails.
        /// </summary>
        public override bool Is<T>()
        {
            return base.Is<T>() || (typeof(T).IsAssignableFrom(typeof(SlotDeviceObject)) && InnerObject is _3S.ElreVia.DeviceObject.ISlotDeviceObject2);
        }
        /// <summary>
        /// Prefers the base conversion. Otherwise it builds a new SlotDeviceObject on each call
        /// from the project handle, guid and slot interface, and returns default for any other T.
        /// </summary>
        public override T As<T>()
        {
            T obj = base.As<T>();

            if (obj != null) return obj;

            if (typeof(T).IsAssignableFrom(typeof(SlotDeviceObject)))
            {
                _3S.ElreVia.DeviceObject.ISlotDeviceObject2 isdo = InnerObject as _3S.ElreVia.DeviceObject.ISlotDeviceObject2;
                if (isdo != null)
                    return (T)(object)new SlotDeviceObject(InnerObject.MetaObject.ProjectHandle, InnerObject.MetaObject.ObjectGuid, isdo);
            }

            return default(T);
        }

        public bool Disable
        {
            get
            {
                return ElreVia.Singleton.Invoke(() => InnerObject.Disable);
            }
            set
            {
                ElreVia.Singleton.Invoke(() => InnerObject.Disable = value);
            }
        }

        /// <summary>
        /// Reports false, rather than failing, when the inner object lacks IDeviceObject13.
        /// </summary>
        public bool InheritedDisable
        {
            get
            {
                return ElreVia.Singleton.Invoke(() => InnerObject is _3S.ElreVia.DeviceObject.IDeviceObject13 device13 && device13.InheritedDisable);
            }
        }

        /// <summary>
        /// Raised from ObjectModified, not from the Disable setter, so it fires only once the
        /// object manager reports the modification.
        /// </summary>
        public Zallevia.Common.Contract.IEventSource<ICdsDeviceObject3, bool> DisableChanged
        {
            get => _disableChanged;
        }

        /// <summary>
        /// The getter returns false for inner objects without IDeviceObject4, and the setter then
        /// does nothing.
        /// </summary>
        public bool SimulationMode
        {
            get
            {
                return ElreVia.Singleton.Invoke(() => InnerObject is _3S.ElreVia.DeviceObject.IDeviceObject4 device4 && device4.SimulationMode);
            }
            set
            {
                _3S.ElreVia.DeviceObject.IDeviceObject iDeviceObject = InnerObject;
                if (iDeviceObject is _3S.ElreVia.DeviceObject.IDeviceObject4 device4)
                {
                    ElreVia.Singleton.Invoke(() => device4.SimulationMode = value);
                }
            }
        }

        public Zallevia.Common.Contract.IEventSource<ICdsDeviceObject4, bool> SimulationModeChanged
        {
            get => _simulationModeChanged;
        }
    }
}
