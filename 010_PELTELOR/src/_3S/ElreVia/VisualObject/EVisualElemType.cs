using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>Kinds of visual elements to take into account
    /// </summary>
    [Flags]
    public enum EVisualElemType : byte
    {
        /// <summary>Normal elements
        /// </summary>
        [ReleasedEnumMember]
        Normal = 0x1,

        /// <summary>Nested elements
        /// </summary>
        [ReleasedEnumMember]
        NestedElements = 0x2,

        /// <summary>Sub elements
        /// </summary>
        [ReleasedEnumMember]
        SubElements = 0x4,

        /// <summary>All kinds of elements
        /// </summary>
        [ReleasedEnumMember]
        All = 0xFF
    }
}
