using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// Describes the settings which are used when establishing a connection via a network scan
    /// </summary>
    [ReleasedInterface]
    public interface IHMISourceCommunicationNetworkScanSettings
    {
        /// <summary>
        /// Name of the PLC to try to connect to
        /// </summary>
        string PlcName { get; set; }

        /// <summary>
        /// Denotes whether the scan succeds only if there is exactly one plc with the given name
        /// </summary>
        [Obsolete("This property was replaced by the flags of IHMISourceCommunicationNetworkScanSettings2.ScanFlags")]
        bool ConnectOnlyIfUnique { get; set; }
    }
}
