/*
 * Prefix for a directory-existence check that asks a reflected LongPathUtils.ExistsEntry helper
 * first; setting __result and returning false skips the original check, while returning true lets
 * it run.
 */
using System.Reflection;

namespace ElreviaStarter;

internal class LongPathDirectoryPatch
{
    internal static bool Exists(ref bool __result, MethodBase __originalMethod, string path)
    {
        var longPathUtilsExistEntry = __originalMethod.DeclaringType?.Assembly
            .GetType("_3S.ElreVia.Utilities.LongPathUtils")
            ?.GetMethod("ExistsEntry", BindingFlags.NonPublic | BindingFlags.Static);

        if (longPathUtilsExistEntry == null) return true;

        if (ExistsEntry(longPathUtilsExistEntry, path, out var isDirectory))
        {
            __result = isDirectory;
            return false;
        }

        // Paths over 256 characters that the helper did not find are reported missing instead of
        // reaching the original check.
        if (path.Length > 256)
        {
            __result = false;
            return false;
        }

        return true;
    }

    private static bool ExistsEntry(MethodInfo longPathUtilsExistEntry, string path, out bool isDirectory)
    {
        var args = new object[] {path, false};
        var result = (bool) longPathUtilsExistEntry.Invoke(null, args);
        isDirectory = (bool) args[1];
        return result;
    }
}
