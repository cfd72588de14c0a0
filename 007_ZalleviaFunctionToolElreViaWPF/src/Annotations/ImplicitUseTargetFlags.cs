/*
 * Target flags that combine: Itself, Members, or both as WithMembers (value 3).
 */
using System;

namespace Zallevia.FunctionTool.ElreViaWPF.Annotations {
    [Flags]
    public enum ImplicitUseTargetFlags {
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members
    }
}
