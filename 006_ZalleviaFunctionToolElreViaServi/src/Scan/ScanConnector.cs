using System.Collections.Generic;
using _3S.ElreVia.DeviceScan;

namespace Zallevia.FunctionTool.ElreViaService.Scan
{
    /// <summary>
    /// One connector of a scan answer: its device type and the parameters read for it.
    /// </summary>
    public class ScanConnector : IScanConnector
    {
        public ushort DeviceType { get; internal set; }

        public ushort NumParameters { get; internal set; }

        public List<IScanParameter> Parameters { get; } = new List<IScanParameter>();
    }
}
