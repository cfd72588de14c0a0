using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zallevia.FunctionTool.ElreVia.Pchecker
{
    /// <summary>
    /// Base class of package checker.
    /// </summary>
    public abstract class PackageCheckerBase : IPackageChecker
    {
        protected static readonly Regex VersionPattern = new Regex(@"\d+(\.\d+){1,3}");
        private const string ConnectionString = "Data Source={0}";

        private readonly SQLiteConnection _dbConnection;
        private readonly IPackageRepo _repository;
        private readonly string[] _packageDbSubPaths = { @"ELREVIA\AdditionalFolders\Default" + @"\PackageDB\PackageDb", @"ELREVIA\PackageDB\PackageDb" };

        /// <summary>
        /// Initialize a new instance of the class
        /// </summary>
        /// <param name="args">
        /// Variable list which should contain parameters which are convenient to the inheritor class.
        /// Provide information about installation which should be checked
        /// </param>
        protected PackageCheckerBase(params object[] args)
        {
            if (args == null)
            {
                throw new ArgumentNullException(
                          nameof(args),
                          "PackageCheckerBase constructor argument should contain at least one parameter with installation directory. Currently null"
                          );
            }
            else if (args.Length == 0 || !(args[0] is string))
            {
                throw new ArgumentOutOfRangeException(nameof(args), "PackageCheckerBase constructor argument should contain at least one parameter with installation directory.");
            }

            var elreviaPath = (string)args[0];
            var packageDbPath = elreviaPath.Equals(":memory:")
                ? elreviaPath
                : _packageDbSubPaths
                            .Select(p =>
                            {
                                var dbPath = Path.Combine(elreviaPath, p);
                                return File.Exists(dbPath) ? dbPath : null;
                            }).FirstOrDefault(p => !string.IsNullOrWhiteSpace(p));

            if (packageDbPath == null)
            {
                // We can't check additional packages if the PackageDb file does not exist.
                return;
            }

            _dbConnection = new SQLiteConnection(string.Format(ConnectionString, packageDbPath));
            _repository = new DbPackageRepo(new SqLiteRepo(_dbConnection));
        }

        /// <summary>
        /// Triggers the package checking.
        /// </summary>
        /// <param name="missingPackages">Return list of missing packages</param>
        /// <returns></returns>
        public bool Check(out List<string> missingPackages)
        {
            var installedPackages = Array.Empty<PackageInstallationInfo>();

            if (_dbConnection != null && _repository != null)
            {
                _dbConnection.Open();
                installedPackages = _repository?.LoadInstalledPackages().ToArray();
                _dbConnection.Close();
            }

            return InnerCheck(installedPackages, out missingPackages);
        }

        /// <summary>
        /// Check if packages is installed
        /// </summary>
        /// <param name="installedPackages">The installed packages.</param>
        /// <param name="missingPackages">out package name</param>
        /// <returns>Returns true if the test finished successfully. Otherwise false.</returns>
        protected abstract bool InnerCheck(PackageInstallationInfo[] installedPackages, out List<string> missingPackages);

        /// <summary>
        /// Clean package checker instance when it is closed.
        /// </summary>
        public void Dispose()
        {
            _dbConnection?.Dispose();
        }
    }
}
