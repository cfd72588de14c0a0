/*
 * The Open overload of LongPathFile that takes System.IO.FileOptions.
 */
using System.IO;
using _3S.ElreVia.PInvoke;

namespace _3S.ElreVia.Utilities
{
    public static partial class LongPathFile
    {
        internal static AuthFileStream Open(string stPath, FileMode mode, FileAccess access,
            FileShare share, int bufferSize, FileOptions options, bool bSkipAuthentication)
        {
            if (stPath.Length < 260)
            {
                return new AuthFileStream(stPath, mode, access, share, bufferSize == 0 ? 1024 : bufferSize, options, bSkipAuthentication);
            }
            // The FileOptions values are the Win32 FILE_FLAG_* values of CreateFile.
            return Open(stPath, mode, access, share, bufferSize, (FileFlagsAndAttributes)options, bSkipAuthentication);
        }
    }
}
