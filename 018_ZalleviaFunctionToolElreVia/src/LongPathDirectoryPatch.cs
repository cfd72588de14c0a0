/*
 * Harmony prefix for an Exists method: it sets the result from this tool's
 * LongPathDirectory.Exists and returns false, so the original method body is skipped.
 */
using System.Reflection;

namespace Zallevia.FunctionTool.ElreVia
{
    internal class LongPathDirectoryPatch
    {
        // ReSharper disable once UnusedMember.Local
        internal static bool Exists(ref bool __result, MethodBase __originalMethod, string path)
        {
            __result = _3S.ElreVia.Utilities.LongPathDirectory.Exists(path);
            return false;
        }
    }
}
