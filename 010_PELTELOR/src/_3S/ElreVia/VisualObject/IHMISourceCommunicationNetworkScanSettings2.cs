using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// Describes the settings which are used when establishing a connection via a network scan
    /// </summary>
    [ReleasedInterface]
    public interface IHMISourceCommunicationNetworkScanSettings2 :
        IHMISourceCommunicationNetworkScanSettings
    {
        /// <summary>
        /// Determines which attributes to use when scanning for the plc
        /// </summary>
        HMISourceCommunicationNetworkScanFlags ScanFlags { get; set; }

        /// <summary>
        /// Determines which target type the plc which is searched for must donate
        /// </summary>
        string PlcTargetType { get; set; }
        /// <summary>
        /// Determines which target id the plc which is searched for must donate
        /// </summary>
        string PlcTargetId { get; set; }
        /// <summary>
        /// Determines which target version the plc which is searched for must donate
        /// </summary>
        string PlcTargetVersion { get; set; }
        /// <summary>
        /// Determines which target device the plc which is searched for must donate
        /// </summary>
        string PlcChildOf { get; set; }
    }
}
