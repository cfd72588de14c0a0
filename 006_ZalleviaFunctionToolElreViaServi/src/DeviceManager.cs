/*
 * Relays ElreVia device manager events for plugging and updating devices to subscribers of the
 * ICdsDeviceEvents contract. Init subscribes to the four environment events. Each handler converts
 * the ElreVia arguments into contract arguments and raises the matching EventSource. For the
 * plugging and updating events, a subscriber can cancel, and the cancellation with its reason is
 * passed back to ElreVia.
 */
using Zallevia.Common.Contract;

using Zallevia.ElreVia.Contract;

using _3S.ElreVia.DeviceObject;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class DeviceManager : ManagerBase, ICdsDeviceEvents
    {
        private readonly EventSource<ICdsDeviceEvents, ICdsDeviceCancelEventArgs> _devicePluggingEventSource = new EventSource<ICdsDeviceEvents, ICdsDeviceCancelEventArgs>();
        private readonly EventSource<ICdsDeviceEvents, ICdsDeviceEventArgs> _devicePluggedEventSource = new EventSource<ICdsDeviceEvents, ICdsDeviceEventArgs>();
        private readonly EventSource<ICdsDeviceEvents, ICdsDeviceCancelEventArgs> _deviceUpdatingEventSource = new EventSource<ICdsDeviceEvents, ICdsDeviceCancelEventArgs>();
        private readonly EventSource<ICdsDeviceEvents, ICdsDeviceEventArgs> _deviceUpdatedEventSource = new EventSource<ICdsDeviceEvents, ICdsDeviceEventArgs>();

        /// <summary>
        /// Nothing is relayed until Init has run, and base.Init is called before subscribing.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            APEnvironment.DeviceManager.DevicePlugging += DeviceManager_DevicePlugging;
            APEnvironment.DeviceManager.DevicePlugged += DeviceManager_DevicePlugged;
            APEnvironment.DeviceManager.DeviceUpdating += DeviceManager_DeviceUpdating;
            APEnvironment.DeviceManager.DeviceUpdated += DeviceManager_DeviceUpdated;
        }

        private void DeviceManager_DeviceUpdated(object sender, _3S.ElreVia.DeviceObject.DeviceEventArgs e)
        {
            // A missing device identification is passed on as a null DeviceIdentification instead
            // of a converted value.
            _deviceUpdatedEventSource.Invoke(this, new CdsDeviceEventArgs(e.ProjectHandle, e.ObjectGuid, e.DeviceIdentification == null ? (DeviceIdentification?)null : new DeviceIdentification(e.DeviceIdentification.Type, e.DeviceIdentification.Id, e.DeviceIdentification.Version)));
        }

        private void DeviceManager_DeviceUpdating(object sender, _3S.ElreVia.DeviceObject.DeviceCancelEventArgs e)
        {
            CdsDeviceCancelEventArgs args = null;
            // The argument object is built by a factory handed to Invoke, so args stays null if
            // the EventSource never calls it; the null check below covers that case.
            _deviceUpdatingEventSource.Invoke(this, () => args = new CdsDeviceCancelEventArgs(e.ProjectHandle, e.ObjectGuid, e.DeviceIdentification == null ? (DeviceIdentification?)null : new DeviceIdentification(e.DeviceIdentification.Type, e.DeviceIdentification.Id, e.DeviceIdentification.Version)));

            if (args != null && args.Canceled)
            {
                // A subscriber's cancel becomes an exception carrying CancelReason, handed to
                // Cancel on the ElreVia arguments.
                e.Cancel(new System.Exception(args.CancelReason));
            }
        }

        private void DeviceManager_DevicePlugged(object sender, _3S.ElreVia.DeviceObject.DeviceEventArgs e)
        {
            _devicePluggedEventSource.Invoke(this, new CdsDeviceEventArgs(e.ProjectHandle, e.ObjectGuid, e.DeviceIdentification == null ? (DeviceIdentification?)null : new DeviceIdentification(e.DeviceIdentification.Type, e.DeviceIdentification.Id, e.DeviceIdentification.Version)));
        }

        private void DeviceManager_DevicePlugging(object sender, _3S.ElreVia.DeviceObject.DeviceCancelEventArgs e)
        {
            CdsDeviceCancelEventArgs args = null;
            // Follows the same pattern as DeviceUpdating: the arguments exist only if Invoke calls
            // the factory, and a cancel with its reason is passed back through e.Cancel.
            _devicePluggingEventSource.Invoke(this, () => args = new CdsDeviceCancelEventArgs(e.ProjectHandle, e.ObjectGuid, e.DeviceIdentification == null ? (DeviceIdentification?)null : new DeviceIdentification(e.DeviceIdentification.Type, e.DeviceIdentification.Id, e.DeviceIdentification.Version)));

            if (args != null && args.Canceled)
            {
                e.Cancel(new System.Exception(args.CancelReason));
            }
        }

        /// <summary>
        /// These explicit interface members expose the sources, so callers can subscribe only
        /// through ICdsDeviceEvents.
        /// </summary>
        IEventSource<ICdsDeviceEvents, ICdsDeviceCancelEventArgs> ICdsDeviceEvents.DeviceUpdating => _deviceUpdatingEventSource;

        IEventSource<ICdsDeviceEvents, ICdsDeviceEventArgs> ICdsDeviceEvents.DeviceUpdated => _deviceUpdatedEventSource;

        IEventSource<ICdsDeviceEvents, ICdsDeviceCancelEventArgs> ICdsDeviceEvents.DevicePlugging => _devicePluggingEventSource;

        IEventSource<ICdsDeviceEvents, ICdsDeviceEventArgs> ICdsDeviceEvents.DevicePlugged => _devicePluggedEventSource;
    }
}
