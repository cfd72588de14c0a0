/*
 * Exposes a slot object through ICdsSlotDeviceObject. The slot's project handle and GUID are kept
 * so that plugging and unplugging can look up the slot's parent device through the object manager
 * and act on it there. Queries go to the wrapped ISlotDeviceObject2, and every member runs inside
 * ElreVia.Singleton.Invoke.
 */
using System;
using System.Linq;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    class SlotDeviceObject : Wrapper<ISlotDeviceObject2>, ICdsSlotDeviceObject
    {
        private readonly int _projectHandle;
        private readonly Guid _objectGuid;

        public SlotDeviceObject(int projectHandle, Guid objectGuid, ISlotDeviceObject2 innerObject)
            : base(innerObject)
        {
            _projectHandle = projectHandle;
            _objectGuid = objectGuid;
        }

        void ICdsSlotDeviceObject.PlugDevice(DeviceIdentification id, string name)
        {
            ElreVia.Singleton.Invoke(() =>
            {
                var metaObjectStubPlugCommand = APEnvironment.ObjectMgr.GetMetaObjectStub(_projectHandle, _objectGuid);
                var parentObject = APEnvironment.ObjectMgr.GetObjectToRead(_projectHandle, metaObjectStubPlugCommand.ParentObjectGuid).Object as IDeviceObject8;
                // Takes the repository description whose type, id and version all match exactly
                // and uses its own identification object. If none matches, or the parent is not an
                // IDeviceObject8, nothing is plugged and no error is raised.
                var devId = APEnvironment.DeviceRepository.GetAllDevices().Cast<IDeviceDescription>().FirstOrDefault(devDesc => devDesc.DeviceIdentification.Type == id.Type && devDesc.DeviceIdentification.Id == id.Id && devDesc.DeviceIdentification.Version == id.Version)?.DeviceIdentification;
                if (devId != null && parentObject != null)
                {
                    parentObject.PlugDevice(_objectGuid, devId, name);
                }
            });
        }

        void ICdsSlotDeviceObject.UnplugDevice()
        {
            ElreVia.Singleton.Invoke(() =>
            {
                var metaObjectStubPlugCommand = APEnvironment.ObjectMgr.GetMetaObjectStub(_projectHandle, _objectGuid);
                var parentObject = APEnvironment.ObjectMgr.GetObjectToRead(_projectHandle, metaObjectStubPlugCommand.ParentObjectGuid).Object as IDeviceObject8;
                if (parentObject != null)
                {
                    // When the parent is not an IDeviceObject8 this call is skipped silently.
                    parentObject.UnplugDeviceFromSlot(_objectGuid);
                }
            });
        }

        ICdsDeviceObject ICdsSlotDeviceObject.GetPluggedDeviceObject()
        {
            return ElreVia.Singleton.Invoke(() =>
            {
                var deviceObject = InnerObject.GetDeviceObject();
                // The slot's device object is returned through ObjectFactory.Wrap rather than raw.
                return ObjectFactory.Wrap(deviceObject);
            });
        }

        string[] ICdsSlotDeviceObject.GetPossibleInterfacesForPlug()
        {
            return ElreVia.Singleton.Invoke(() =>
            {
                return InnerObject.GetPossibleInterfacesForPlug();
            });
        }

        bool ICdsSlotDeviceObject.HasDevice
        {
            get
            {
                return ElreVia.Singleton.Invoke(() => InnerObject.HasDevice);
            }
        }
    }
}
