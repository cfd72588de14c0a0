using System;

namespace Zallevia.FunctionTool.ElreViaService.Scan
{
    public class DeviceNotConnectedException : Exception
    {
        public DeviceNotConnectedException(string message)
            : base(message)
        {
        }
    }
}
