using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>Values for the availability of a visualization for a certain display variant.
    /// </summary>
    [Flags]
    public enum EDisplayVariant
    {
        /// <summary>No (explicit) target
        /// </summary>
        [ReleasedEnumMember]
        None = 0,

        /// <summary>Display installed on the target for the visualization.
        /// </summary>
        [ReleasedEnumMember]
        TargetVisu = 0x1,

        /// <summary>Visualization displayed in the web browser
        /// </summary>
        [ReleasedEnumMember]
        WebVisu = 0x2,

        /// <summary>Real HMI display
        /// </summary>
        [ReleasedEnumMember]
        HMI = 0x4,
        /// <summary>Direct display and operation in the development environment
        /// </summary>
        [ReleasedEnumMember]
        IntegratedVisualization = 0x8
    }
}
