/*
 * Carries the device identification for a device repository event; it is fixed at construction.
 */
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsDeviceRepositoryEventArgs : ICdsDeviceRepositoryEventArgs
    {
        public CdsDeviceRepositoryEventArgs(DeviceIdentification deviceIdentification)
        {
            this.DeviceIdentification = deviceIdentification;
        }

        public DeviceIdentification DeviceIdentification { get; }
    }
}
