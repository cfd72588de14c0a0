using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// ElreVia possibilities for Overlay not usable
    /// </summary>
    public enum EOverlayNotUsableReason
    {
        /// <summary>
        /// Overlay is usable
        /// </summary>
        [ReleasedEnumMember]
        Usable,
        /// <summary>
        /// Overlay is not usable
        /// </summary>
        [ReleasedEnumMember]
        NotUsable,
        /// <summary>
        /// No target present in project
        /// </summary>
        [ReleasedEnumMember]
        NoTargetsPresent,
        /// <summary>
        /// Overlay not supported
        /// </summary>
        [ReleasedEnumMember]
        TargetSupport,
        /// <summary>
        /// Not supported by compiler
        /// </summary>
        [ReleasedEnumMember]
        CompilerVersion,
        /// <summary>
        /// Own visu profile no supported
        /// </summary>
        [ReleasedEnumMember]
        VisuProfileVersion
    }
}
