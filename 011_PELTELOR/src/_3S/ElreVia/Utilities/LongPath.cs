/*
 * String helpers for Windows-style paths that split off names themselves instead of calling
 * System.IO.Path for them. IsPathRooted and Combine forward to System.IO.Path. GetFileName and
 * GetDirectoryName turn '/' into '\' and cut at the last backslash, with special cases for drive
 * letters and UNC shares. Both run CheckForInvalidPathChars first, and both hand null and some
 * degenerate inputs to System.IO.Path so that those cases behave as the framework does.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Microsoft.Win32.SafeHandles;
using _3S.ElreVia.PInvoke;

using PInvoke = _3S.ElreVia.PInvoke;

namespace _3S.ElreVia.Utilities
{
    public static class LongPath
    {
        public static bool IsPathRooted(string stPath)
        {
            return System.IO.Path.IsPathRooted(stPath);
        }

        public static string Combine(string stFirstPart, string stSecondPart)
        {
            return System.IO.Path.Combine(stFirstPart, stSecondPart);
        }

        public static void CheckForInvalidPathChars(string stPath)
        {
            foreach (char c in stPath)
            {
                // Control characters up to U+001F and the characters " < > | are passed one at a
                // time to System.IO.Path.GetFileName, so any exception comes from that framework
                // call; the method itself returns nothing.
                if (((c <= '\u001f') || (c == '"')) || (c == '<') || (c == '>') || (c == '|'))
                {
                    // inspired by internal System.IO.Path.CheckInvalidPathChars
                    System.IO.Path.GetFileName(new string(c, 1));
                }
            }
        }

        public static string GetFileName(string stPath)
        {
            // Inputs of two characters or fewer, such as C:, skip the invalid-character check and
            // take the framework result.
            if (stPath == null || stPath.Length <= 2)
            {
                return System.IO.Path.GetFileName(stPath);
            }

            CheckForInvalidPathChars(stPath);
            string stNormalized = stPath.Replace('/', '\\');

            if (stNormalized.EndsWith("\\"))
            {
                return "";
            }

            int nLastIndex = stNormalized.LastIndexOf('\\');
            // With no backslash but a drive prefix, e.g. C:file.txt, index 1 makes the result
            // file.txt; with no prefix the index stays -1 and the whole string is returned.
            if (nLastIndex < 0 && stNormalized.Length >= 2 && stNormalized[1] == ':')
            {
                nLastIndex = 1;
            }

            return stNormalized.Substring(nLastIndex + 1);
        }

        public static string GetDirectoryName(string stPath)
        {
            if (string.IsNullOrWhiteSpace(stPath))
            {
                // For compatibility
                return System.IO.Path.GetDirectoryName(stPath);
            }

            string stNormalized = stPath.Replace('/', '\\');

            if (stNormalized.StartsWith(":") || stNormalized.StartsWith("\\:"))
            {
                // .NET also chokes at this, enable dummy throw
                return System.IO.Path.GetDirectoryName(stNormalized.Substring(0, Math.Min(stNormalized.Length, 255)));
            }

            // The inputs C:\, C: and a lone backslash are roots and have no parent, so null is
            // returned.
            if ((stNormalized.Length == 3 && stNormalized[1] == ':' && stNormalized[2] == '\\') ||
                (stNormalized.Length == 2 && stNormalized[1] == ':') ||
                (stNormalized.Length == 1 && stNormalized[0] == '\\'))
            {
                // Assume root
                return null;
            }

            CheckForInvalidPathChars(stPath);
            int nLastIndex;

            if (stNormalized.StartsWith(@"\\"))
            {
                // It's a share
                while (stNormalized.StartsWith(@"\\\"))
                {
                    stNormalized = stNormalized.Substring(1); // Triple backslash is root
                }
                if (stNormalized.Length == 2)
                {
                    return null; // Just \\ or \\\ 
                }
                // For \\host\share\dir this is 6, the slash after the host name.
                int nSecondSlash = stNormalized.IndexOf('\\', 2);
                if (nSecondSlash == -1 || nSecondSlash == 2 || stNormalized.Length == nSecondSlash - 1)
                {
                    // \\x or \\
                    // e.g. \\host, \\x, \\ (root/slash missing)
                    return null;
                }
                if (stNormalized.IndexOf('\\', nSecondSlash + 1) == -1)
                {
                    // Second slash exists and nothing follows, assume root, e.g. \\host\, \\x\y, \\x\ etc.
                    return null;
                }
            }
            // Past the share checks, \\host\share\dir gives 12 here and the result \\host\share;
            // C:\a\b gives 4 and C:\a.
            nLastIndex = stNormalized.LastIndexOf('\\');
            // Worked cases: C:dir gives 2 and C:, C:\dir gives 3 and C:\, and \dir gives 1 and \.
            if (nLastIndex == -1 && stNormalized.Length >= 2 && stNormalized[1] == ':')
            {
                // Drive letter w/o slash, also root
                nLastIndex = 2;
            }
            else if (nLastIndex == 2 && stNormalized[1] == ':')
            {
                // Drive letter with slash
                nLastIndex = 3;
            }
            else if (nLastIndex == 0)
            {
                // Backslash at start, e.g. "\path\etc"
                nLastIndex = 1;
            }

            if (nLastIndex == -1)
            {
                // No slash
                return "";
            }
            // The result keeps backslashes even when the input used forward slashes, e.g. C:/a/b
            // gives C:\a.
            return stNormalized.Substring(0, nLastIndex);
        }
    }
}
