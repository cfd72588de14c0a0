using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// Denotes whether to use a network scan to establish the communicate with the PLC
    /// </summary>
    public enum HMISourceCommunicationType
    {
        /// <summary>
        /// Use an automatic address configuration to establish the communication
        /// </summary>
        [ReleasedEnumMember]
        AutomaticAddressConfiguration = 0,
        /// <summary>
        /// Use a network scan to establish the communication
        /// </summary>
        [ReleasedEnumMember]
        NetworkScan = 1,
    }

    /// <summary>
    /// Denotes which login type to use when authenticating on the PLC
    /// </summary>
    public enum HMISourceCommunicationLoginType
    {
        /// <summary>
        /// Don't login at all
        /// </summary>
        [ReleasedEnumMember]
        [Obsolete("This Loginmode is no longer supported as it does not work with runtimes of versions of at least 3.5.2.0")]
        NoLogin = 0,
        /// <summary>
        /// Use the preconfigured credentials as specified in <see cref="IHMICredentials"/>
        /// </summary>
        [ReleasedEnumMember]
        CredentialsInProject = 1,
        /// <summary>
        /// Use the credentials as set during runtime of the HMI
        /// </summary>
        [ReleasedEnumMember]
        CredentialsAtRuntime = 2,
    }

    /// <summary>
    /// Denotes whether to use a network scan to establish the communicate with the PLC
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2217:DoNotMarkEnumsWithFlags", Justification = "We mark the enum with flags")]
    [Flags]
    public enum HMISourceCommunicationNetworkScanFlags : uint
    {
        /// <summary>
        /// None of the below specifications
        /// </summary>
        [ReleasedEnumMember]
        None = 0,
        /// <summary>
        /// Specify the target type
        /// </summary>
        [ReleasedEnumMember]
        ByType = 1U << 0,
        /// <summary>
        /// Specify the target version
        /// </summary>
        [ReleasedEnumMember]
        ByVersion = 1U << 1,
        /// <summary>
        /// Specify the target id
        /// </summary>
        [ReleasedEnumMember]
        ById = 1U << 2,
        /// <summary>
        /// Specify the plc name
        /// </summary>
        [ReleasedEnumMember]
        ByNodeName = 1U << 3,
        /// <summary>
        /// Specify that the plc must be a direct child of the pc
        /// </summary>
        [ReleasedEnumMember]
        ForDirectChildOfUs = 1U << 4,
        /// <summary>
        /// Specify that the plc must be a direct child of a device with a specific address
        /// </summary>
        [ReleasedEnumMember]
        ForDirectChildOfAddr = 1U << 5,

        /// <summary>
        /// Connect even with multiple matches
        /// </summary>
        [ReleasedEnumMember]
        ForFirstMatch = 1U << 16,

        /// <summary>
        /// Connect only if exact one match was found
        /// </summary>
        [ReleasedEnumMember]
        ForExactMatch = 1U << 17,
    }
}
