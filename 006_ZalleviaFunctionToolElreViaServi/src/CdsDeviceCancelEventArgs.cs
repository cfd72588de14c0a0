/*
 * Device event arguments that subscribers can cancel: Cancel sets Canceled, which starts false and
 * cannot be cleared, and keeps the latest reason given.
 */
using System;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsDeviceCancelEventArgs : CdsDeviceEventArgs, ICdsDeviceCancelEventArgs
    {
        public CdsDeviceCancelEventArgs(int projectHandle, Guid objectGuid, DeviceIdentification? device)
            : base(projectHandle, objectGuid, device)
        {
        }

        public void Cancel(string reason)
        {
            this.Canceled = true;
            this.CancelReason = reason;
        }

        public bool Canceled { get; private set; }

        public string CancelReason { get; private set; }
    }
}
