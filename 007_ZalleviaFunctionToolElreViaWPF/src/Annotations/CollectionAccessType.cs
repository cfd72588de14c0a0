/*
 * Flags for kinds of collection access that can be combined bitwise.
 */
using System;

namespace Zallevia.FunctionTool.ElreViaWPF.Annotations {
    [Flags]
    public enum CollectionAccessType {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        /// <summary>
        /// Has the value 6, so it also includes the ModifyExistingContent bit.
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4
    }
}
