/*
 * Performs file operations on paths that may exceed the classic Windows length limit, normalizing
 * each path with LongPathUtils and calling Win32 through the Kernel32 wrappers, with failures
 * turned into exceptions built from the last Win32 error. Move and Copy also carry a companion
 * ".p7s" file along when AuthFileStream.ActionCreateSignatureFile is set, ignoring errors on that
 * step. The opening methods and ReadAllBytes lead to an internal Open: paths under 260 chars
 * become an AuthFileStream built from the path, while longer ones get an authentication check
 * unless skipped, a handle from CreateFile and a stream wrapped around it.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using _3S.ElreVia.PInvoke;

using PInvoke = _3S.ElreVia.PInvoke;


namespace _3S.ElreVia.Utilities
{
    public static partial class LongPathFile
    {
        public static FileAttributes GetAttributes(string stFile)
        {
            string stFileAttributes = LongPathUtils.NormalizeLongPath(stFile, "path");
            FileAttributes attr = PInvoke.Kernel32.GetFileAttributes(stFileAttributes);

            // GetFileAttributes signals failure with INVALID_FILE_ATTRIBUTES, all bits set, which
            // reads as -1 once cast to int.
            if ((int)attr == -1)
            {
                throw LongPathUtils.CreateExceptionFromGetLastWin32Error(stFile);
            }
            return attr;
        }

        public static void SetAttributes(string stFile, FileAttributes attributes)
        {
            string stNormalized = LongPathUtils.NormalizeLongPath(stFile, "path");
            // A false result sends the last Win32 error down two routes: an invalid-parameter code
            // becomes an ArgumentException naming the attributes, and any other code goes through
            // LongPathUtils.CreateException.
            if (!PInvoke.Kernel32.SetFileAttributes(stNormalized, attributes))
            {
                int error = Marshal.GetLastWin32Error();
                if (error == (int)PInvoke.Kernel32Error.InvalidParameter)
                {
                    // Win32 ERROR_INVALID_PARAMETER maps to ArgumentException                    
                    throw new ArgumentException("Invalid File Attributes: " + attributes);
                }
                else
                {
                    throw LongPathUtils.CreateException(error, "stFile");
                }
            }
        }

        /// <summary>
        /// ExistsEntry reports whether anything exists at the path and whether it is a directory,
        /// so this returns true only for an existing non-directory entry.
        /// </summary>
        public static bool Exists(string stFilePath)
        {
            bool bIsDirectory;
            if (LongPathUtils.ExistsEntry(stFilePath, out bIsDirectory))
            {
                // In debug builds the answer is cross-checked against AuthFile.Exists, but only
                // for paths of at most 256 chars.
                Debug.Assert(stFilePath.Length > 256 || AuthFile.Exists(stFilePath) != bIsDirectory);
                return !bIsDirectory;
            }
            else
            {
                Debug.Assert(stFilePath.Length > 256 || !AuthFile.Exists(stFilePath));
                return false;
            }
        }

        /// <summary>
        /// With bIgnoreNonExisting a missing file returns silently; otherwise a missing file
        /// reaches DeleteFile, and its Win32 error becomes the exception.
        /// </summary>
        public static void Delete(string stFilePath, bool bChangePermissions = false, bool bIgnoreNonExisting = false)
        {
            if (bIgnoreNonExisting && !Exists(stFilePath))
            {
                return;
            }

            string stNormalized = LongPathUtils.NormalizeLongPath(stFilePath, "path");

            // When requested, LongPathUtils.SetReadWrite runs with both the caller's path and the
            // normalized path before the delete call, so any change it makes is in place when
            // DeleteFile runs.
            if (bChangePermissions)
            {
                LongPathUtils.SetReadWrite(stFilePath, stNormalized);
            }

            if (!PInvoke.Kernel32.DeleteFile(stNormalized))
            {
                throw LongPathUtils.CreateExceptionFromGetLastWin32Error("path");
            }
        }

        /// <summary>
        /// Reports success both for a missing file and for a completed delete; any exception from
        /// Delete, which runs without permission changes, is written to the debug output and yields
        /// false.
        /// </summary>
        public static bool SafeDeleteFile(string stFile)
        {
            if (!Exists(stFile))
            {
                return true;
            }
            try
            {
                Delete(stFile);
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(string.Format("Exception while deleting {0}:", stFile));
                System.Diagnostics.Debug.WriteLine(ex);
                return false;
            }
        }

        public static void Move(string stSourcePath, string stDestPath)
        {
            string stNormalizedSrc = LongPathUtils.NormalizeLongPath(stSourcePath, "sourcePath");
            string stNormalizedDst = LongPathUtils.NormalizeLongPath(stDestPath, "destinationPath");
            // A failed main move throws at once, so the signature step is reached only after the
            // file itself has moved.
            if (!PInvoke.Kernel32.MoveFile(stNormalizedSrc, stNormalizedDst))
            {
                throw LongPathUtils.CreateExceptionFromGetLastWin32Error("path");
            }
            // The .p7s companion is moved only while AuthFileStream.ActionCreateSignatureFile is
            // set; the MoveFile result is ignored and any exception is swallowed, so a missing or
            // locked signature file does not fail the move.
            try
            {
                if (AuthFileStream.ActionCreateSignatureFile != null)
                {
                    stNormalizedSrc = LongPathUtils.NormalizeLongPath(stSourcePath + ".p7s", "sourcePath");
                    stNormalizedDst = LongPathUtils.NormalizeLongPath(stDestPath + ".p7s", "destinationPath");
                    PInvoke.Kernel32.MoveFile(stNormalizedSrc, stNormalizedDst);
                }
            }
            catch { }
        }

        public static void Copy(string stSourcePath, string stDestPath, bool bOverwrite = false)
        {
            string stNormalizedSrc = LongPathUtils.NormalizeLongPath(stSourcePath, "sourcePath");
            string stNormalizedDst = LongPathUtils.NormalizeLongPath(stDestPath, "destinationPath");
            // CopyFile's third argument means fail-if-exists, hence the negation: with bOverwrite
            // false, an existing destination makes the call fail and this method throw.
            if (!PInvoke.Kernel32.CopyFile(stNormalizedSrc, stNormalizedDst, !bOverwrite))
            {
                throw LongPathUtils.CreateExceptionFromGetLastWin32Error("path");
            }
            // The signature copy uses the same overwrite rule, and its outcome is ignored as in
            // Move.
            try
            {
                if (AuthFileStream.ActionCreateSignatureFile != null)
                {
                    stNormalizedSrc = LongPathUtils.NormalizeLongPath(stSourcePath + ".p7s", "sourcePath");
                    stNormalizedDst = LongPathUtils.NormalizeLongPath(stDestPath + ".p7s", "destinationPath");
                    PInvoke.Kernel32.CopyFile(stNormalizedSrc, stNormalizedDst, !bOverwrite);
                }
            }
            catch { }
        }

        public static AuthFileStream Open(string stPath, FileMode mode)
        {
            // Append gets write-only access and every other mode gets read-write, with no sharing
            // and a 1024-byte buffer.
            FileAccess access = mode == FileMode.Append ? FileAccess.Write : FileAccess.ReadWrite;
            return Open(stPath, mode, access, FileShare.None, 1024, FileOptions.None);
        }

        public static AuthFileStream Open(string stPath, FileMode mode, FileAccess access,
            FileShare share = FileShare.None, int bufferSize = 1024, FileOptions options = FileOptions.None)
        {
            return Open(stPath, mode, access, share, bufferSize, options, false);
        }

        public static AuthFileStream OpenTempFile(string stPath, int bufferSize = 1024)
        {
            // This exact flag pair is what the internal Open compares against, so a path under 260
            // chars gets a stream with FileOptions.DeleteOnClose, while a longer path passes both
            // flags to CreateFile.
            return Open(stPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None, bufferSize,     // Same as File.Create
                FileFlagsAndAttributes.DeleteOnClose | FileFlagsAndAttributes.TemporaryFile);

        }

        /// <summary>
        /// Reads the whole content of the given file.
        /// </summary>
        /// <param name="stPath">File name of file that is to open for reading</param>
        /// <returns>Content of the given file / file stream. </returns>
        public static byte[] ReadAllBytes(string stPath)
        {
            // Public callers always go through authentication; only the internal overload can skip
            // it.
            return ReadAllBytes(stPath, false);
        }

        internal static byte[] ReadAllBytes(string stPath, bool bSkipAuthentication)
        {
            // A buffer size of 0 is replaced by 1024 in Open; FileShare.Read lets other readers
            // keep the file open meanwhile.
            using (AuthFileStream fs = LongPathFile.Open(stPath, FileMode.Open, FileAccess.Read, FileShare.Read,
                0, FileFlagsAndAttributes.None, bSkipAuthentication))
            {
                long lFileLen = fs.Length;
                // A byte array is indexed by int, so longer files are refused before anything is
                // allocated.
                if (lFileLen > int.MaxValue)
                {
                    throw new IOException(Strings.FileTooLong);
                }

                int nFileLen = (int)lFileLen;

                int nOffset = 0;
                byte[] b = new byte[nFileLen];
                // Read may return fewer bytes than asked, so the loop continues from nOffset; e.g.
                // a 3000-byte file read as 2048 and then 952 bytes ends with nOffset at 3000.
                while (nOffset < nFileLen)
                {
                    int n = fs.Read(b, nOffset, nFileLen - nOffset);
                    // Zero bytes before the array is full means the file ended earlier than its
                    // reported Length, so the partial buffer is not returned.
                    if (n == 0)
                    {
                        throw new IOException("EndOfFile");
                    }
                    nOffset += n;
                }

                return b;
            }
        }

        /// <summary>
        /// Opens a file, with flags similar to <see cref="System.IO.File.Open(string, FileMode, FileAccess, FileShare)"/> and
        /// <see cref="PInvoke.Kernel32.CreateFile"/>.
        /// </summary>
        /// <param name="stPath">Path to file, possibly longer than 256 UTF-16 chars.</param>
        /// <param name="mode">File open mode. Can request shared read/write access.<see cref="FileMode"/></param>
        /// <param name="access">File access to request for accessing file. <see cref="FileAccess"/></param>
        /// <param name="share">File share attributes. <see cref="FileShare"/></param>
        /// <param name="bufferSize">Buffer size in bytes, e.g. 1024.</param>
        /// <param name="options">Extended creation flags / atttributes. <see cref="FileFlagsAndAttributes"/></param>
        /// <returns>A <see cref="AuthFileStream"/> the caller must close.</returns>
        public static AuthFileStream Open(string stPath, FileMode mode, FileAccess access,
            FileShare share, int bufferSize, FileFlagsAndAttributes options)
        {
            return Open(stPath, mode, access, share, bufferSize, options, false);
        }

        internal static AuthFileStream Open(string stPath, FileMode mode, FileAccess access,
            FileShare share, int bufferSize, FileFlagsAndAttributes options, bool bSkipAuthentication)
        {
            if (bufferSize == 0)
            {
                bufferSize = 1024;
            }
            // Paths under 260 chars use AuthFileStream's path constructor; longer ones need the
            // normalized form and an explicitly created handle.
            if (stPath.Length < 260)
            {
                if (options == (FileFlagsAndAttributes.TemporaryFile | FileFlagsAndAttributes.DeleteOnClose))  // constant from OpenTempFile
                {
                    // AuthFileStream works only with FileOptions, PInvoke lib is separately usable => constant value fits
                    return new AuthFileStream(stPath, mode, access, share, bufferSize, FileOptions.DeleteOnClose, bSkipAuthentication);
                }
                // Of the flags in options, this branch hands on only whether Overlapped is set.
                return new AuthFileStream(stPath, mode, access, share, bufferSize, options.HasFlag(FileFlagsAndAttributes.Overlapped), bSkipAuthentication);
            }
            else
            {
                // The authentication check runs before the handle exists.
                if (!bSkipAuthentication)
                {
                    AuthFile.CheckAuthenticationLongPath(stPath, mode, access, share);
                }
                SafeFileHandle safeHandle = CreateFile(LongPathUtils.NormalizeLongPath(stPath, "path"), mode,
                    access, share, options);
                return new AuthFileStream(safeHandle, access, bufferSize, options.HasFlag(FileFlagsAndAttributes.Overlapped), stPath, bSkipAuthentication);
            }
        }

        /// <summary>
        /// Converts FileAccess to Win32 access flags and calls CreateFile with no security
        /// attributes and no template file; an invalid handle becomes an exception from the last
        /// Win32 error, so callers only ever get a valid handle.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", 
                    Justification="Orphaned handle due to thrown Exception is invalid")]
        private static SafeFileHandle CreateFile(string stNormalizedPath, FileMode mode, FileAccess access,
            FileShare share, FileFlagsAndAttributes options)
        {

            FileAccessFlags fileAccessFlags = LongPathUtils.ToWin32Flags(access);

            SafeFileHandle handle = Kernel32.CreateFile(stNormalizedPath, fileAccessFlags, share, IntPtr.Zero, mode, options, IntPtr.Zero);
            if (handle.IsInvalid)
            {
                throw LongPathUtils.CreateExceptionFromGetLastWin32Error("path");
            }

            return handle;
        }
    }
}
