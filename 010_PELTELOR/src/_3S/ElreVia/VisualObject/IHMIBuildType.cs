using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// Possible actions for a HMI build
    /// </summary>
    [ReleasedInterface]
    public interface IHMIBuildType
    {
        /// <summary>
        /// Type of build
        /// </summary>
        HMIBuildType BuildType { get; set; }

        /// <summary>
        /// Destination path of package if BuildHMIPackage was chosen as BuildType
        /// </summary>
        string HMIPackagePath { get; set; }
    }
}
