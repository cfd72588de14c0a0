using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// Settings on how to communicate with the online connection
    /// </summary>
    [ReleasedInterface]
    public interface ICommunicationSettings : IGenericObject
    {
        /// <summary>
        /// The name of the device to connect to.
        /// </summary>
        string DeviceName { get; set; }
        /// <summary>
        /// The name of the gateway to route the message through.
        /// Never assign this to null. Set to empty string to indicate that no gateway should be used
        /// </summary>
        String GatewayName { get; set; }
        /// <summary>
        /// The Guid representing the gateway to route the message through.
        /// Never assign this to null. Set to Guid.Empty to indicate that no gateway should be used
        /// </summary>
        Guid GatewayGuid { get; set; }

        /// <summary>
        /// Native address of the device
        /// </summary>
        IDeviceAddress DeviceAddress { get; set; }
    }
}
