/*
 * Sends telemetry when device objects of selected types are added, inserted, updated or deleted.
 * Init subscribes to object-manager and command-manager events. The command handlers record the
 * Guid of the running command and clear it when the command ends, so the object handlers can tell
 * which command caused a change. A change is reported only when the matching command is running or
 * the topology-editor manipulation flag is set. TrackChangesOnEtherCat filters by device type,
 * builds the event name and records the device name, and telemetry errors are logged instead of
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using Zallevia.Telemetry.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class ElreViaEventTracker : ManagerBase
    {
        private readonly ITelemetry _telemetry;
        private readonly Log _logger = new Log(MethodBase.GetCurrentMethod()?.DeclaringType);
        /// <summary>
        /// Holds the Guid of the command between its Executing and Executed events, and Guid.Empty
        /// otherwise.
        /// </summary>
        private Guid _commandGuid;

        public ElreViaEventTracker(ITelemetry telemetry)
        {
            _telemetry = telemetry;
        }

        protected override void Init()
        {
            base.Init();
            // Nothing is tracked until Init attaches these handlers.
            APEnvironment.ObjectMgr.ObjectAdded += ObjectMgr_ObjectAdded;
            APEnvironment.ObjectMgr.ObjectModified += ObjectMgr_ObjectModified;
            APEnvironment.ObjectMgr.ObjectRemoved += ObjectMgr_ObjectRemoved;
            APEnvironment.CommandManager.CommandExecuting += CommandManager_CommandExecuting;
            APEnvironment.CommandManager.CommandExecuted += CommandManager_CommandExecuted;
        }

        private void CommandManager_CommandExecuting(object sender, CommandExecutingEventArgs e)
        {
            _commandGuid = e.CommandGuid;
        }

        private void CommandManager_CommandExecuted(object sender, CommandExecutedEventArgs e)
        {
            _commandGuid = Guid.Empty;
        }

        private void ObjectMgr_ObjectModified(object sender, ObjectModifiedEventArgs args)
        {
            // Modifications count only during the UpdateDevice command or while the
            // topology-editor flag is set.
            if (_commandGuid.Equals(TypeGuids.Commands.Project.UpdateDevice) || ElreVia.Singleton.DeviceManipulationInTopologyEditor)
            {
                var metaObject = APEnvironment.ObjectMgr.GetObjectToRead(args.ProjectHandle, args.ObjectGuid);
                TrackChangesOnEtherCat(metaObject.Object, metaObject.Name, TelemetryNames.UpdateDevice);
            }
        }

        private void ObjectMgr_ObjectRemoved(object sender, ObjectRemovedEventArgs args)
        {
            if (_commandGuid.Equals(TypeGuids.Commands.Edit.Delete) || ElreVia.Singleton.DeviceManipulationInTopologyEditor)
            {
                // Reads the object from the MetaObject carried in the event args instead of
                // looking it up again in the object manager.
                TrackChangesOnEtherCat(args.MetaObject.Object, args.MetaObject.Name, TelemetryNames.Delete);
            }
        }

        private void ObjectMgr_ObjectAdded(object sender, ObjectEventArgs args)
        {
            // The topology-editor flag or AddDevice yields AddDevice, even while InsertDevice
            // runs. InsertDevice alone yields InsertDevice, and any other command yields an empty
            // name, which the check below skips.
            var eventName = ElreVia.Singleton.DeviceManipulationInTopologyEditor || _commandGuid.Equals(TypeGuids.Commands.Project.AddDevice) ? TelemetryNames.AddDevice :
                _commandGuid.Equals(TypeGuids.Commands.Project.InsertDevice) ? TelemetryNames.InsertDevice : string.Empty;

            if (!string.IsNullOrWhiteSpace(eventName))
            {
                var metaObject = APEnvironment.ObjectMgr.GetObjectToRead(args.ProjectHandle, args.ObjectGuid);
                TrackChangesOnEtherCat(metaObject.Object, metaObject.Name, eventName);
            }
        }

        private void TrackChangesOnEtherCat(IObject iObject, string metaObjectName, string name)
        {
            var deviceObject = iObject as IDeviceObject;
            if (deviceObject == null || !IsEtherCatDeviceType(deviceObject.DeviceIdentification.Type))
            {
                return;
            }
            // With the flag set, the name is joined to TelemetryNames.TopologyEditor by an
            // underscore, giving "name_" followed by that constant.
            var eventName = ElreVia.Singleton.DeviceManipulationInTopologyEditor ? string.Join("_", new[] { name, TelemetryNames.TopologyEditor }) : name;

            try
            {
                // The DeviceName property combines both names, for example "Node1 (Coupler)". When
                // _telemetry is null, nothing is sent and no error is logged.
                _telemetry?.TrackEvent(eventName, new Dictionary<string, string> { { TelemetryNames.DeviceName, metaObjectName + " (" + deviceObject.DeviceInfo.Name + ")" } }, null);
            }
            catch (Exception ex)
            {
                // The exception is swallowed so that a telemetry failure does not propagate out of
                // the event handler.
                _logger.Error($"Failed to track telemetry event: {eventName}. Error message: {ex.Message}");
            }
        }
        /// <summary>
        /// Accepts exactly three device type codes. Any other value returns false.
        /// </summary>
        private static bool IsEtherCatDeviceType(int deviceType) => deviceType == 0x40 || deviceType == 0x41 || deviceType == 0x44;
    }
}
