using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// Describes the login settings which are used when establishing a connection via a network scan
    /// </summary>
    [ReleasedInterface]
    public interface IHMISourceCommunicationLoginSettings
    {
        /// <summary>
        /// Type of login to use when establishing the communication
        /// </summary>
        HMISourceCommunicationLoginType LoginType { get; set; }

        /// <summary>
        /// The credentials that should be used when connecting with the PLC
        /// </summary>
        IHMICredentials Credentials { get; }
    }
}
