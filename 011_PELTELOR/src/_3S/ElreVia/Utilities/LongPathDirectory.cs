using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Linq;
using _3S.ElreVia.PInvoke;

namespace _3S.ElreVia.Utilities
{
    public static class LongPathDirectory
    {
        public static void CreateDirectory(string stPath, bool bCreateParents = true,
            bool bThrowIfAlreadyExists = false)
        {
            string stParent = LongPath.GetDirectoryName(stPath);
            if (bCreateParents)
            {
                if (!Exists(stParent))
                {
                    CreateDirectory(stParent, true, false);
                }
            }
            bool bResult = Kernel32.CreateDirectory(LongPathUtils.NormalizeLongPath(stPath, "path"), IntPtr.Zero);
            if (!bResult)
            {
                int nErr = Marshal.GetLastWin32Error();
                if (bThrowIfAlreadyExists || nErr != (int)Kernel32Error.AlreadyExists || !Exists(stPath))
                {
                    throw LongPathUtils.CreateException(nErr, "path");
                }
            }
        }

        public static void Delete(string stDirPath, bool bRecursive = false, bool bChangePermissions = false,
            bool bIgnoreNonExisting = false, bool bKeepRootDir = false)
        {
            DeleteStubbornly(stDirPath, bRecursive, bChangePermissions, bIgnoreNonExisting, bKeepRootDir, 1);
        }

        /// <summary>
        /// Workarounds persistent issues with "remove directory" suceeding or failing and 
        /// timing where directory contents is apparently still removed.
        /// </summary>
        /// <param name="stDirPath">Directory to be deleted</param>
        /// <param name="bRecursive">Delete sub directories and files</param>
        /// <param name="bChangePermissions">Change ACLs</param>
        /// <param name="bIgnoreNonExisting">Skip action on non existing directory</param>
        /// <seealso cref="LongPathDirectory.Delete"/>
        public static void DeleteStubbornly(string stDirPath, bool bRecursive = false, bool bChangePermissions = false,
    bool bIgnoreNonExisting = false, bool bKeepRootDir = false, int nRetries = 10)
        {
            if (nRetries <= 0)
            {
                throw new ArgumentOutOfRangeException("nRetries");
            }
            Exception exLast = null;
            if (bIgnoreNonExisting && !Exists(stDirPath))
            {
                return;
            }
            string stNormalized = LongPathUtils.NormalizeLongPath(stDirPath, "path");

            for (int i = 1; i <= nRetries; i++)
            {
                if (i >= 3)
                {
                    Thread.Sleep(Math.Max(1 << i, 500));
                }
                bool bSuccess = true;
                if (bRecursive)
                {
                    foreach (string stSubDir in EnumerateDirectories(stDirPath))
                    {
                        try
                        {
                            FileAttributes attrSub;
                            bool bIsLink = LongPathUtils.TryGetDirectoryAttributes(
                                LongPathUtils.NormalizeLongPath(stSubDir, "path"), out attrSub) == 0
                                && (attrSub & FileAttributes.ReparsePoint) != 0;
                            DeleteStubbornly(stSubDir, !bIsLink, bChangePermissions, true, false, 1);
                        }
                        catch (IOException e)
                        {
                            if (exLast == null)
                            {
                                exLast = e;
                            }
                            bSuccess = false;
                        }
                    }

                    foreach (string stFile in EnumerateFiles(stDirPath))
                    {
                        try
                        {
                            LongPathFile.Delete(stFile, bChangePermissions, true);
                        }
                        catch (IOException e)
                        {
                            if (exLast == null)
                            {
                                exLast = e;
                            }
                            bSuccess = false;
                        }
                    }

                }
                if (bKeepRootDir)
                {
                    if (!Exists(stDirPath) && !bIgnoreNonExisting)
                    {
                        throw LongPathUtils.CreateException(Kernel32Error.PathNotFound, stDirPath);
                    }
                    if (bSuccess)
                    {
                        return;
                    }
                }

                if (bChangePermissions)
                {
                    try
                    {
                        LongPathUtils.SetReadWrite(stDirPath, stNormalized);
                    }
                    catch (IOException e)
                    {
                        if (exLast == null)
                        {
                            exLast = e;
                        }
                        bSuccess = false;
                    }
                }
                if (Kernel32.RemoveDirectory(stNormalized))
                {
                    return;
                }
                if (exLast == null)
                {
                    exLast = LongPathUtils.CreateExceptionFromGetLastWin32Error("path");
                }
                bSuccess = false;
            }
            if (exLast != null)
            {
                throw exLast;
            }
        }

