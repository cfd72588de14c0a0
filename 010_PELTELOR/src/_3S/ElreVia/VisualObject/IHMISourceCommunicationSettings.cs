using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// Describes how an HMI should communicate with its associated source PLC
    /// </summary>
    [ReleasedInterface]
    public interface IHMISourceCommunicationSettings
    {
        /// <summary>
        /// Type of source communication to use to establish the communication
        /// </summary>
        HMISourceCommunicationType CommunicationType { get; set; }

        /// <summary>
        /// Settings for the network scan
        /// </summary>
        IHMISourceCommunicationNetworkScanSettings ScanSettings { get; }

        /// <summary>
        /// Settings for the login which is performed on a network scan
        /// </summary>
        IHMISourceCommunicationLoginSettings LoginSettings { get; }
    }
}
