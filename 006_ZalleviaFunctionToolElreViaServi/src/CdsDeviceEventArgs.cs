/*
 * Carries the project handle, object GUID and optional device identification of a device event;
 * Device is null when no identification is given, and all three stay settable.
 */
using System;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsDeviceEventArgs : ICdsDeviceEventArgs
    {
        public CdsDeviceEventArgs(int projectHandle, Guid objectGuid, DeviceIdentification? device)
        {
            this.ProjectHandle = projectHandle;
            this.ObjectGuid = objectGuid;
            this.Device = device;
        }

        public int ProjectHandle { get; set; }

        public Guid ObjectGuid { get; set; }

        public DeviceIdentification? Device { get; set; }
    }
}