        /// <summary>
        /// Recursively deletes a directory including its contents and may use longpath if required.
        /// </summary>
        /// <param name="stDir">Path to directory</param>
        /// <param name="bManglePermissions">Change permissions before deleting</param>
        /// <returns>True on deletion success, also in case folder does not exist; false otherwise.</returns>
        public static bool SafeDeleteDir(string stDir, bool bManglePermissions = true)
        {
            try
            {
                DeleteStubbornly(stDir, true, bManglePermissions, true);
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(string.Format("Exception in SafeDeleteDir({0}):", stDir));
                System.Diagnostics.Debug.WriteLine(ex);
            }
            System.Diagnostics.Debug.WriteLine(string.Format("Could not recover from last exception, giving up on {0}.", stDir));
            return false;
        }

        /// <summary>
        /// Determines whether the given path refers to an existing directory on disk.
        /// </summary>
        /// <param name="path">Path to test</param>
        /// <returns>True if path refers to existing directory</returns>
        /// <seealso cref="LongPathFile.Exists(string)"/>
        /// <seealso cref="Directory.Exists(string)"/>        
        public static bool Exists(string path)
        {
            bool bIsDirectory;
            if (LongPathUtils.ExistsEntry(path, out bIsDirectory))
            {
                Debug.Assert(path.Length > 256 || bIsDirectory == Directory.Exists(path));
                return bIsDirectory;
            }
            else
            {
                Debug.Assert(path.Length > 256 || !Directory.Exists(path));
                return false;
            }
        }

        /// <summary>
        /// Enumerates all sub directories.
        /// </summary>
        /// <param name="stPath">Path of parent directory.</param>
        public static string[] GetDirectories(string stPath, string searchPattern, SearchOption searchOption)
        {
            return new List<string>(EnumerateDirectories(stPath, searchPattern, searchOption)).ToArray();
        }

        /// <summary>
        /// Gets all file names in a directory matching a pattern.
        /// </summary>
        /// <param name="stPath">Path of containing directory</param>
        /// <param name="searchPattern">Pattern to match relative to path beginning with <paramref name="stPath"/></param>
        /// <param name="searchOption">Recursion flags, see <see cref="SearchOption"/></param>
        /// <returns>List of file paths as array</returns>
        public static string[] GetFiles(string stPath, string searchPattern, SearchOption searchOption)
        {
            return new List<string>(EnumerateFiles(stPath, searchPattern, searchOption)).ToArray();
        }

        /// <summary>
        /// Gets all file system entries matching a search pattern, including file names and directory names.
        /// </summary>
        /// <param name="stPath">Path of folder to be searched.</param>
        /// <param name="searchPattern">Pattern relative to path</param>
        /// <param name="searchOption">Search options, can also control recursion into sub directories, see <see cref="SearchOption"/></param>
        /// <returns>Array of file paths</returns>
        public static string[] GetFileSystemEntries(string stPath, string searchPattern, SearchOption searchOption)
        {
            return new List<string>(EnumerateFileSystemEntries(stPath, searchPattern, searchOption)).ToArray();
        }

        /// <summary>
        /// Enumerates all directories of a folder.
        /// </summary>
        /// <param name="stPath">Search path that may long beyond MAX_PATH chars</param>
        /// <param name="searchPattern">Optional search pattern, otherwise all sub directories are listed</param>
        /// <param name="searchOption">Also list directories from sub directories</param>
        /// <returns>An enumerator that iterates all matching directory paths</returns>
        public static IEnumerable<string> EnumerateDirectories(string stPath, string searchPattern = null,
            SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            return EnumerateFileSystemEntries(stPath, searchPattern, searchOption, true, false);
        }

        /// <summary>
        /// This method returns an enumerable that iterates all file paths within a given directory that match a pattern.
        /// </summary>
        /// <param name="stPath">Search path that may long beyond MAX_PATH chars</param>
        /// <param name="searchPattern">Optional search pattern, otherwise all files are listed</param>
        /// <param name="searchOption">Also list files from sub directories</param>
        /// <returns>An enumerator that iterates all matching file paths</returns>
        public static IEnumerable<string> EnumerateFiles(string stPath, string searchPattern = null,
            SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            return EnumerateFileSystemEntries(stPath, searchPattern, searchOption, false, true);
        }

        /// <summary>
        /// This method returns an enumerable that iterates all file paths within a given directory that match a pattern.
        /// </summary>
        /// <param name="stPath">Search path that may long beyond MAX_PATH chars</param>
        /// <param name="stSearchPattern">Optional search pattern, otherwise all is listed, directories and files</param>
        /// <param name="searchOption">Also list files from sub directories</param>
        /// <returns>An enumerator that iterates all matching file paths</returns>
        public static IEnumerable<string> EnumerateFileSystemEntries(string stPath, string stSearchPattern = null,
            SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            return EnumerateFileSystemEntries(stPath, stSearchPattern, searchOption, true, true);
        }

