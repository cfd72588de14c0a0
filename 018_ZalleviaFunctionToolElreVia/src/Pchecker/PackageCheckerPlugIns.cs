/*
 * Checks that each plug-in package found in ELREVIA folders beside this tool is recorded as
 * installed in the package database. The base constructor finds the database from the installation
 * directory in args[0]. The base Check opens it, loads the installed packages and passes them to
 * InnerCheck here. InnerCheck scans the folders, reads each package's id and version from its
 * companion INI file, and reports packages whose id is absent or installed only at a lower
 * version. When no database was found the installed list is empty, so every readable package is
 * reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Zallevia.FunctionTool.ElreVia.Pchecker
{
    public class PackageCheckerPlugIns : PackageCheckerBase
    {
        /// <summary>
        /// Name of the folder, one level below each sibling directory, that is searched for
        /// *.package files.
        /// </summary>
        private const string _ELREVIA = "ELREVIA";

        /// <summary>
        /// Win32 INI reader; when the key is missing it writes the given default, here an empty
        /// string, into the buffer.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]

        public static extern uint GetPrivateProfileString(
                        string lpAppName,
                        string lpKeyName,
                        string lpDefault,
                        StringBuilder lpReturnedString,
                        uint nSize,
                        string lpFileName);

        /// <summary>
        /// The factory picks this checker when args[1] is "plug-ins"; args[0] must still be the
        /// installation directory for the base constructor.
        /// </summary>
        public PackageCheckerPlugIns(params object[] args) : base(args)
        {
        }

        /// <summary>
        /// Check necessary plugin packege is installed
        /// </summary>
        /// <param name="installedPackages">The installed packages.</param>
        /// <param name="missingPackages">out missing package name</param>
        /// <returns></returns>
        protected override bool InnerCheck(PackageInstallationInfo[] installedPackages, out List<string> missingPackages)
        {
            missingPackages = new List<string>();

            // Buffer shared by both INI reads; each call overwrites it and is limited to its
            // 1024-character capacity.
            var result = new StringBuilder(1024);

            #region from folder
            // Directory one level above the folder holding this assembly; its subdirectories are
            // the ones searched.
            var entryAssemblyPath = System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath));
            var dir = new DirectoryInfo(entryAssemblyPath);

            var subdirs = dir.GetDirectories();
            foreach (var subdir in subdirs)
            {
                var qq = subdir.GetDirectories(_ELREVIA).SelectMany(i => i.GetFiles("*.package"));

                foreach (var file in qq)
                {
                    try
                    {
                        // The companion file sits beside the package with .ini appended, e.g.
                        // Foo.package.ini; packages without it are skipped with no report.
                        var _package_file_path_ = file.FullName + ".ini";
                        if (System.IO.File.Exists(_package_file_path_))
                        {
                            GetPrivateProfileString("package", "id", ""/*default*/, result, (uint)result.Capacity, _package_file_path_);
                            // An empty or malformed id or version throws here and is reported by
                            // the catch below instead of stopping the scan.
                            Guid id = Guid.Parse(result.ToString().Trim().ToLower());

                            GetPrivateProfileString("package", "version", ""/*default*/, result, (uint)result.Capacity, _package_file_path_);
                            Version version = Version.Parse(result.ToString().Trim().ToLower());

                            // A package counts as present when some installed entry has the same
                            // id and an equal or higher version, e.g. installed 1.3 satisfies a
                            // required 1.2.
                            if (!installedPackages.Any(i => i.Id == id && i.Version >= version))
                            {
                                var ext = file.Name;
                                string[] extSuffix = new string[] { file.Extension };
                                foreach (var suffix in extSuffix)
                                {
                                    if (ext.EndsWith(suffix))
                                    {
                                        ext = ext.Substring(0, ext.Length - suffix.Length);
                                    }
                                }

                                // Names that already carry a version keep their form, e.g.
                                // Foo_1.2.3; otherwise the INI version is appended, giving Foo
                                // [1.2].
                                if (VersionPattern.IsMatch(ext))
                                {
                                    missingPackages.Add(ext);
                                }
                                else
                                {
                                    missingPackages.Add(ext + $" [{version}]");
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        missingPackages.Add("[" + subdir.Name + "] " + file.Name + " decoding error: " + ex.Message);
                    }
                }
            }

            #endregion

            return missingPackages.Count == 0;
        }
    }
}
