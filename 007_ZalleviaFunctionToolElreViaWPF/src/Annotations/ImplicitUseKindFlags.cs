/*
 * Flags for kinds of implicit use that can be combined bitwise.
 */
using System;

namespace Zallevia.FunctionTool.ElreViaWPF.Annotations {
    [Flags]
    public enum ImplicitUseKindFlags {
        /// <summary>
        /// Equals 7, the three lowest bits; InstantiatedNoFixedConstructorSignature (8) is left
        /// out.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8
    }
}