        private static IEnumerable<string> EnumerateFileSystemEntries(string stPath, string stSearchPattern,
            SearchOption searchoption, bool bListDirs, bool bListFiles)
        {
            Debug.Assert(bListDirs | bListFiles);
            string stNormalizedSearchPattern = LongPathUtils.NormalizeSearchPattern(stSearchPattern);
            string stNormalizedPath = LongPathUtils.NormalizeLongPath(stPath, "path");

            FileAttributes attr;
            int nErr = LongPathUtils.TryGetDirectoryAttributes(stNormalizedPath, out attr);
            if (nErr != 0)
            {
                throw LongPathUtils.CreateException(nErr, "path");
            }
            return FindFileEnumerator(stNormalizedPath, stNormalizedSearchPattern, bListDirs, bListFiles,
                searchoption == SearchOption.AllDirectories);
        }

        private static IEnumerable<string> FindFileEnumerator(string normalizedPath, string normalizedSearchPattern,
            bool bListDirs, bool bListFiles, bool bRecursive)
        {
            string directory = LongPathUtils.RemoveLongPathPrefix(normalizedPath);
            // if we are recursive and if our search pattern does not represent all files (which could be a big subset of all files)
            // example; AccessRights.xml, *.* or *
            bool fNeedExtraRecursiAndAllPass = bRecursive && normalizedSearchPattern != "*";

            // We started from a single path
            string normalizedPathToFind = Path.Combine(normalizedPath, normalizedSearchPattern);
            WIN32_FIND_DATA data;
            int nError;

            using (var handle = Kernel32.FindFirstFile(normalizedPathToFind, out data))
            {
                if (handle.IsInvalid)
                {
                    nError = Marshal.GetLastWin32Error();
                    // Fail unless nothing was found.
                    if (nError != (int)Kernel32Error.FileNotFound)
                    {
                        throw LongPathUtils.CreateException(nError, "path");
                    }
                }
                else
                {
                    do
                    {
                        string currentFileName = data.cFileName;

                        if ((data.dwFileAttributes & FileAttributes.Directory) != 0)
                        {
                            if (currentFileName != "." && currentFileName != "..")
                            {
                                if (bListDirs)
                                {
                                    yield return Path.Combine(directory, currentFileName);
                                }
                                if (bRecursive && !fNeedExtraRecursiAndAllPass)
                                {
                                    foreach (string p in FindFileEnumerator(Path.Combine(normalizedPath, currentFileName),
                                            normalizedSearchPattern, bListDirs, bListFiles, bRecursive))
                                    {
                                        yield return p;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (bListFiles)
                            {
                                yield return Path.Combine(directory, currentFileName);
                            }
                        }
                    } while (Kernel32.FindNextFile(handle, out data));

                    nError = Marshal.GetLastWin32Error();

                    // Return only if not ERROR_NO_MORE_FILES. Throw otherwise
                    if (nError != (int)Kernel32Error.NoMoreFiles)
                    {
                        throw LongPathUtils.CreateException(nError, "path");
                    }
                }
            }

            if (fNeedExtraRecursiAndAllPass)
            {
                string normalizedPathAll = Path.Combine(normalizedPath, "*");
                using (var handle = Kernel32.FindFirstFile(normalizedPathAll, out data))
                {
                    if (handle.IsInvalid)
                    {
                        nError = Marshal.GetLastWin32Error();
                        if (nError != (int)Kernel32Error.FileNotFound)
                        {
                            throw LongPathUtils.CreateException(nError, "path");
                        }
                        yield break;
                    }

                    do
                    {
                        if ((data.dwFileAttributes & FileAttributes.Directory) != 0)
                        {
                            string currentFileName = data.cFileName;
                            if (currentFileName != "." && currentFileName != "..")
                            {
                                foreach (string p in FindFileEnumerator(Path.Combine(normalizedPath, currentFileName),
                                        normalizedSearchPattern, bListDirs, bListFiles, bRecursive))
                                {
                                    yield return p;
                                }
                            }
                        }
                    } while (Kernel32.FindNextFile(handle, out data));

                    nError = Marshal.GetLastWin32Error();
                    if (nError != (int)Kernel32Error.NoMoreFiles)
                    {
                        throw LongPathUtils.CreateException(nError, "path");
                    }
                }
            }
        }
    }
}
