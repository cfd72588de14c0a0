/*
 * Shared helpers of LongPathFile and LongPathDirectory: paths are made absolute and given the
 * \\?\ prefix (\\?\UNC\ for shares) that lifts the 260-character limit of the kernel32 calls,
 * and Win32 error codes become the exceptions System.IO throws for them. 013 and 018 look
 * ExistsEntry up by reflection under this type's full name.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using _3S.ElreVia.PInvoke;

namespace _3S.ElreVia.Utilities
{
    internal static class LongPathUtils
    {
        internal const string LongPathPrefix = @"\\?\";
        internal const string LongPathUncPrefix = @"\\?\UNC\";
        internal const int MaxLongPath = 32000;

        internal static string NormalizeLongPath(string path, string parameterName)
        {
            if (path == null)
            {
                throw new ArgumentNullException(parameterName);
            }
            if (path.Length == 0)
            {
                throw new ArgumentException("The path is empty.", parameterName);
            }
            if (path.StartsWith(LongPathPrefix, StringComparison.Ordinal))
            {
                return path;
            }

            StringBuilder buffer = new StringBuilder(path.Length + 1);
            uint length = Kernel32.GetFullPathName(path, (uint)buffer.Capacity, buffer, IntPtr.Zero);
            if (length > buffer.Capacity)
            {
                buffer.Capacity = (int)length;
                length = Kernel32.GetFullPathName(path, length, buffer, IntPtr.Zero);
            }
            if (length == 0)
            {
                throw CreateExceptionFromGetLastWin32Error(parameterName);
            }
            if (length > MaxLongPath)
            {
                throw CreateException(Kernel32Error.FilenameExcedRange, parameterName);
            }

            string fullPath = buffer.ToString();
            return fullPath.StartsWith(@"\\", StringComparison.Ordinal)
                ? LongPathUncPrefix + fullPath.Substring(2)
                : LongPathPrefix + fullPath;
        }

        internal static string RemoveLongPathPrefix(string normalizedPath)
        {
            if (normalizedPath.StartsWith(LongPathUncPrefix, StringComparison.Ordinal))
            {
                return @"\\" + normalizedPath.Substring(LongPathUncPrefix.Length);
            }
            if (normalizedPath.StartsWith(LongPathPrefix, StringComparison.Ordinal))
            {
                return normalizedPath.Substring(LongPathPrefix.Length);
            }
            return normalizedPath;
        }

        internal static string NormalizeSearchPattern(string searchPattern)
        {
            return string.IsNullOrEmpty(searchPattern) ? "*" : searchPattern;
        }

        /// <summary>True if a file or directory is at path; isDirectory tells which.</summary>
        internal static bool ExistsEntry(string path, out bool isDirectory)
        {
            isDirectory = false;
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            FileAttributes attributes;
            if (TryGetFileAttributes(NormalizeLongPath(path, "path"), out attributes) != 0)
            {
                return false;
            }
            isDirectory = (attributes & FileAttributes.Directory) != 0;
            return true;
        }

        /// <summary>0 if normalizedPath is a directory (its attributes in attributes), a Win32 error code otherwise.</summary>
        internal static int TryGetDirectoryAttributes(string normalizedPath, out FileAttributes attributes)
        {
            int error = TryGetFileAttributes(normalizedPath, out attributes);
            if (error == 0 && (attributes & FileAttributes.Directory) == 0)
            {
                error = (int)Kernel32Error.PathNotFound;
            }
            return error;
        }

        private static int TryGetFileAttributes(string normalizedPath, out FileAttributes attributes)
        {
            attributes = Kernel32.GetFileAttributes(normalizedPath);
            return (int)attributes == -1 ? Marshal.GetLastWin32Error() : 0;
        }

        /// <summary>Clears the read-only attribute of the entry at path.</summary>
        internal static void SetReadWrite(string path, string normalizedPath)
        {
            FileAttributes attributes;
            int error = TryGetFileAttributes(normalizedPath, out attributes);
            if (error != 0)
            {
                throw CreateException(error, path);
            }
            if ((attributes & FileAttributes.ReadOnly) != 0
                && !Kernel32.SetFileAttributes(normalizedPath, attributes & ~FileAttributes.ReadOnly))
            {
                throw CreateExceptionFromGetLastWin32Error(path);
            }
        }

        internal static FileAccessFlags ToWin32Flags(FileAccess access)
        {
            FileAccessFlags flags = 0;
            if ((access & FileAccess.Read) != 0)
            {
                flags |= FileAccessFlags.GenericRead;
            }
            if ((access & FileAccess.Write) != 0)
            {
                flags |= FileAccessFlags.GenericWrite;
            }
            return flags;
        }

        internal static Exception CreateExceptionFromGetLastWin32Error(string path)
        {
            return CreateException(Marshal.GetLastWin32Error(), path);
        }

        internal static Exception CreateException(Kernel32Error error, string path)
        {
            return CreateException((int)error, path);
        }

        internal static Exception CreateException(int error, string path)
        {
            string message = new Win32Exception(error).Message + " (" + path + ")";
            switch ((Kernel32Error)error)
            {
                case Kernel32Error.FileNotFound:
                    return new FileNotFoundException(message, path);
                case Kernel32Error.PathNotFound:
                    return new DirectoryNotFoundException(message);
                case Kernel32Error.AccessDenied:
                    return new UnauthorizedAccessException(message);
                case Kernel32Error.InvalidParameter:
                case Kernel32Error.InvalidName:
                    return new ArgumentException(message, path);
                case Kernel32Error.FilenameExcedRange:
                    return new PathTooLongException(message);
                default:
                    return new IOException(message, unchecked((int)0x80070000) | error);
            }
        }
    }
}
