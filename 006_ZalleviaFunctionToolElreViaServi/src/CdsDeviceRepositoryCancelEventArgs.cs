/*
 * Repository event arguments that subscribers can cancel: Cancel sets Canceled and stores the
 * reason, a later Cancel overwrites the reason, and nothing can reset the flag.
 */
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsDeviceRepositoryCancelEventArgs : CdsDeviceRepositoryEventArgs, ICdsDeviceRepositoryCancelEventArgs
    {
        public CdsDeviceRepositoryCancelEventArgs(DeviceIdentification deviceIdentification)
            : base(deviceIdentification)
        {
            this.Canceled = false;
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
