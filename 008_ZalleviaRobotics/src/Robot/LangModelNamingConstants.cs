/*
 * Holds name parts for GVL-related identifiers: suffixes built from Gvl, such as "_GVL",
 * "_VarInfo_GVL", "_ERROR_GVL" and "_WARNING_GVL", plus two fixed variable names.
 */
namespace Zallevia.Robotics.Robot
{
    internal static class LangModelNamingConstants
    {
        internal static readonly string Gvl = "GVL";
        internal static readonly string VarInfo = "VarInfo";
        /// <summary>
        /// Static initializers run in declaration order, so Gvl and VarInfo must stay above the
        /// suffixes built from them.
        /// </summary>
        internal static readonly string GvlSuffix = string.Format("_{0}", Gvl);
        internal static readonly string VarInfoGvlSuffix = string.Format("_{0}{1}", VarInfo, GvlSuffix);
        internal static readonly string ErrorGvlSuffix = string.Format("_ERROR{0}", GvlSuffix);
        internal static readonly string WarningGvlSuffix = string.Format("_WARNING{0}", GvlSuffix);
        internal static readonly string VarInfo_VariablesArrayVarName = "Variables";
        internal static readonly string VarInfo_VariablesCountVarName = "VariablesCount";
    }
}
